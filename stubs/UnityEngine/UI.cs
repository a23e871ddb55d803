// Stand-in for the game engine's UnityEngine.UI: an image that keeps its sprite.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}
