using MvvmCross.Platforms.Wpf.Views;

namespace ModelExchanger.Tools.GUI.Views
{
	/// <summary>
	/// Interaction logic for ImportExportView.xaml
	/// </summary>
	public partial class ImportExportView : MvxWpfView
	{
		/// <summary>
		/// Loads the layout defined in ImportExportView.xaml.
		/// </summary>
		public ImportExportView()
		{
			this.InitializeComponent();
		}
	}
}
