// Stand-in for Unity's UI (UnityEngine.UI) and TextMesh Pro (TMPro), written for this project: the
// components keep what the scripts write, and the host prints it; nothing is drawn.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
        public float fillAmount = 1;
    }

    public class Text : Component
    {
        public string text = "";
    }

    public class Slider : Component
    {
        public float value;
    }
}

namespace TMPro
{
    public class TextMeshPro : Component
    {
        public string text = "";
    }
}
