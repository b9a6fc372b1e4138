// Stand-in for MvvmCross's WPF view loader (package not served here): finds the view of a view model by name
// (XViewModel -> XView, in the view model's assembly), creates the view model with its constructor's services,
// starts its Initialize and makes it the view's DataContext.
using System;
using System.Linq;
using System.Windows;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Wpf.Views
{
    public class MvxWpfViewLoader : IMvxWpfViewLoader
    {
        public FrameworkElement CreateView(MvxViewModelRequest request)
        {
            var viewModelType = request.ViewModelType;
            var viewName = viewModelType.Name.Substring(0, viewModelType.Name.Length - "Model".Length);
            var viewType = viewModelType.Assembly.GetTypes()
                .Single(x => x.Name == viewName && typeof(FrameworkElement).IsAssignableFrom(x));

            var viewModel = (MvxViewModel)Mvx.IoCProvider.IoCConstruct(viewModelType);
            MvxNotifyTask.Create(viewModel.Initialize);

            var view = (FrameworkElement)Activator.CreateInstance(viewType);
            view.DataContext = viewModel;
            return view;
        }
    }
}
