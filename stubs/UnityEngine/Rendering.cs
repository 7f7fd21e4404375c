// Stand-ins for Unity's rendering types (GL, Material, Shader, Texture2D, LineRenderer): state only, no device.
namespace UnityEngine
{
    /// <summary>
    /// GL and Material calls draw nothing here, and EncodeToPNG always returns an empty array,
    /// unlike Unity.
    /// </summary>
    public static class GL
    {
        public const int LINES = 1;
        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void MultMatrix(Matrix4x4 m) { }
        public static void Begin(int mode) { }
        public static void End() { }
        public static void Vertex3(float x, float y, float z) { }
    }

    public class Material : Object
    {
        public bool SetPass(int pass) { return true; }
    }

    public class Shader : Object { }

    public enum TextureFormat { RGB24 }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
        public byte[] EncodeToPNG() { return new byte[0]; }
    }

    public class LineRenderer : Component { }
}
