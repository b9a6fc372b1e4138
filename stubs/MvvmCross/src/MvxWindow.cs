// Stand-in for MvvmCross's MvxWindow (package not served here): the window the setup shows the start view in.
using System.Windows;

namespace MvvmCross.Platforms.Wpf.Views
{
    public class MvxWindow : Window
    {
    }
}
