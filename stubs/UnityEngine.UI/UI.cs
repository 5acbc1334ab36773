// Stand-in for the Unity engine's UI (UnityEngine.UI, not Unity's code): images, buttons and texts
// that only keep their state.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }
}
