/*
 * Loads an sxa file from disk into memory and returns it as an already completed task.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Telririo.Framework.Files;
using Telririo.Common.Logging;
using Telririo.Tools.sX.Comparer.CompareModel.Converter.Exceptions;
using Telririo.Tools.sX.Comparer.Localization.Resources;

namespace Telririo.Tools.sX.Comparer.CompareModel.Converter.Providers
{
    public class SxaFileInMemoryFileProvider : ISxaInMemoryFileProvider
    {
        private readonly FileInfo _targetFileInfo;
        private readonly ILogService _logService;

        public SxaFileInMemoryFileProvider(FileInfo fileInfo, ILogService logService)
        {
            _targetFileInfo = fileInfo;
            _logService = logService;
        }

        public Task<InMemoryFile> GetInMemorySxaFileAsync(CancellationToken cancellationToken)
        {
            try
            {
                return Task.FromResult(new InMemoryFile(_targetFileInfo));   
            }
            catch(Exception x)
            {
                _logService.Error(x);
                throw new SxaLoadException("An exception occurred during sxa file load: " + _targetFileInfo.FullName, string.Format(Resources.CouldNotLoadSxaFileErrorMessage, _targetFileInfo.FullName), x);
            }
        }
    }
}
