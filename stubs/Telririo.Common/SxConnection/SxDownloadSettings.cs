// Stand-in for the maker's controller client library (Telririo.Shared.Sx.Connection): what to download from whom.
using System;
using System.Security.Cryptography.X509Certificates;
using Telririo.Framework.Files;
using Telririo.Shared.Sx.Connection.Entities;

namespace Telririo.Shared.Sx.Connection.Download.Entities
{
    public enum SxDownloadConfigurationVersion
    {
        Latest
    }

    public class SxDownloadSettings
    {
        public SxDownloadSettings(string hostIdentifier, string userName, string password, SxDownloadConfigurationVersion configurationVersion)
            : this(hostIdentifier, userName, password, null, configurationVersion)
        {
        }

        public SxDownloadSettings(string hostIdentifier, string userName, string password, X509Certificate2 certificate, SxDownloadConfigurationVersion configurationVersion)
        {
            Controller = new SxController(hostIdentifier, userName, password, certificate, configurationVersion);
        }

        public SxController Controller { get; }
    }

    public class SxDownloadResult
    {
        public SxTransferResultType ResultType { get; set; }
        public InMemoryFile Data { get; set; }
        public Exception Error { get; set; }
        public string ErrorId { get; set; }
    }

    public class UnhandledDownloadResultStatus : Exception
    {
        public UnhandledDownloadResultStatus(string message) : base(message)
        {
        }
    }
}
