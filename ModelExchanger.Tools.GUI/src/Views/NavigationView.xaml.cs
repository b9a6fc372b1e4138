using MvvmCross.Platforms.Wpf.Views;

namespace ModelExchanger.Tools.GUI.Views
{
	/// <summary>
	/// Interaction logic for NavigationView.xaml
	/// </summary>
	public partial class NavigationView : MvxWpfView
	{
		/// <summary>
		/// Loads the layout defined in NavigationView.xaml.
		/// </summary>
		public NavigationView()
		{
			this.InitializeComponent();
		}
	}
}
