/*
 * Counts elapsed seconds each frame and shows them until End is called. End stops the count,
 * requests the leaderboard, shows the end UI and moves the time text. ConfirmName submits the time
 * with the entered name and reloads the scene.
 */
using UnityEngine;
using TMPro;
using System;
using UnityEngine.SceneManagement;

public class TimeWizard : MonoBehaviour
{
    private float time;
    [SerializeField]
    private TMP_Text txt;
    public GameObject UI;

    private bool end;

    // Start is called before the first frame update
    private void Start()
    {
        time = 0;
    }

    // Update is called once per frame
    private void Update()
    {
        if (!end)
        {
            time += Time.deltaTime;
            UpdateUI();
        }
    }

    private void UpdateUI()
    {
        TimeSpan t = TimeSpan.FromSeconds(time);
        // Example: 75.5 seconds displays as "01:15:50".
        txt.text = t.ToString(@"mm\:ss\:ff");
    }

    public void End()
    {
        end = true;
        FindObjectOfType<Leaderboards>().GetLeaderboard();
        UI.SetActive(true);
        txt.gameObject.transform.position = new Vector3(590, 600, 1);
    }

    public void ConfirmName(TMP_InputField input)
    {
        // The time is kept in seconds and converted to milliseconds for the server.
        FindObjectOfType<Leaderboards>().PostTime(time * 1000, input.text);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);

    }
}
