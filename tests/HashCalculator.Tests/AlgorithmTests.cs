/*
 * Tests write small temporary files, pass their paths to Algorithm's hash, compare and
 * file-compare calls, and check the lowercase hex digests that come back. Every path WriteFile
 * creates is recorded, and xUnit calls Dispose after each test, which deletes those files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace HashCalculator.Tests
{
    /// <summary>
    /// Calls Algorithm as the three hashing screens do, on small files the tests write.
    /// </summary>
    public class AlgorithmTests : IDisposable
    {
        /// <summary>
        /// The MD5 digest of the three bytes that File.WriteAllText writes for "abc". It uses UTF-8
        /// without a byte order mark, so the file holds no extra bytes.
        /// </summary>
        private const string AbcMD5 = "900150983cd24fb0d6963f7d28e17f72";

        private readonly List<string> files = new List<string>();

        private string WriteFile(string content)
        {
            // GetTempFileName already creates an empty file on disk, so the path is recorded for
            // Dispose even if a later assertion fails.
            string path = Path.GetTempFileName();
            File.WriteAllText(path, content);
            files.Add(path);
            return path;
        }

        public void Dispose()
        {
            foreach (string path in files)
                File.Delete(path);
        }

        [Fact]
        public void GenerateHash_GivesLowercaseHexDigestForEachListedAlgorithm()
        {
            // Keyed by HashType, so a listed algorithm missing from this table makes the indexer
            // throw and fails the test rather than being skipped.
            var expected = new Dictionary<Algorithm.HashType, string>
            {
                { Algorithm.HashType.MD5, AbcMD5 },
                { Algorithm.HashType.SHA1, "a9993e364706816aba3e25717850c26c9cd0d89d" },
                { Algorithm.HashType.SHA256, "ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad" },
                { Algorithm.HashType.SHA384, "cb00753f45a35e8bb5a03d699ac65007272c32ab0eded1631a8b605a43ff5bed8086072ba1e7cc2358baeca134c825a7" },
                { Algorithm.HashType.SHA512, "ddaf35a193617abacc417349ae20413112e6fa4e89a97ea20a9eeee64b55d39a2192992a274fc1a836ba3c23a3feebbd454d4423643ce80e2a9ac94fa54ca49f" },
            };
            string file = WriteFile("abc");

            IList<Algorithm> algorithms = Algorithm.GetAvailableAlgorithms();

            // Without this check, an empty list would let the loop below pass without testing
            // anything.
            Assert.NotEmpty(algorithms);
            foreach (Algorithm algorithm in algorithms)
                Assert.Equal(expected[algorithm.Type], algorithm.CalculateHash(file));
        }

        [Fact]
        public void CompareHash_IgnoresCaseOfExpectedHashAndHandsBackCalculatedHash()
        {
            string file = WriteFile("abc");
            Algorithm md5 = Algorithm.CreateMD5Algorithm();
            string hash;

            // The expected hash is given in uppercase and still matches, and the out value is the
            // calculated lowercase digest.
            Assert.True(md5.CompareHash(file, AbcMD5.ToUpperInvariant(), out hash));
            Assert.Equal(AbcMD5, hash);

            // On a mismatch the out value still holds the file's own digest, not the expected one.
            Assert.False(md5.CompareHash(file, "d41d8cd98f00b204e9800998ecf8427e", out hash));
            Assert.Equal(AbcMD5, hash);
        }

        [Fact]
        public void CompareFiles_PassesOnSameContentAndFailsOnDifferentContent()
        {
            string first = WriteFile("abc");
            string same = WriteFile("abc");
            string other = WriteFile("abd");
            Algorithm md5 = Algorithm.CreateMD5Algorithm();
            string hash1, hash2;

            Assert.True(md5.CompareFiles(first, same, out hash1, out hash2));
            Assert.Equal(AbcMD5, hash1);
            Assert.Equal(AbcMD5, hash2);

            // The files differ in one byte. Both digests are still handed back when the comparison
            // fails.
            Assert.False(md5.CompareFiles(first, other, out hash1, out hash2));
            Assert.Equal(AbcMD5, hash1);
            Assert.Equal("4911e516e5aa21d327512e0c8b197616", hash2);
        }

        [Fact]
        public void MissingFile_ThrowsToTheCaller()
        {
            // A fresh GUID name in the temp folder gives a path that does not exist, without
            // creating anything.
            string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

            Assert.Throws<FileNotFoundException>(() => Algorithm.CreateMD5Algorithm().CalculateHash(missing));
        }
    }
}
