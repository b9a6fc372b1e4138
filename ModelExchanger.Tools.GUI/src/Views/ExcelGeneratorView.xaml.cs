using MvvmCross.Platforms.Wpf.Views;

namespace ModelExchanger.Tools.GUI.Views
{
	/// <summary>
	/// Interaction logic for ExcelGeneratorView.xaml
	/// </summary>
	public partial class ExcelGeneratorView : MvxWpfView
	{
		/// <summary>
		/// Loads the layout defined in ExcelGeneratorView.xaml.
		/// </summary>
		public ExcelGeneratorView()
		{
			this.InitializeComponent();
		}
	}
}
