/*
 * Code-behind for the Excel export view; it only loads the XAML markup and adds no logic.
 */
using MvvmCross.Platforms.Wpf.Views;

namespace ModelExchanger.Tools.GUI.Views.ExportViews
{
    /// <summary>
    /// Interaction logic for ExcelExportView.xaml
    /// </summary>
    public partial class ExcelExportView : MvxWpfView
    {
        public ExcelExportView()
        {
            InitializeComponent();
        }
    }
}
