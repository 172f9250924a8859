using System;
using System.IO;

namespace Telririo.Shared.Common.Signature
{
    /// <summary>
    /// Verifies data against its signature file with the keystore at KeystorePath, which lies
    /// beside the program unless set otherwise.
    /// </summary>
    public static class SignatureFile
    {
        public static string KeystorePath { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "signature.p12");

        /// <summary>
        /// The signature's data, verified or not; Signature.InValid when there is no signature or
        /// no keystore.
        /// </summary>
        public static Signature Open(byte[] data, byte[] signatureBytes)
        {
            if (data == null || signatureBytes == null || !File.Exists(KeystorePath))
            {
                return Signature.InValid;
            }

            var jsonSignature = new SignatureProcessor(KeystorePath).VerifySignature(new MemoryStream(data), new MemoryStream(signatureBytes));
            if (jsonSignature == null)
            {
                return Signature.InValid;
            }

            return new Signature
            {
                ApplicationName = jsonSignature.ApplicationName,
                ApplicationVersion = jsonSignature.ApplicationVersion,
                ChangeDate = jsonSignature.ChangeDate,
                Verified = jsonSignature.Verified
            };
        }
    }
}
