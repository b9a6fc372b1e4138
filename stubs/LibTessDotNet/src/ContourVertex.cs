// Stand-in for LibTessDotNet's ContourVertex (package not served here): one contour corner and the caller's data.
namespace LibTessDotNet
{
    public struct ContourVertex
    {
        public Vec3 Position;
        public object Data;
    }
}
