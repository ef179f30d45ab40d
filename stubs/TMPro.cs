// Stand-in for TextMesh Pro, not TextMesh Pro itself: the text, input field and dropdown values
// that the scripts read and write.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text;
    }

    public class TMP_InputField : Behaviour
    {
        public string text = "";
    }

    public class TMP_Dropdown : Behaviour
    {
        public int value;
    }
}
