// Stand-in for MvvmCross's MvxViewModelRequest (package not served here): which view model a view is loaded for.
using System;

namespace MvvmCross.ViewModels
{
    public class MvxViewModelRequest
    {
        public MvxViewModelRequest(Type viewModelType)
        {
            this.ViewModelType = viewModelType;
        }

        public Type ViewModelType { get; }
    }
}
