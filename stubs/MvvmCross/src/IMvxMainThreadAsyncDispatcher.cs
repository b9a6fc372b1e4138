// Stand-in for MvvmCross's IMvxMainThreadAsyncDispatcher (package not served here): runs an action on the UI thread.
using System;
using System.Threading.Tasks;

namespace MvvmCross.Base
{
    public interface IMvxMainThreadAsyncDispatcher
    {
        /// <summary>
        /// With maskExceptions an exception of the action is traced instead of thrown.
        /// </summary>
        Task ExecuteOnMainThreadAsync(Action action, bool maskExceptions = true);
    }
}
