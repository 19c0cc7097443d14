/*
 * Code-behind of a WPF settings control; InitializeComponent builds it from its XAML.
 */
using System.Windows.Controls;

namespace LocalGameLibrary
{
    public partial class LocalGameLibrarySettingsView : UserControl
    {
        public LocalGameLibrarySettingsView()
        {
            InitializeComponent();
        }
    }
}
