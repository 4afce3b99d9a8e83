// Stand-in for the Unity engine (UnityEngine maths): Resolution, a screen mode as reported by Screen.
namespace UnityEngine
{
    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
    }
}
