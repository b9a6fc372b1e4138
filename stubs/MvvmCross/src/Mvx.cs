// Stand-in for MvvmCross's Mvx (package not served here): the one IoC provider the application registers into.
using MvvmCross.IoC;

namespace MvvmCross
{
    public static class Mvx
    {
        public static MvxIoCProvider IoCProvider { get; } = new MvxIoCProvider();
    }
}
