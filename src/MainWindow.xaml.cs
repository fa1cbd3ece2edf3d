using System.Windows;

namespace HashCalculator
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window
	{
		/// <summary>
		/// Only the Generate Hash tab has content.
		/// </summary>
		public MainWindow()
		{
			InitializeComponent();
		}
	}
}
