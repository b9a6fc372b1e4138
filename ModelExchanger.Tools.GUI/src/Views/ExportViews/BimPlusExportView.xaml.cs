/*
 * WPF code-behind for the BimPlus export screen. It copies the PasswordBox text into the view
 * model's ConnectionInfo by hand, because PasswordBox.Password cannot be data-bound.
 */
using System.Windows;
using ModelExchanger.Tools.GUI.ViewModels.ExportViewModels;
using MvvmCross.Platforms.Wpf.Views;


namespace ModelExchanger.Tools.GUI.Views.ExportViews
{
    /// <summary>
    /// Interaction logic for BimPlusExportView.xaml
    /// </summary>
    public partial class BimPlusExportView : MvxWpfView
    {
        public BimPlusExportView()
        {
            InitializeComponent();
        }

        private void PasswordBox_OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            if (this.DataContext != null)
            {
                // The hard cast throws if DataContext holds any other type. While DataContext is
                // null, changes are ignored.
                var binding = (BimPlusExportViewModel)this.DataContext;
                binding.ConnectionInfo.Password = ((System.Windows.Controls.PasswordBox)sender).Password;
            }
        }
    }
}
