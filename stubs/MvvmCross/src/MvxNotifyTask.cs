// Stand-in for MvvmCross's MvxNotifyTask (package not served here): starts a task without awaiting it and
// keeps its exception from reaching the caller.
using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace MvvmCross.ViewModels
{
    public sealed class MvxNotifyTask
    {
        private readonly Task task;

        private MvxNotifyTask(Task task)
        {
            this.task = task;
        }

        public static MvxNotifyTask Create(Func<Task> asyncAction) => Create(asyncAction());

        public static MvxNotifyTask Create(Task task)
        {
            var notifyTask = new MvxNotifyTask(task);
            notifyTask.WatchTaskAsync();
            return notifyTask;
        }

        private async void WatchTaskAsync()
        {
            try
            {
                await this.task;
            }
            catch (Exception e)
            {
                Trace.TraceError(e.ToString());
            }
        }
    }
}
