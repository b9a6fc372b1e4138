using MvvmCross.Platforms.Wpf.Views;

namespace ModelExchanger.Tools.GUI
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : MvxWindow
	{
		/// <summary>
		/// Loads the window layout defined in MainWindow.xaml.
		/// </summary>
		public MainWindow()
		{
			this.InitializeComponent();
		}
	}
}
