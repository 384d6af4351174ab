// Stand-in for TextMesh Pro's UI text (the TextMesh Pro package is a host these machines lack).
// The files that import TMPro call nothing in it; the text is held and shown.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text = string.Empty;

        public override string HostDescribe()
        {
            return "\"" + text + "\"";
        }
    }
}
