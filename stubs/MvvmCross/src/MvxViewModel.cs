// Stand-in for MvvmCross's MvxViewModel (package not served here): property change notification, raised on
// the UI thread, and the Initialize step the view loader starts.
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using MvvmCross.Platforms.Wpf.Views;

namespace MvvmCross.ViewModels
{
    public abstract class MvxViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual Task Initialize() => Task.CompletedTask;

        public Task RaisePropertyChanged([CallerMemberName] string whichProperty = "")
        {
            var args = new PropertyChangedEventArgs(whichProperty);
            return MvxWpfMainThreadAsyncDispatcher.Instance.ExecuteOnMainThreadAsync(() => this.PropertyChanged?.Invoke(this, args), false);
        }

        /// <summary>
        /// Raises the change of the property the expression reads, e.g. () => FileName.
        /// </summary>
        public Task RaisePropertyChanged<T>(Expression<Func<T>> property) =>
            this.RaisePropertyChanged(((MemberExpression)property.Body).Member.Name);
    }
}
