/*
 * Opens an sx file once and splits it into the HLC base file, the parameter files, the compiled
 * logic file and the map file. Each of these files is paired with its meta file. All work happens
 * in the constructor: the file is validated, and each lazy collection is materialized with ToList.
 * The getters then hand back the same lists without reading the archive again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telririo.Framework.Files;
using Telririo.Shared.Files.Types.SxFiles;
using Telririo.Tools.sX.Comparer.CompareModel.Converter.Model;

namespace Telririo.Tools.sX.Comparer.CompareModel.Converter.Providers
{
    public class SxFileContentProvider : ISxFileContentProvider
    {
        private readonly InMemoryFile _hlcBase;
        private readonly List<InMemoryFileWithMetadata> _parFiles;
        private readonly List<InMemoryFileWithMetadata> _codFiles;
        private readonly List<InMemoryFileWithMetadata> _mapFiles;

        public SxFileContentProvider(InMemoryFile sxFile)
        {
            // A null file throws ArgumentNullException at once.
            if (sxFile == null)
                throw new ArgumentNullException(nameof(sxFile));

            var sxMetaFile = new SxaMetaFile(sxFile);

            var isLoaded = sxMetaFile.TryLoadSxGeneralData();
            // A file whose general data cannot be loaded is rejected with ArgumentException before
            // any part is extracted.
            if (!isLoaded)
                throw new ArgumentException("Sx file is not valid", nameof(sxFile));

            _hlcBase = sxMetaFile.SxFileContent.HlcBase;
            _parFiles = GetParFiles(sxMetaFile).ToList();
            _codFiles = GetCodFiles(sxMetaFile).ToList();
            _mapFiles = GetMapFiles(sxMetaFile).ToList();
        }

        private static IEnumerable<InMemoryFileWithMetadata> GetCodFiles(SxMetaFile sxFile)
        {
            var codFile = sxFile.SxFileContent.CompiledLogic;
            // Yields at most one entry, and none when the compiled logic file is not available.
            if (codFile.IsAvailable)
            {
                var metaFile = sxFile.GetMetaFileFor(codFile);
                yield return new InMemoryFileWithMetadata(codFile, metaFile);
            }
        }

        private static IEnumerable<InMemoryFileWithMetadata> GetParFiles(SxMetaFile sxFile)
        {
            var dataFiles = sxFile.GetParFiles();
            foreach (var dataFile in dataFiles)
            {
                // Files for which IsTaUserParametersInstanceStructureFileName returns true are
                // left out of the comparison entirely.
                if (SxInnerFilenames.IsTaUserParametersInstanceStructureFileName(dataFile.FileName))
                    continue;

                var metaFile = sxFile.GetMetaFileFor(dataFile);
                yield return new InMemoryFileWithMetadata(dataFile, metaFile);
            }
        }

        private static IEnumerable<InMemoryFileWithMetadata> GetMapFiles(SxMetaFile sxFile)
        {
            var mapFile = sxFile.SxFileContent.Map2xFile;
            // Like the compiled logic file, the map file gives one entry or none.
            if (mapFile.IsAvailable)
            {
                var metaFile = sxFile.GetMetaFileFor(mapFile);
                yield return new InMemoryFileWithMetadata(mapFile, metaFile);
            }
         }
      
        public InMemoryFile GetHlcBase() => _hlcBase;

        public IEnumerable<InMemoryFileWithMetadata> GetParFiles() => _parFiles;
      
        public IEnumerable<InMemoryFileWithMetadata> GetCodFiles() => _codFiles;
      
        public IEnumerable<InMemoryFileWithMetadata> GetMapFiles() => _mapFiles;
   }
}
