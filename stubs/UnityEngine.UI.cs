// Stand-in for the Unity engine's UI module: the two components GamePlayManager uses.
namespace UnityEngine.UI {
    public class Image : Behaviour {
        public Sprite sprite;
    }

    public class Text : Behaviour {
        public string text = "";
    }
}
