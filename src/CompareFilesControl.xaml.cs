/*
 * Lets the user pick two files and reports whether their MD5 hashes match, showing both hex hashes
 * and a pass or fail state. The click handler checks the inputs, disables them, and hands the
 * trimmed paths to a BackgroundWorker. The worker's DoWork hashes both files off the UI thread
 * through Algorithm.CompareFiles. The completion handler then re-enables the inputs and writes the
 * hashes and Pass or Fail into Results. Editing or browsing either path resets the hashes and the
 * state to InputNeeded, so a shown result is cleared as soon as either path text changes.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

using HashCalculator.HashControls;

namespace HashCalculator
{
    /// <summary>
    /// Interaction logic for CompareFilesControl.xaml
    /// </summary>
    public partial class CompareFilesControl
        : UserControl
    {
        #region Construction
        public CompareFilesControl()
        {
            InitializeComponent();
        }
        #endregion

        #region Event Handlers

        private void File1Browse_Click(object sender, RoutedEventArgs e)
        {
            // SelectFile returns an empty string when the dialog is cancelled, so cancelling
            // leaves the current path in place.
            String fileName = CommonUI.SelectFile();
            if (!string.IsNullOrWhiteSpace(fileName))
                File1.Text = fileName;
        }

        private void File2Browse_Click(object sender, RoutedEventArgs e)
        {
            String fileName = CommonUI.SelectFile();
            if (!string.IsNullOrWhiteSpace(fileName))
                File2.Text = fileName;
        }

        /// <summary>
        /// Both TextChanged handlers fire for typing and for Browse assignments alike, dropping any
        /// earlier result.
        /// </summary>
        private void File1_TextChanged(object sender, TextChangedEventArgs e)
        {
            ClearResults();
        }

        private void File2_TextChanged(object sender, TextChangedEventArgs e)
        {
            ClearResults();
        }

        /// <summary>
        /// Runs on each input change and before a new run; the Results display goes back to
        /// InputNeeded rather than Pass or Fail.
        /// </summary>
        private void ClearResults()
        {
            this.CalculatedHash1.Text = String.Empty;
            this.CalculatedHash2.Text = String.Empty;
            this.Results.State = ResultsDisplay.ResultsState.InputNeeded;
        }

        private void GenerateHash_Click(object sender, RoutedEventArgs e)
        {
            // Validate the screen.
            string fixes = ValidateScreen();
            // ValidateScreen returns an empty string only when both files exist, so any text here
            // means at least one problem line to list, and no work starts.
            if (!string.IsNullOrEmpty(fixes))
            {
                MessageBox.Show("The following issue(s) must be corrected before the files can be compared:" +
                    Environment.NewLine + fixes, "Cannot Compare Files", MessageBoxButton.OK, MessageBoxImage.Exclamation,
                    MessageBoxResult.OK);
                return;
            }

            // Compare the files as a background task.
            try
            {
                // Results are cleared and the inputs disabled before the worker starts, so the
                // user cannot edit paths or start a second comparison while one is running.
                ClearResults();
                UpdateControls(true);
                BackgroundWorker w = new BackgroundWorker();
                w.WorkerSupportsCancellation = false;
                w.WorkerReportsProgress = false;
                w.DoWork += new DoWorkEventHandler(worker_DoWork);
                w.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
                // Paths are read from the text boxes here on the UI thread and passed in a struct,
                // because DoWork runs on a pool thread and must not touch WPF controls; Trim turns
                // "  a.txt " into "a.txt".
                FileComparisonArgs args = new FileComparisonArgs(File1.Text.Trim(), File2.Text.Trim());
                w.RunWorkerAsync(args);
            }
            catch (Exception ex)
            {
                // Catches failures while setting up or starting the worker; errors thrown inside
                // DoWork do not arrive here but in RunWorkerCompleted as e.Error.
                MessageBox.Show("Unable to compare files.  Error: " + ex.Message, "Unable to Compare Files",
                    MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Runs on a background thread, and the algorithm is fixed to MD5 here rather than chosen
        /// by the user. An exception from opening or reading either file is captured by
        /// BackgroundWorker and reported through e.Error.
        /// </summary>
        void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            FileComparisonArgs args = (FileComparisonArgs)e.Argument;

            Algorithm algorithm = Algorithm.CreateMD5Algorithm();
            string hash1 = string.Empty;
            string hash2 = string.Empty;
            // CompareFiles hashes File1 first, then hashes File2 and compares the two lowercase
            // hex strings ignoring case; both out values are set whenever it returns without
            // throwing.
            bool areEqual = algorithm.CompareFiles(args.File1Path, args.File2Path, out hash1, out hash2);
            e.Result = new FileComparisonResults(hash1, hash2, areEqual);
        }

        /// <summary>
        /// Raised back on the UI thread, because RunWorkerAsync was called from a click handler, so
        /// controls can be updated directly.
        /// </summary>
        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // UpdateControls(false) sets Results to InputNeeded, so it must run before the Pass or
            // Fail assignment below or it would overwrite the outcome.
            UpdateControls(false);

            if (e.Error == null)
            {
                // e.Result is read only when Error is null, because reading it after a failure
                // would throw; the cast unboxes the struct stored by worker_DoWork.
                FileComparisonResults results = (FileComparisonResults)e.Result;
                CalculatedHash1.Text = results.File1Hash;
                CalculatedHash2.Text = results.File2Hash;
                Results.State = results.AreEqual ? ResultsDisplay.ResultsState.Pass :
                    ResultsDisplay.ResultsState.Fail;
            }
            else
            {
                MessageBox.Show("The files could not be compared.  Error: " + e.Error.Message, "Unable to Compare Files",
                    MessageBoxButton.OK, MessageBoxImage.Information);
            }
        } 
        #endregion

        #region Utility

        /// <summary>
        /// Builds one line per problem, inserting a newline only between lines. If both boxes are
        /// blank, the result is " - File 1 must be specified.", a newline, then " - File 2 must be
        /// specified."; an empty result means the screen is valid. A non-blank path is also checked
        /// with File.Exists, which is false for folders and missing files.
        /// </summary>
        private string ValidateScreen()
        {
            StringBuilder fixes = new StringBuilder();

            // Validate the first file.
            if (String.IsNullOrWhiteSpace(this.File1.Text))
                fixes.Append(" - File 1 must be specified.");
            else
                if(!File.Exists(this.File1.Text))
                    fixes.Append(" - A valid File 1 must be specified.");

            // Validate the second file.
            if (String.IsNullOrWhiteSpace(this.File2.Text))
            {
                if (fixes.Length > 0)
                    fixes.Append(Environment.NewLine);
                fixes.Append(" - File 2 must be specified.");
            }
            else
                if (!File.Exists(this.File2.Text))
                {
                    if (fixes.Length > 0)
                        fixes.Append(Environment.NewLine);
                    fixes.Append(" - A valid File 2 must be specified.");
                }

            return fixes.ToString();
        }

        /// <summary>
        /// Toggles every input between busy and idle together, and swaps the progress bar and the
        /// hash grid so only one of them is visible at a time.
        /// </summary>
        private void UpdateControls(bool isBusy)
        {
            this.File1.IsEnabled = !isBusy;
            this.File1Browse.IsEnabled = !isBusy;
            this.File2.IsEnabled = !isBusy;
            this.File2Browse.IsEnabled = !isBusy;
            this.GenerateHash.IsEnabled = !isBusy;
            this.Results.State = isBusy ? ResultsDisplay.ResultsState.Processing : ResultsDisplay.ResultsState.InputNeeded;
            this.CalculateProgressBar.Visibility = isBusy ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
            this.CalculatedHashGrid.Visibility = isBusy ? System.Windows.Visibility.Hidden : System.Windows.Visibility.Visible;
            this.File1Label.IsEnabled = !isBusy;
            this.File2Label.IsEnabled = !isBusy;
        }
        #endregion

        #region Inner Structs
        /// <summary>
        /// Provides a convenient way to pass multiple parameters to the background thread.
        /// </summary>
        private struct FileComparisonArgs
        {
            #region Construction

            /// <summary>
            /// Blank paths are rejected with ArgumentNullException; ValidateScreen runs first, so
            /// in normal use both trimmed paths are non-empty.
            /// </summary>
            public FileComparisonArgs(String file1Path, String file2Path)
            {
                if (String.IsNullOrWhiteSpace(file1Path))
                    throw new ArgumentNullException("file1Path");

                if (String.IsNullOrWhiteSpace(file2Path))
                    throw new ArgumentNullException("file2Path");

                _file1Path = file1Path;
                _file2Path = file2Path;
            } 
            #endregion

            #region Properties

            public String File1Path
            {
                get { return _file1Path; }
                set { _file1Path = value; }
            }

            public String File2Path
            {
                get { return _file2Path; }
                set { _file2Path = value; }
            }
            #endregion

            #region Data
            private String _file1Path;
            private String _file2Path;
            #endregion
        };

        /// <summary>
        /// Provides a convenient way to return multiple parameters.
        /// </summary>
        private struct FileComparisonResults
        {
            #region Construction

            /// <summary>
            /// Holds the worker output as a value type, boxed into e.Result and unboxed by the
            /// completion handler.
            /// </summary>
            public FileComparisonResults(String file1Hash, String file2Hash, bool areEqual)
            {
                _file1Hash = file1Hash;
                _file2Hash = file2Hash;
                _areEqual = areEqual;
            } 
            #endregion

            #region Properties

            public String File1Hash
            {
                get { return _file1Hash; }
                set { _file1Hash = value; }
            }

            public String File2Hash
            {
                get { return _file2Hash; }
                set { _file2Hash = value; }
            }

            public bool AreEqual
            {
                get { return _areEqual; }
                set { _areEqual = value; }
            }
            #endregion

            #region Data
            private String _file1Hash;
            private String _file2Hash;
            private bool _areEqual;
            #endregion
        };

        #endregion
    }
}
