/*
 * Supplies the sxa from a file on disk by keeping its FileInfo and building an
 * SxaFileInMemoryFileProvider for it whenever one is requested.
 */
using System.IO;
using Telririo.Common.Logging;
using Telririo.Tools.sX.Comparer.CompareModel.Converter.Providers;

namespace Telririo.Tools.sX.Comparer.CompareModel.Converter.Model.SxaSource
{
    /// <inheritdoc />
    public class SxaFileSource : ISxaSource
    {
        public FileInfo SxaFileInfo { get; }

        public SxaFileSource(FileInfo sxaFileInfo)
        {
            SxaFileInfo = sxaFileInfo;
        }

        /// <inheritdoc />
        public ISxaInMemoryFileProvider GetSxaInMemoryProvider()
        {
            // Each call creates a new provider and a new log service, so no provider is cached or
            // shared between callers.
            return new SxaFileInMemoryFileProvider(SxaFileInfo, new LogService(nameof(SxaFileInMemoryFileProvider)));
        }
    }
}
