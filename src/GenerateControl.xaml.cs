/*
 * Lets the user pick a file and a hash algorithm, then computes the file's hash on a
 * BackgroundWorker so the window stays responsive. The constructor fills the algorithm list.
 * GenerateHash_Click validates the inputs, locks the controls and starts the worker. worker_DoWork
 * runs the algorithm's CalculateHash, and worker_RunWorkerCompleted unlocks the controls and shows
 * either the hash or the error. Editing the file path or changing the algorithm clears the shown
 * hash, so a displayed hash always belongs to the current inputs.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace HashCalculator
{
	/// <summary>
	/// Interaction logic for GenerateControl.xaml
	/// </summary>
	public partial class GenerateControl : UserControl
	{
		/// <summary>
		/// Packs the file name and algorithm into one value, because RunWorkerAsync carries a
		/// single object argument; worker_DoWork casts it back.
		/// </summary>
		private struct HashCalculationArgs
		{
			private string _fileName;
			private Algorithm _algorithm;
			
			public HashCalculationArgs(string fileName, Algorithm algorithm)
			{
				_fileName = fileName;
				_algorithm = algorithm;
			}

			public string FileName
			{
				get { return(_fileName); }
				set { _fileName = value; }
			}

			public Algorithm TheAlgorithm
			{
				get { return(_algorithm); }
				set { _algorithm = value; }
			}
		}

		public GenerateControl()
		{
			InitializeComponent();

			foreach(Algorithm algorithm in Algorithm.GetAvailableAlgorithms())
			{
				FunctionSelection.Items.Add(algorithm);
			}

			// Preselects the first algorithm; with an empty list SelectedIndex stays -1 and
			// ValidateScreen reports that no function is selected.
			if(FunctionSelection.Items.Count > 0)
			{
				FunctionSelection.SelectedIndex = 0;
			}
		}

		private void Browse_Click(object sender, RoutedEventArgs e)
		{
			string path = CommonUI.SelectFile();
			
			// A blank or whitespace result leaves the existing path untouched.
			if(!String.IsNullOrWhiteSpace(path))
			{
				SourceFile.Text = path;
			}
		}

		private void SourceFile_TextChanged(object sender, TextChangedEventArgs e)
		{
			CalculatedHash.Text = String.Empty;
		}

		private void FunctionSelection_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			CalculatedHash.Text = String.Empty;
		}

		private void GenerateHash_Click(object sender, RoutedEventArgs e)
		{
			// An empty string means every check passed; otherwise each problem is on its own line.
			string message = ValidateScreen();

			if(!String.IsNullOrEmpty(message))
			{
				MessageBox.Show("The following issue(s) must be corrected before a hash can be calculated:" + Environment.NewLine + message, "Cannot Calculate Hash",
								MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
				return;
			}

			try
			{
				CalculatedHash.Text = String.Empty;

				// Locks the inputs before the worker starts so they cannot change mid-calculation;
				// worker_RunWorkerCompleted unlocks them.
				UpdateControls(true);

				BackgroundWorker worker = new BackgroundWorker();
				worker.WorkerSupportsCancellation = false;
				worker.WorkerReportsProgress = false;
				worker.DoWork += new DoWorkEventHandler(worker_DoWork);
				worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);

				// The controls are read here on the UI thread, since the worker thread must not
				// touch them.
				HashCalculationArgs args = new HashCalculationArgs(SourceFile.Text, (Algorithm) FunctionSelection.SelectedItem);

				worker.RunWorkerAsync(args);
			}
			catch(Exception ex)
			{
				MessageBox.Show("Unable to generate hash.  Error: " + ex.Message, "Unable to Generate Hash",
								MessageBoxButton.OK, MessageBoxImage.Error);
			}
		}

		private void worker_DoWork(object sender, DoWorkEventArgs e)
		{
			// Runs on a background thread; an exception from CalculateHash is not caught here, and
			// BackgroundWorker hands it to the completion handler as e.Error.
			HashCalculationArgs args = (HashCalculationArgs) e.Argument;

			string hash = args.TheAlgorithm.CalculateHash(args.FileName);

			e.Result = hash;
		}

		private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Unlocks the controls first so they come back whether the calculation succeeded or
			// failed.
			UpdateControls(false);

			if(e.Error == null)
			{
				CalculatedHash.Text = e.Result.ToString();
			}
			else
			{
				MessageBox.Show("The hash could not be calculated.  Error: " + e.Error.Message, "Unable to Calculate Hash",
								MessageBoxButton.OK, MessageBoxImage.Information);
			}
		}

		/// <summary>
		/// With an empty path and no algorithm selected, the result is " - A file must be
		/// specified.", a newline, then " - A hash function must be selected.".
		/// </summary>
		private string ValidateScreen()
		{
			StringBuilder message = new StringBuilder();

			// File must be specified
			if(String.IsNullOrWhiteSpace(SourceFile.Text))
			{
				message.Append(" - A file must be specified.");
			}
			else if(!File.Exists(SourceFile.Text))
			{
				message.Append(" - A valid file must be specified.");
			}

			if(FunctionSelection.SelectedIndex < 0)
			{
				// Adds a separator only when an earlier message exists, so a single problem has no
				// leading newline.
				if(message.Length > 0)
				{
					message.Append(Environment.NewLine);
				}

				message.Append(" - A hash function must be selected.");
			}

			return (message.ToString());
		}

		/// <summary>
		/// While busy, the hash box is hidden and the progress bar shown in its place; false
		/// reverses every change.
		/// </summary>
		private void UpdateControls(bool isBusy)
		{
			SourceFile.IsEnabled = !isBusy;
			Browse.IsEnabled = !isBusy;
			FunctionSelection.IsEnabled = !isBusy;
			GenerateHash.IsEnabled = !isBusy;

			HashLabel.Content = (isBusy ? "Please wait... Calculating hash...." : "_Calculated Hash:");
			CalculatedHash.Visibility = (isBusy ? Visibility.Hidden: Visibility.Visible);
			CalculateProgressBar.Visibility = (isBusy ? Visibility.Visible : Visibility.Hidden);

			FileLabel.IsEnabled = !isBusy;
			FunctionLabel.IsEnabled = !isBusy;
		}
	}
}
