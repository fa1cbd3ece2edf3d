using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace HashCalculator
{
    /// <summary>
    /// Defines a hash algorithm available to this application.
    /// </summary>
    public class Algorithm
    {
        #region Enumerations

        /// <summary>
        /// Specifies the type of hash to be calculated.
        /// </summary>
        public enum HashType
        {
            /// <summary>
            /// Specifies MD5.
            /// </summary>
            MD5 = 0,

            /// <summary>
            /// Specifies SHA-1.
            /// </summary>
            SHA1,

            /// <summary>
            /// Specifies SHA-256.
            /// </summary>
            SHA256,

            /// <summary>
            /// Specifies SHA-384
            /// </summary>
            SHA384,

            /// <summary>
            /// Specifies SHA-512.
            /// </summary>
            SHA512
        }

        #endregion

        #region Object Model

        /// <summary>
        /// Gets a list of algorithms that are available to this application.
        /// </summary>
        /// <returns></returns>
        public static IList<Algorithm> GetAvailableAlgorithms()
        {
            IList<Algorithm> algorithms = new List<Algorithm>();

            OperatingSystem os = Environment.OSVersion;

            // Which algorithms are offered depends only on the OS major version. Below 5 the list
            // is empty; at 5 it holds MD5 and SHA-1; from 6 on it adds the three SHA-2 entries.
            // MD5 is added first, and the combo box selects index 0, so MD5 is the default
            // wherever it is listed.
            if (os.Version.Major >= 5)  // XP or higher
            {
                algorithms.Add(new Algorithm(HashType.MD5, "MD5"));
                algorithms.Add(new Algorithm(HashType.SHA1, "SHA-1"));
            }
            if (os.Version.Major >= 6)  // Vista or higher
            {
                algorithms.Add(new Algorithm(HashType.SHA256, "SHA-256"));
                algorithms.Add(new Algorithm(HashType.SHA384, "SHA-384"));
                algorithms.Add(new Algorithm(HashType.SHA512, "SHA-512"));
            }

            return algorithms;
        }
        /// <summary>
        /// Creates an MD5 algorithm.
        /// </summary>
        /// <returns></returns>
        public static Algorithm CreateMD5Algorithm()
        {
            // This skips the OS version check, so callers get MD5 even where
            // GetAvailableAlgorithms would return an empty list.
            return new Algorithm(HashType.MD5, "MD5");
        } 
        /// <summary>
        /// Calculates the hash of the source file.
        /// </summary>
        /// <param name="sourceFile">The source file.</param>
        /// <param name="desiredHash">The desired hash.</param>
        /// <param name="sourceHash">When this method returns, contains the hash of the specified source file.</param>
        /// <returns><c>true</c> if the hash for the source file matches the desired hash; otherwise, <c>false</c>.</returns>
        public bool CompareHash(String sourceFile, String desiredHash, out string sourceHash)
        {
            sourceHash = CalculateHash(sourceFile);
            // The computed hash is lowercase hex, and the match ignores case, so "D41D8CD9..."
            // matches "d41d8cd9...". Surrounding whitespace is not ignored, so callers must trim
            // the expected value.
            return String.Equals(sourceHash, desiredHash, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Calculates the hash of the source file.
        /// </summary>
        /// <param name="sourceFile">The source file path.</param>
        /// <returns>The hash of the specified source file.</returns>
        public string CalculateHash(string sourceFile)
        {
            byte[] hashBytes = null;
            string hash = String.Empty;

            // FileMode.Open throws if the file is missing. This FileStream overload shares the
            // file for reading only, so a file another process holds open for writing fails to
            // open. Either exception reaches the caller unchanged.
            using (Stream source = new FileStream(sourceFile, FileMode.Open, FileAccess.Read))
                hashBytes = CalculateHash(source);

            if (hashBytes != null)
            {
                StringBuilder hashBuilder = new StringBuilder();
                // "x2" gives two lowercase hex digits per byte, so byte 0x0A becomes "0a". MD5's
                // 16 bytes make 32 characters, and SHA-256's 32 bytes make 64.
                for(int i=0; i < hashBytes.Length; i++)
                    hashBuilder.Append(hashBytes[i].ToString("x2"));

                hash = hashBuilder.ToString();
            }

            return hash;
        }
        /// <summary>
        /// Compares two files using the hash of this algorithm.
        /// </summary>
        /// <param name="file1">The first file.</param>
        /// <param name="file2">The second file.</param>
        /// <param name="file1Hash">The hash of the first file.</param>
        /// <param name="file2Hash">The hash of the second file.</param>
        /// <returns><c>true</c> if the hash of the files are the same; otherwise, <c>false</c>.</returns>
        public bool CompareFiles(string file1, string file2, out string file1Hash, out string file2Hash)
        {
            // The first file is hashed before the second is opened. If the first throws, the
            // second is never read.
            file1Hash = CalculateHash(file1);
            return CompareHash(file2, file1Hash, out file2Hash);
        } 
        #endregion

        #region Internal Services
        /// <summary>
        /// Calculates the hash of the specified stream.
        /// </summary>
        /// <param name="source">The <c>Stream</c>.</param>
        /// <returns>Returns a hash value for the stream.</returns>
        private byte[] CalculateHash(System.IO.Stream source)
        {
            // A new HashAlgorithm is created on every call and disposed after it, so an Algorithm
            // instance keeps no hashing state between calls and can be handed to a background thread.
            using (HashAlgorithm algorithm = CreateAlgorithm(this.Type))
                return algorithm.ComputeHash(source);
        }
        /// <summary>
        /// Creates the specified hash algorithm.
        /// </summary>
        /// <param name="type">The type of hash.</param>
        /// <returns>A <c>HashAlgorithm</c> instance representing the specified hash type.</returns>
        private HashAlgorithm CreateAlgorithm(HashType type)
        {
            HashAlgorithm algorithm = null;

            switch (type)
            {
                case HashType.MD5:
                    algorithm = new MD5CryptoServiceProvider();
                    break;
                case HashType.SHA1:
                    algorithm = new SHA1CryptoServiceProvider();
                    break;
                case HashType.SHA256:
                    algorithm = new SHA256CryptoServiceProvider();
                    break;
                case HashType.SHA384:
                    algorithm = new SHA384CryptoServiceProvider();
                    break;
                case HashType.SHA512:
                    algorithm = new SHA512CryptoServiceProvider();
                    break;
                // This is reached only by a HashType value outside the five named ones, such as an
                // integer cast to the enum.
                default:
                    throw new NotImplementedException("Unknown type " + type.ToString());
            }

            return algorithm;
        } 
        #endregion

        #region Construction

        /// <summary>
        /// The constructor is private, so instances come only from GetAvailableAlgorithms and
        /// CreateMD5Algorithm.
        /// </summary>
        private Algorithm(HashType type, String description)
        {
            this.Type = type;
            this.Description = description;
        } 
        #endregion

        #region Properties

        /// <summary>
        /// Gets the type of this algorithm.
        /// </summary>
        public HashType Type { get; private set; }
        /// <summary>
        /// Gets a description of this algorithm.
        /// </summary>
        public String Description { get; private set; } 

        #endregion

        #region Formatted Output

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // The combo box shows each item through ToString, so this text is what the user picks
            // from.
            return this.Description;
        } 
        #endregion
    }
}
