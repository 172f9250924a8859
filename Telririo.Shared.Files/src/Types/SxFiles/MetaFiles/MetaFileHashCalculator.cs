/*
 * Hashes a byte array with SHA-256 and returns the 32-byte digest as a 44-character Base64 string.
 */
using System;
using System.Security.Cryptography;

namespace Telririo.Shared.Files.Types.SxFiles.MetaFiles
{
    public class MetaFileHashCalculator : IMetaFileHashCalculator
    {
        public string ComputeFileHash(byte[] data)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(data));
            }
        }
    }
}
