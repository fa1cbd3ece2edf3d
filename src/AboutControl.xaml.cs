/*
 * Hosts the About user control; its only code loads the layout defined in XAML through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace HashCalculator
{
    /// <summary>
    /// Interaction logic for AboutControl.xaml
    /// </summary>
    public partial class AboutControl
        : UserControl
    {
        #region Construction

        public AboutControl()
        {
            InitializeComponent();
        }

        #endregion
    }
}
