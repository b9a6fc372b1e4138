// Stand-in for LibTessDotNet's Vec3 (package not served here): a float position; the tessellator reads X and Y only.
namespace LibTessDotNet
{
    public struct Vec3
    {
        public float X;
        public float Y;
        public float Z;

        public Vec3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }
}
