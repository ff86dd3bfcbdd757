// Stand-in for UnityEngine.Texture2D: a blank texture of a given size.
namespace UnityEngine
{
    public class Texture2D : Texture
    {
        private static Texture2D white;

        internal Texture2D()
            : this(4, 4)
        {
        }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public static Texture2D whiteTexture => white ?? (white = new Texture2D(4, 4) { name = "UnityWhite" });
    }
}
