/*
 * Destroys touched objects tagged collectTag and fires a "dead" animation trigger on contact with
 * badTag objects. While inside an "anal"-tagged trigger with no collectTag objects left, a
 * Collector deactivates itself. The static finished flag makes the first such Collector only mark
 * completion, and the next one end the timer.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Collector : MonoBehaviour
{
    public string collectTag;
    public string badTag;

    /// <summary>
    /// Shared by all Collector instances. Each Start resets it, so reloading the scene clears it.
    /// </summary>
    private static bool finished;


    private void Start()
    {
        finished = false;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag(collectTag))
        {
            Destroy(collision.gameObject);

        }

        if (collision.CompareTag(badTag))
        {
            try
            {
                // If this object has no Animator, the call throws and the trigger is sent to the
                // parent's Animator instead.
                GetComponent<Animator>().SetTrigger("dead");
            }
            catch
            {
                transform.parent.GetComponent<Animator>().SetTrigger("dead");
            }
        }
    }


    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("anal"))
        {
            if (GameObject.FindGameObjectsWithTag(collectTag).Length == 0)
            {
                if (finished)
                {
                    gameObject.SetActive(false);
                    FindObjectOfType<TimeWizard>().End();
                }
                else
                {
                    gameObject.SetActive(false);
                    finished = true;
                }
            }
        }
    }

    public void Restart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
