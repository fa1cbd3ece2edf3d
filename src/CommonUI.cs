using System;
using System.Windows;
using Microsoft.Win32;

namespace HashCalculator
{
    /// <summary>
    /// Contains methods that can be used to share common UI features for this
    /// application.
    /// </summary>
    public static class CommonUI
    {
        #region Methods

        /// <summary>
        /// Prompts the user to search for a file to analyze.
        /// </summary>
        /// <returns>The name of the file selected by the user.</returns>
        public static String SelectFile()
        {
            OpenFileDialog find = new OpenFileDialog();
            find.FileName = String.Empty;
            find.DefaultExt = String.Empty;
            find.Filter = "All Files (*.*)|*.*";

            System.String fileName = String.Empty;

            // ShowDialog returns a nullable bool, and only true means a file was confirmed. On
            // cancel this returns an empty string, and callers test for that so the existing path
            // is kept.
            bool? result = find.ShowDialog();
            if (result == true)
                fileName = find.FileName;

            return fileName;
        }
        #endregion
    }
}
