/*
 * Code-behind for the JSON import view; it only loads the XAML markup and adds no logic.
 */
using MvvmCross.Platforms.Wpf.Views;

namespace ModelExchanger.Tools.GUI.Views.ImportViews
{
    /// <summary>
    /// Interaction logic for JsonImportView.xaml
    /// </summary>
    public partial class JsonImportView : MvxWpfView
    {
        public JsonImportView()
        {
            InitializeComponent();
        }
    }
}
