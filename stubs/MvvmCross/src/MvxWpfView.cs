// Stand-in for MvvmCross's MvxWpfView (package not served here): a user control whose DataContext is its view model.
using System;
using System.Windows.Controls;

namespace MvvmCross.Platforms.Wpf.Views
{
    public class MvxWpfView : UserControl, IDisposable
    {
        public void Dispose()
        {
            this.Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
