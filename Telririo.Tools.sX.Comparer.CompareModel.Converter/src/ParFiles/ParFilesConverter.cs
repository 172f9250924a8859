/*
 * Turns parameter files into comparable file records. Each file is hashed, and its meta file is
 * deserialized when one is available. Then its name is checked against the parsable list. Listed
 * names, matched ignoring case, also have their content parsed into object instances; every other
 * file becomes a plain SxFileInfo. Because Convert is an iterator, no file is hashed or parsed
 * until the result is enumerated, and each enumeration repeats the work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telririo.Tools.sX.Comparer.CompareModel;
using Telririo.Tools.sX.Comparer.CompareModel.Converter.Model;
using Telririo.Tools.sX.Comparer.CompareModel.Converter.ParFiles.Parsable;
using Telririo.Tools.sX.Comparer.CompareModel.Converter.Providers;
using Telririo.Shared.Files.Types.SxFiles.MetaFiles;

namespace Telririo.Tools.sX.Comparer.CompareModel.Converter.ParFiles
{
    public class ParFilesConverter : IParFilesConverter
    {
        private readonly IParDataParser _parDataParser;
        private readonly IMetaFileHashCalculator _hashCalculator;
        private readonly IReadOnlyCollection<string> _parsableParFilesNames;

        public ParFilesConverter(IParsableParFilesNamesProvider parsableParFilesNamesProvider, IParDataParser parDataParser, IMetaFileHashCalculator hashCalculator)
        {
            _parDataParser = parDataParser;
            _hashCalculator = hashCalculator;
            // The name list is fetched once here and reused for every file of every call.
            _parsableParFilesNames = parsableParFilesNamesProvider.Get();
        }

        public IEnumerable<IFileInfo> Convert(IEnumerable<InMemoryFileWithMetadata> files)
        {
            foreach (var parFile in files)
            {
                var hash = _hashCalculator.ComputeFileHash(parFile.Data.Data);
                var metaData = parFile.Metadata?.IsAvailable != true ? null : SxMetaFileSerializer.Deserialize(parFile.Metadata);
                // The whole name is compared, ignoring case, so a file named "PDMX.PAR" matches
                // the entry "pdmx.par".
                if (_parsableParFilesNames.Contains(parFile.Data.FileName, StringComparer.OrdinalIgnoreCase))
                {
                    yield return new ParFileContentInfo(parFile.Data.FileName, hash, metaData)
                    {
                        Instances = _parDataParser.Parse(parFile.Data).ToList(),
                    };
                }
                else
                {
                    // Unlisted files keep only their hash and metadata; their content is not
                    // inspected further.
                    yield return new SxFileInfo(parFile.Data.FileName, hash, metaData);
                }
            }
        }
    }
}
