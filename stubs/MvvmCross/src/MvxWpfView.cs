// Stand-in for MvvmCross's MvxWpfView (package not served here): a user control whose DataContext is its view model.
using System.Windows.Controls;

namespace MvvmCross.Platforms.Wpf.Views
{
    public class MvxWpfView : UserControl
    {
        /// <summary>
        /// Where a view lets go of what it holds; nothing here disposes a view.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
