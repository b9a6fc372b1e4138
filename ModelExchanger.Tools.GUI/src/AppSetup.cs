/*
 * Binds the MvvmCross WPF setup to the Setup application class; it adds no behaviour of its own.
 */
using MvvmCross.Platforms.Wpf.Core;

namespace ModelExchanger.Tools.GUI
{
	public class AppSetup : MvxWpfSetup<Setup>
	{
		protected override void InitializeFirstChance()
		{
			base.InitializeFirstChance();
		}
	}
}
