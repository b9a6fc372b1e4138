// Stand-in for LibTessDotNet's WindingRule (package not served here): only the rule the callers use.
namespace LibTessDotNet
{
    public enum WindingRule
    {
        /// <summary>A point is inside when a ray from it crosses the contours an odd number of times.</summary>
        EvenOdd
    }
}
