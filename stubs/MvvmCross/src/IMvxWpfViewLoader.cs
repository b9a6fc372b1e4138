// Stand-in for MvvmCross's IMvxWpfViewLoader (package not served here): makes the view of a view model.
using System.Windows;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Wpf.Views
{
    public interface IMvxWpfViewLoader
    {
        FrameworkElement CreateView(MvxViewModelRequest request);
    }
}
