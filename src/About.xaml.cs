using System;
using System.Windows;
using System.Windows.Controls;
using System.Text;
using System.Diagnostics;

using HashCalculator.Properties;

namespace HashCalculator
{
    /// <summary>
    /// Interaction logic for About.xaml
    /// </summary>
    public partial class About
        : UserControl
    {
        #region Construction

        public About()
        {
            InitializeComponent();
            // The link text and the URL opened at Click come from two separate resource entries,
            // so they must be kept in step by hand.
            WebsiteLabel.Text = HashCalculator.Properties.Resources.WebsiteDescription;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// The URL goes straight to Process.Start as the file name. On .NET Framework,
        /// UseShellExecute defaults to true, so the system's default handler for the link opens it.
        /// EnableRaisingEvents is off, so no Exited event is raised. The Process is disposed once
        /// started, which releases its handle and leaves the opened program running.
        /// </summary>
        private void website_Click(object sender, RoutedEventArgs e)
        {
            using (Process p = new Process())
            {
                p.EnableRaisingEvents = false;
                p.StartInfo.FileName = HashCalculator.Properties.Resources.WebsiteURL;
                p.Start();
            }
        }

        private void Details_Click(object sender, RoutedEventArgs e)
        {
            StringBuilder details = new StringBuilder();

            // Everything except the fixed lines comes from resources, so the dialog changes with
            // the resource file.
            details.AppendLine("Hash Calculator").Append("Version ").AppendLine(HashCalculator.Properties.Resources.Version)
                   .AppendLine().AppendLine(HashCalculator.Properties.Resources.Copyright)
                   .AppendLine(HashCalculator.Properties.Resources.WebsiteURL).AppendLine()
                   .AppendLine("Icons from the nuoveXT 2 project: http://nuovext.pwsp.net/")
                   .AppendLine().AppendLine(@"By using this software, you are bound to the Terms and Agreements that accompanied it.");

            MessageBox.Show(details.ToString(), "Hash Calculator");
        }

        #endregion
    }
}
