/*
 * Signs a file with a keystore created for the test, then checks that verification accepts the
 * untouched file and rejects a changed one. CreateKeystore calls the openssl command line to make
 * a self-signed RSA certificate and pack it with its key into a PKCS#12 file. SignatureProcessor
 * is built from that path, and SignFile writes and signs a small data file in the per-test temp
 * folder.
 */
using System;
using System.IO;
using System.Diagnostics;
using Telririo.Shared.Common.Signature;
using Xunit;

namespace Telririo.Tests.Signature
{
    public class SignatureProcessorTests : IDisposable
    {
        private readonly string _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose() => Directory.Delete(_folder, true);

        internal static string CreateKeystore(string folder)
        {
            // The keystore is made with openssl, in the PKCS#12 form Mono reads, under the password SignatureProcessor names.
            var path = Path.Combine(folder, "keystore.p12");
            // Creates a two-day self-signed certificate with an unencrypted 2048-bit RSA key; the
            // PEM files stay in the folder for the export step.
            Run(folder, "req -x509 -newkey rsa:2048 -nodes -days 2 -subj /CN=SignatureTest -keyout key.pem -out cert.pem");
            // The SHA-1 and triple-DES algorithms are given explicitly rather than left to
            // openssl's defaults.
            Run(folder, "pkcs12 -export -in cert.pem -inkey key.pem -out keystore.p12 -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1 -passout \"pass:<keystore-password>\"");
            return path;
        }

        private static void Run(string folder, string arguments)
        {
            var start = new ProcessStartInfo("openssl", arguments) { WorkingDirectory = folder, UseShellExecute = false, RedirectStandardError = true };
            using (var process = Process.Start(start))
            {
                // Standard error is read to the end before waiting, so a full pipe cannot stall
                // the child while the test waits for it to exit. The text read becomes the failure
                // message.
                var error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, error);
            }
        }

        private FileInfo SignFile(SignatureProcessor processor)
        {
            var file = new FileInfo(Path.Combine(_folder, "data.txt"));
            File.WriteAllText(file.FullName, "configuration");
            // The returned signature file must exist; the data file itself is handed back for
            // verification.
            Assert.True(processor.CreateSignatureFile(file, new JsonSignature { ApplicationName = "test", ApplicationVersion = "1.0", ChangeDate = "01.01.2026" }).Exists);
            return file;
        }

        [Fact]
        public void SignedFileVerifies()
        {
            var processor = new SignatureProcessor(CreateKeystore(_folder));
            var verified = processor.VerifySignature(SignFile(processor));

            Assert.True(verified.Verified);
            Assert.Equal("test", verified.ApplicationName);
        }

        [Fact]
        public void ChangedFileDoesNotVerify()
        {
            var processor = new SignatureProcessor(CreateKeystore(_folder));
            var file = SignFile(processor);
            // Only the data is rewritten and the earlier signature file stays, so the content
            // mismatch alone makes verification fail.
            File.WriteAllText(file.FullName, "configuration changed");

            Assert.False(processor.VerifySignature(file).Verified);
        }
    }
}
