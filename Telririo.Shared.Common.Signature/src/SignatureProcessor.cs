/*
 * Signs files with an RSA private key and checks them with the matching public key. Both keys come
 * from a password-protected certificate file that the constructor loads. Signing hashes the file,
 * signs the hash with PKCS#1 v1.5 and stores the result as uppercase hex in a JsonSignature. That
 * object is then written as JSON beside the file with a .sig suffix. Verifying rehashes the
 * source, reads the JSON back, decodes the hex and sets Verified on a match. One hash instance is
 * shared by all calls on a processor.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Telririo.Shared.Common.Signature
{
  public class SignatureProcessor
    {
        private const String SIGNATURE_FILE_ENDING = ".sig";
        private const String KEYSTORE_PASS = "<keystore-password>";
        private const string HASH_ALGORITHM = "SHA1";

        private readonly String _signatureKeyFilePath;

        private readonly SHA1Managed _sha;
        private RSACryptoServiceProvider _rsaPrivateKey;
        private RSACryptoServiceProvider _rsaPublicKey;

        public SignatureProcessor(String signatureKeyFilePath)
        {
            _signatureKeyFilePath = signatureKeyFilePath;
            // If the certificate cannot be opened, the constructor throws and no processor is
            // created.
            LoadKeysFromKeyStore();
            _sha = new SHA1Managed();
        }

        /// <summary>
        /// 	Read keys from x509 file
        /// </summary>
        private void LoadKeysFromKeyStore()
        {
            lock (_signatureKeyFilePath)
            {
                var x509 = new X509Certificate2(_signatureKeyFilePath, KEYSTORE_PASS);

                // Read keys from x509 file
                _rsaPrivateKey = x509.PrivateKey as RSACryptoServiceProvider;
                // A key is null when the certificate's key is not an RSACryptoServiceProvider. The
                // private key is also null when the file holds none.
                _rsaPublicKey = x509.PublicKey.Key as RSACryptoServiceProvider;
            }
        }

        /// <summary>
        /// Returns null and writes nothing if the source is missing. Otherwise it overwrites any
        /// existing .sig file and also stores the hex on the object passed in.
        /// </summary>
        public FileInfo CreateSignatureFile(FileInfo sourceFile, JsonSignature signatureObject)
        {
            FileInfo signatureFile = null;

            // only create the signatureFile if the source file exisits
            if (sourceFile.Exists)
            {
                var hash = ComputeHash(sourceFile);

                // create signature
                var signatureFormatter =
                    new RSAPKCS1SignatureFormatter(_rsaPrivateKey);
                signatureFormatter.SetHashAlgorithm(HASH_ALGORITHM);
                // The formatter signs an already computed hash, so the algorithm named above must
                // match the one that produced it.
                var signature = ByteArrayToHexString(signatureFormatter.CreateSignature(hash));

                signatureObject.Signature = signature;

                // Generate signature file
                String signatureFilename = CreateSignatureFilename(sourceFile.FullName);
                using (FileStream signatureStream = File.Create(signatureFilename))
                {
                    var serializer = new DataContractJsonSerializer(typeof(JsonSignature));

                    serializer.WriteObject(signatureStream, signatureObject);
                }

                signatureFile = new FileInfo(signatureFilename);
            }

            return signatureFile;
        }

        /// <summary>
        /// Returns null when either the source or its .sig file is missing.
        /// </summary>
        public JsonSignature VerifySignature(FileInfo sourceFile)
        {
            if (sourceFile.Exists)
            {
                using (FileStream fileStream = sourceFile.OpenRead())
                {
                    String signatureFilename = CreateSignatureFilename(sourceFile.FullName);
                    if (File.Exists(signatureFilename))
                    {
                        using (FileStream signatureStream = File.OpenRead(signatureFilename))
                        {
                            return VerifySignature(fileStream, signatureStream);
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// A mismatch still returns the deserialized object, with Verified left false, so callers
        /// must check Verified, not just null.
        /// </summary>
        public JsonSignature VerifySignature(Stream sourceStream, Stream signatureStream)
        {
            var hash = ComputeHash(sourceStream);

            // Read signature
            var serializer = new DataContractJsonSerializer(typeof(JsonSignature));
            var signatureObject = serializer.ReadObject(signatureStream) as JsonSignature;
            if (signatureObject != null)
            {
                var signature = HexStringToByteArray(signatureObject.Signature);

                // verify signature
                var rsaDeformatter = new RSAPKCS1SignatureDeformatter(_rsaPublicKey);
                rsaDeformatter.SetHashAlgorithm(HASH_ALGORITHM);
                if (rsaDeformatter.VerifySignature(hash, signature))
                {
                    signatureObject.Verified = true;
                }
            }

            return signatureObject;
        }
        

        /// <summary>
        /// Appends the suffix to the full path, so report.xml becomes report.xml.sig.
        /// </summary>
        public static String CreateSignatureFilename(String sourceFile)
        {
            return sourceFile + SIGNATURE_FILE_ENDING;
        }

        private Byte[] ComputeHash(FileInfo sourceFile)
        {
            using (Stream source = File.OpenRead(sourceFile.FullName))
            {
                return ComputeHash(source);
            }
        }

        private Byte[] ComputeHash(Stream sourceStream)
        {
            // Hashes from the stream's current position to its end.
            return _sha.ComputeHash(sourceStream);
        }

        // convert byte array to string in Hexidecimal
        public static string ByteArrayToHexString(byte[] bytes)
        {
            var result = new StringBuilder(bytes.Length * 2);
            foreach (var b in bytes)
            {
                // The high nibble gives the first character and the low nibble the second, so byte
                // 0x1F becomes "1F" and the output is twice the input length.
                result.Append("0123456789ABCDEF"[b >> 4]);
                result.Append("0123456789ABCDEF"[b & 0xF]);
            }
            return result.ToString();
        }

        // convert string to byte array from hexidecimal
        public static byte[] HexStringToByteArray(string hex)
        {
            // Two hex characters make one byte.
            var arr = new byte[hex.Length >> 1];
            // The table is indexed by character minus '0' after upper-casing. Digits map to their
            // own values, the seven characters between '9' and 'A' map to zero, and 'A' to 'F' map
            // to 10 to 15.
            var hexToLookup = new[] {0, 1, 2, 3, 4, 5, 6, 7, 8, 9,
                             0, 0, 0, 0, 0, 0, 0,
                             10, 11, 12, 13, 14, 15};
            for (int i = 0, j = 0; i < hex.Length; i += 2, j++)
            {
                // Lowercase input works through ToUpper, so "1f" gives (1 << 4) | 15 = 31.
                arr[j] = (byte)((hexToLookup[Char.ToUpper(hex[i]) - '0'] << 4) |
                                 hexToLookup[Char.ToUpper(hex[i + 1]) - '0']);
            }
            return arr;
        }
    }
}
