// Stand-in for MvvmCross's MvxSetup (package not served here): initializes the application's registrations,
// then shows the view model it starts with in the main window.
using System.Windows;

namespace MvvmCross.Core
{
    public abstract class MvxSetup
    {
        public abstract void Initialize();

        public abstract void RunAppStart(Window window);

        /// <summary>
        /// Registers the platform's own services before the application registers its.
        /// </summary>
        protected virtual void InitializeFirstChance()
        {
        }
    }
}
