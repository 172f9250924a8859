/*
 * Supplies the sxa from a controller rather than from disk. The class is itself the download
 * settings: host identifier, user name and password or a client certificate, and a fixed
 * configuration version. GetSxaInMemoryProvider composes an SxDownloader and hands it, together
 * with these settings, to a ControllerInMemoryFileProvider.
 */
using System.Security.Cryptography.X509Certificates;
using Telririo.Common.Logging;
using Telririo.Shared.Sx.Connection.Download.Entities;
using Telririo.Shared.Sx.Connection.Download.Handlers;
using Telririo.Shared.Sx.Connection.Factories;
using Telririo.Shared.Sx.Connection.Networking;
using Telririo.Tools.sX.Comparer.CompareModel.Converter.Providers;
using Telririo.Tools.sX.Comparer.CompareModel.Converter.Tools;

namespace Telririo.Tools.sX.Comparer.CompareModel.Converter.Model.SxaSource
{
    public class SxaReadoutSource : SxDownloadSettings, ISxaSource
    {
        /// <summary>
        /// Both constructors pass this constant to the base settings, so callers cannot choose
        /// which configuration version is requested.
        /// </summary>
        private const SxDownloadConfigurationVersion VersionToDownloadFromController = SxDownloadConfigurationVersion.Latest;

        /// <inheritdoc />
        public SxaReadoutSource(string hostIdentifier, string? userName, string? password) : base(hostIdentifier, userName, password, VersionToDownloadFromController)
        {
        }

        /// <inheritdoc />
        public SxaReadoutSource(string hostIdentifier, X509Certificate2 certificate) : base(hostIdentifier, null, null, certificate, VersionToDownloadFromController)
        {
        }

        /// <inheritdoc />
        public ISxaInMemoryFileProvider GetSxaInMemoryProvider()
        {
            // Fresh downloader parts are built on every call; the log service is assigned
            // afterwards through the object initializer.
            var sxDownloader = new SxDownloader(new SxDownloadUriProvider(new SxTransferUriPrefixProvider()),
                new SxTransferHttpMessageHandlerFactory(),
                new CertificatePasswordDialogueFocuser())
            {
                LogService = new LogService(nameof(SxaReadoutSource))
            };

            // Passing this gives the provider the host, credentials and version held by the base
            // settings.
            return new ControllerInMemoryFileProvider(sxDownloader,
                this,
                new LogService(nameof(ControllerInMemoryFileProvider)));
        }
    }
}
