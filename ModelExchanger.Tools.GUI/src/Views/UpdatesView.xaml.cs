using MvvmCross.Platforms.Wpf.Views;

namespace ModelExchanger.Tools.GUI.Views
{
	/// <summary>
	/// Interaction logic for UpdatesView.xaml
	/// </summary>
	public partial class UpdatesView : MvxWpfView
	{
		/// <summary>
		/// Loads the layout defined in UpdatesView.xaml.
		/// </summary>
		public UpdatesView()
		{
			this.InitializeComponent();
		}

	}
}
