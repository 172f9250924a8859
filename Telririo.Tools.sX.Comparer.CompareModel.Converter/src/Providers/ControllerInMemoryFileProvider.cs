/*
 * Fetches the sxa file from the controller named in the readout source through the downloader. The
 * download result is turned into either the downloaded file or an exception.
 */
using System.Threading;
using System.Threading.Tasks;
using Telririo.Framework.Files;
using Telririo.Shared.Sx.Connection.Download.Entities;
using Telririo.Shared.Sx.Connection.Download.Handlers;
using Telririo.Common.Logging;
using Telririo.Shared.Sx.Connection.Entities;
using Telririo.Tools.sX.Comparer.CompareModel.Converter.Model.SxaSource;
using Telririo.Tools.sX.Comparer.CompareModel.Converter.Exceptions;
using Telririo.Tools.sX.Comparer.Localization.Resources;

namespace Telririo.Tools.sX.Comparer.CompareModel.Converter.Providers
{
    public class ControllerInMemoryFileProvider : ISxaInMemoryFileProvider
    {
        private readonly ISxDownloader _downloader;
        private readonly SxaReadoutSource _readoutSource;
        private readonly ILogService _logService;

        public ControllerInMemoryFileProvider(ISxDownloader downloader, SxaReadoutSource readoutSource, ILogService logService)
        {
            _downloader = downloader;
            _readoutSource = readoutSource;
            _logService = logService;
        }

        public async Task<InMemoryFile> GetInMemorySxaFileAsync(CancellationToken cancellationToken)
        {
            // ConfigureAwait(false) lets the rest of the method resume on any thread instead of
            // the caller's context.
            var downloadResult = await _downloader.DownloadAsync(_readoutSource.Controller, cancellationToken).ConfigureAwait(false);
            // Success counts only when data actually came back with it.
            if (downloadResult is { ResultType: SxTransferResultType.Success, Data: not null })
            {
                return downloadResult.Data;
            }

            if (downloadResult is { ResultType: SxTransferResultType.Failure, Error: not null })
            {
                // The failure is logged and then rethrown as SxaLoadException, carrying the error
                // id, a localized message and the original error.
                _logService.Error(downloadResult.Error);
                throw new SxaLoadException(downloadResult.ErrorId, Resources.CouldNotLoadControllerFileErrorMessage, downloadResult.Error);
            }
            
            // Reached for a null result, a success without data, a failure without an error, or
            // any other result type.
            throw new UnhandledDownloadResultStatus("Unhandled DownloadSx status.");
        }
    }
}
