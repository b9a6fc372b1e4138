// Stand-in for MvvmCross's core MvxApplication (package not served here): the application's registrations,
// the types they are found among, and the view model the application starts with.
using System;
using System.Collections.Generic;
using System.Linq;

namespace MvvmCross.ViewModels
{
    public abstract class MvxApplication
    {
        public Type AppStartViewModelType { get; private set; }

        public virtual void Initialize()
        {
        }

        /// <summary>
        /// The public classes of the application's assembly that can be constructed.
        /// </summary>
        protected IEnumerable<Type> CreatableTypes() =>
            this.GetType().Assembly.GetTypes().Where(x => x.IsClass && !x.IsAbstract && x.IsPublic && !x.ContainsGenericParameters && x.GetConstructors().Any());

        protected void RegisterAppStart<TViewModel>() where TViewModel : MvxViewModel
        {
            this.AppStartViewModelType = typeof(TViewModel);
        }
    }
}
