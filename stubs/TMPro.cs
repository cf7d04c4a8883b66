// Stand-in for TextMeshPro, with no drawing.
namespace TMPro;

public class TMP_Text : UnityEngine.Component
{
    public string text;
}

public class TMP_InputField : UnityEngine.Component
{
    public string text;
}
