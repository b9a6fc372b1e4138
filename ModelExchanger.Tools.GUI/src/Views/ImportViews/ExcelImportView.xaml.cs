using MvvmCross.Platforms.Wpf.Views;

namespace ModelExchanger.Tools.GUI.Views.ImportViews
{
	/// <summary>
	/// Interaction logic for ExcelImportView.xaml
	/// </summary>
	public partial class ExcelImportView : MvxWpfView
	{
		/// <summary>
		/// Loads the layout defined in ExcelImportView.xaml.
		/// </summary>
		public ExcelImportView()
		{
			this.InitializeComponent();
		}
	}
}
