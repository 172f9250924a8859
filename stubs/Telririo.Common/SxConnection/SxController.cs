// Stand-in for the maker's controller client library (Telririo.Shared.Sx.Connection): the controller to read out.
using System.Security.Cryptography.X509Certificates;
using Telririo.Shared.Sx.Connection.Download.Entities;

namespace Telririo.Shared.Sx.Connection.Entities
{
    public class SxController
    {
        public SxController(string hostIdentifier, string userName, string password, X509Certificate2 certificate, SxDownloadConfigurationVersion configurationVersion)
        {
            HostIdentifier = hostIdentifier;
            UserName = userName;
            Password = password;
            Certificate = certificate;
            ConfigurationVersion = configurationVersion;
        }

        /// <summary>
        /// The address the user typed: host and port, or a whole URL.
        /// </summary>
        public string HostIdentifier { get; }
        public string UserName { get; }
        public string Password { get; }
        public X509Certificate2 Certificate { get; }
        public SxDownloadConfigurationVersion ConfigurationVersion { get; }
    }

    public enum SxTransferResultType
    {
        Success,
        Failure
    }
}
