using MvvmCross.Platforms.Wpf.Views;

namespace ModelExchanger.Tools.GUI.Views.ImportViews
{
	/// <summary>
	/// Interaction logic for HouseImportView.xaml
	/// </summary>
	public partial class HouseImportView : MvxWpfView
	{
		/// <summary>
		/// Loads the layout defined in HouseImportView.xaml.
		/// </summary>
		public HouseImportView()
		{
			this.InitializeComponent();
		}
	}
}
