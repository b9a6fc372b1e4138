using MvvmCross.Platforms.Wpf.Views;
using System.Windows;
using System.Windows.Controls;

namespace ModelExchanger.Tools.GUI.Views.ImportViews
{
    /// <summary>
    /// Interaction logic for AdvanceDesignImportView.xaml
    /// </summary>
    public partial class AdvanceDesignImportView : MvxWpfView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AdvanceDesignImportView"/> class.
        /// </summary>
        public AdvanceDesignImportView()
        {
            // Loads the XAML markup; the view declares no content of its own, so MvvmCross binds
            // it to its view model by name.
            InitializeComponent();
        }
    }
}
