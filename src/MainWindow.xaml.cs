using System.Windows;

namespace HashCalculator
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window
	{
		/// <summary>
		/// Each tab holds the control for one of the program's jobs.
		/// </summary>
		public MainWindow()
		{
			InitializeComponent();
		}
	}
}
