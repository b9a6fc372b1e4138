// Stand-in for LibTessDotNet's ElementType (package not served here): only the output kind the callers use.
namespace LibTessDotNet
{
    public enum ElementType
    {
        /// <summary>Elements holds polySize vertex indexes per output polygon.</summary>
        Polygons
    }
}
