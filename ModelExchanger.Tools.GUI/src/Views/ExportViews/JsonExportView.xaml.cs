/*
 * Code-behind for the JSON export view; it only loads the XAML markup and adds no logic.
 */
using MvvmCross.Platforms.Wpf.Views;

namespace ModelExchanger.Tools.GUI.Views.ExportViews
{
    /// <summary>
    /// Interaction logic for JsonExportView.xaml
    /// </summary>
    public partial class JsonExportView : MvxWpfView
    {
        public JsonExportView()
        {
            InitializeComponent();
        }
    }
}
