// Stand-in for TextMeshPro: a text and an input field that hold their text, with no drawing.
namespace TMPro;

public class TMP_Text : UnityEngine.Component
{
    public string text;
}

public class TMP_InputField : UnityEngine.Component
{
    public string text;
}
