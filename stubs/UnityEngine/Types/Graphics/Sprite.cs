// Stand-in for UnityEngine.Sprite: a rect of a texture with a pivot; a blank one (the loader's placeholder) is a 4x4 blank texture.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        private Sprite()
        {
            texture = new Texture2D(4, 4);
            rect = new Rect(0f, 0f, 4f, 4f);
            pivot = new Vector2(2f, 2f);
            pixelsPerUnit = 100f;
        }

        public Texture2D texture { get; private set; }
        public Texture2D associatedAlphaSplitTexture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect => rect;
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite
            {
                texture = texture,
                rect = rect,
                pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
                pixelsPerUnit = pixelsPerUnit,
                name = texture != null ? texture.name : string.Empty
            };
        }
    }
}
