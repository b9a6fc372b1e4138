using System.Windows;
using MvvmCross.Platforms.Wpf.Views;

namespace ModelExchanger.Tools.GUI.Views
{
	/// <summary>
	/// Interaction logic for StartupView.xaml
	/// </summary>
	public partial class StartupView : MvxWpfView
	{
		/// <summary>
		/// Loads the layout defined in StartupView.xaml.
		/// </summary>
		public StartupView()
		{
			this.InitializeComponent();
		}
	}
}
