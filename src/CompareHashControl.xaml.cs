/*
 * Checks one file against a hash the user types, using an algorithm picked from a combo box, and
 * shows the computed hash with a pass or fail state. The constructor fills the combo box from
 * Algorithm.GetAvailableAlgorithms, whose list depends on the Windows version. The click handler
 * checks the screen, disables the inputs, and passes the file name, the selected Algorithm and the
 * trimmed hash to a BackgroundWorker. DoWork computes and compares off the UI thread, and the
 * completion handler restores the inputs and shows the outcome. Any change to the file, the hash
 * text or the algorithm resets the result to InputNeeded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Text;
using System.ComponentModel;
using System.Windows.Threading;

using HashCalculator.HashControls;
using HashCalculator.Properties;

namespace HashCalculator
{
    /// <summary>
    /// Interaction logic for CompareHashControl.xaml
    /// </summary>
    public partial class CompareHashControl
        : UserControl
    {
        #region Construction

        public CompareHashControl()
        {
            InitializeComponent();

            // Add the list of algorithms to the combo box.
            foreach (Algorithm algorithm in Algorithm.GetAvailableAlgorithms())
                FunctionSelection.Items.Add(algorithm);

            // GetAvailableAlgorithms returns an empty list when the OS major version is below 5;
            // then SelectedIndex stays -1 and ValidateScreen reports that a function must be
            // selected. Otherwise the first entry, MD5, is selected.
            if (FunctionSelection.Items.Count > 0)
                FunctionSelection.SelectedIndex = 0;
        }

        #endregion

        #region Event Handlers

        private void SourceBrowse_Click(object sender, RoutedEventArgs e)
        {
            String fileName = CommonUI.SelectFile();
            if (!string.IsNullOrWhiteSpace(fileName))
                SourceFile.Text = fileName;
        }

        /// <summary>
        /// All three change handlers clear results, so a displayed Pass or Fail is removed as soon
        /// as the file, the hash or the algorithm changes.
        /// </summary>
        private void SourceFile_TextChanged(object sender, TextChangedEventArgs e)
        {
            ClearResults();
        }

        private void HashTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            ClearResults();
        }

        private void FunctionSelection_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearResults();
        }

        private void ClearResults()
        {
            // Reset the UI.
            this.CalculatedHash.Text = String.Empty;
            // The computed hash text is cleared as well, since it belonged to the previous file
            // and algorithm.
            this.Results.State = ResultsDisplay.ResultsState.InputNeeded;
        }

        private void GenerateHash_Click(object sender, RoutedEventArgs e)
        {
            // Validate the screen.
            string fixes = ValidateScreen();
            // An empty string from ValidateScreen means every input is usable; otherwise the
            // listed problems are shown and no work starts.
            if (!string.IsNullOrEmpty(fixes))
            {
                MessageBox.Show("The following issue(s) must be corrected before the file can be compared:" +
                    Environment.NewLine + fixes, "Cannot Compare to Hash", MessageBoxButton.OK,
                    MessageBoxImage.Exclamation, MessageBoxResult.OK);
                return;
            }

            // Calculate the Hash as a background task.
            try
            {
                // Only the hash text is cleared here; UpdateControls(true) then sets Results to
                // Processing, hides the hash box and shows the progress bar.
                this.CalculatedHash.Text = String.Empty;
                UpdateControls(true);
                BackgroundWorker w = new BackgroundWorker();
                w.WorkerSupportsCancellation = false;
                w.WorkerReportsProgress = false;
                w.DoWork += new DoWorkEventHandler(worker_DoWork);
                w.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
                // The file name is passed as typed, while the expected hash is trimmed so pasted
                // text with surrounding spaces or a trailing newline still matches. The cast to
                // Algorithm holds for items added by the constructor, which adds only Algorithm
                // objects.
                HashComparisonArgs args = new HashComparisonArgs(this.SourceFile.Text,
                    (Algorithm)this.FunctionSelection.SelectedItem, this.HashTextBox.Text.Trim());
                w.RunWorkerAsync(args);
            }
            catch (Exception ex)
            {
                // Reached only for failures in setting up or starting the worker; errors while
                // hashing arrive later as e.Error.
                MessageBox.Show("Unable to compare file to hash.  Error: " + ex.Message, "Unable to Compare File to Hash",
                    MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Runs on a pool thread. The Algorithm object holds only its type and description and
        /// creates a fresh HashAlgorithm for each call, so it carries no hashing state from one run
        /// to the next.
        /// </summary>
        void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            HashComparisonArgs args = (HashComparisonArgs)e.Argument;

            string hash = String.Empty;
            // CompareHash produces lowercase hex, two digits per byte, and compares ignoring case:
            // a 16-byte MD5 gives 32 characters, and an uppercase hash typed by the user still
            // passes. File errors propagate out and reach the completion handler as e.Error.
            bool areEqual = args.TheAlgorithm.CompareHash(args.FileName, args.DesiredHash, out hash);
            e.Result = new HashComparisonResults(areEqual, hash);
        }

        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Restoring the controls resets Results to InputNeeded, so this must come before Pass
            // or Fail is set.
            UpdateControls(false);

            if (e.Error == null)
            {
                // Read only on success; the cast unboxes the struct that worker_DoWork stored.
                HashComparisonResults results = (HashComparisonResults)e.Result;
                this.CalculatedHash.Text = results.ResultHash;
                this.Results.State = results.AreEqual ? ResultsDisplay.ResultsState.Pass :
                    ResultsDisplay.ResultsState.Fail;
            }
            else
            {
                // On failure the hash box stays empty and Results remains InputNeeded.
                MessageBox.Show("The file could not be compared to the hash.  Error: " +
                    e.Error.Message, "Unable to Calculate Hash", MessageBoxButton.OK,
                    MessageBoxImage.Information);
            }
        }
        #endregion

        #region Utility
        /// <summary>
        /// Validates the screen.
        /// </summary>
        /// <returns>A string that will contain a series of fixes that must be applied to the
        /// screen before the file can be hashed.</returns>
        private string ValidateScreen()
        {
            // Collects one line per problem, adding a newline only before the second and later
            // lines. A missing file with an empty hash gives " - A valid file must be specified.",
            // a newline, then " - A hash must be entered.". The hash text is checked only for
            // being non-blank, not for its length or hex characters, so a wrong value simply ends
            // in Fail.
            StringBuilder fixes = new StringBuilder();

            // Validate the SourceFile.
            if (String.IsNullOrWhiteSpace(this.SourceFile.Text))
                fixes.Append(" - A file must be specified.");
            else
                if (!File.Exists(this.SourceFile.Text))
                    fixes.Append(" - A valid file must be specified.");

            // Validate the HashTextBox
            if (string.IsNullOrWhiteSpace(this.HashTextBox.Text))
            {
                if (fixes.Length > 0)
                    fixes.Append(Environment.NewLine);
                fixes.Append(" - A hash must be entered.");
            }

            // Validate the FunctionSelection.
            if (this.FunctionSelection.SelectedIndex < 0)
            {
                if (fixes.Length > 0)
                    fixes.Append(Environment.NewLine);
                fixes.Append(" - A hash function must be selected.");
            }

            return fixes.ToString();
        }

        /// <summary>
        /// Switches all inputs and labels between busy and idle together. The label text is blanked
        /// while busy and restored with a leading underscore, which WPF treats as the access key
        /// marker for the following letter.
        /// </summary>
        private void UpdateControls(bool isBusy)
        {
            this.SourceFile.IsEnabled = !isBusy;
            this.SourceBrowse.IsEnabled = !isBusy;
            this.HashTextBox.IsEnabled = !isBusy;
            this.FunctionSelection.IsEnabled = !isBusy;
            this.GenerateHash.IsEnabled = !isBusy;
            this.CalculatedHashLabel.Content = isBusy ? string.Empty : "_Calculated Hash:";
            this.CalculatedHash.Visibility = isBusy ? System.Windows.Visibility.Hidden : System.Windows.Visibility.Visible;
            this.CalculateProgressBar.Visibility = isBusy ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
            this.Results.State = isBusy ? ResultsDisplay.ResultsState.Processing : ResultsDisplay.ResultsState.InputNeeded;
            this.SourceLabel.IsEnabled = !isBusy;
            this.HashLabel.IsEnabled = !isBusy;
            this.FunctionLabel.IsEnabled = !isBusy;
        }
        #endregion

        #region Inner Classes

        /// <summary>
        /// Provides a convenient way to pass multiple parameters to the background thread.
        /// </summary>
        private struct HashComparisonArgs
        {
            #region Construction

            /// <summary>
            /// Bundles the worker input as a value type; it is boxed when passed to RunWorkerAsync
            /// and unboxed in worker_DoWork, so the cast there must name this exact struct.
            /// </summary>
            public HashComparisonArgs(String fileName, Algorithm algorithm,
                String desiredHash)
            {
                _fileName = fileName;
                _algorithm = algorithm;
                _desiredHash = desiredHash;
            } 
            #endregion

            #region Properties

            public String FileName
            {
                get { return _fileName; }
                set { _fileName = value; }
            }

            public Algorithm TheAlgorithm
            {
                get { return _algorithm; }
                set { _algorithm = value; }
            }

            public String DesiredHash
            {
                get { return _desiredHash; }
                set { _desiredHash = value; }
            }
            #endregion

            #region Data
            private String _fileName;
            private Algorithm _algorithm;
            private String _desiredHash;
            #endregion
        };

        /// <summary>
        /// Provides a convenient way to return multiple parameters.
        /// </summary>
        private struct HashComparisonResults
        {
            #region Construction

            /// <summary>
            /// Carries the outcome back through e.Result in the same boxed form, where the
            /// completion handler unboxes it.
            /// </summary>
            public HashComparisonResults(bool areEqual, String resultHash)
            {
                _areEqual = areEqual;
                _resultHash = resultHash;
            } 
            #endregion

            #region Properties

            public bool AreEqual
            {
                get { return _areEqual; }
                set { _areEqual = value; }
            }

            public String ResultHash
            {
                get { return _resultHash; }
                set { _resultHash = value; }
            }
            #endregion

            #region Data
            private bool _areEqual;
            private String _resultHash;
            #endregion
        };
        #endregion
    }
}
