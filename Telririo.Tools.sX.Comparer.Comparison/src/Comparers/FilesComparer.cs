/*
 * Pairs source and target files with an equality comparer, then compares each pair and lists the
 * files found on only one side. For each shared name, the first entry in Comparers whose
 * CanCompare accepts the pair does the work. If none accepts it, the injected default file-info
 * comparer is used. Comparers should be registered before Compare is called, because each call
 * reads the collection as it stands.
 */
using System.Collections.Generic;
using System.Linq;
using Telririo.Tools.sX.Comparer.CompareModel;
using Telririo.Tools.sX.Comparer.Comparison.Api;
using Telririo.Tools.sX.Comparer.Comparison.Comparers.EqualityComparers;
using Telririo.Tools.sX.Comparer.Comparison.Result;
using Telririo.Tools.sX.Comparer.Comparison.Result.Api;
using Telririo.Tools.sX.Comparer.Comparison.Result.Api.FileInfo;
using Telririo.Tools.sX.Comparer.Comparison.Result.FileInfo;

namespace Telririo.Tools.sX.Comparer.Comparison.Comparers
{
    public class FilesComparer : IFilesComparer
    {
        private readonly IFileInfoComparer _defaultFileInfoComparer;

        private readonly IEqualityComparer<IFileInfo> _fileInfoEqualityComparer =
            new FileInfoByNameEqualityComparer();

        public ICollection<IFileComparer> Comparers { get; } = new List<IFileComparer>();

        public FilesComparer(IFileInfoComparer defaultFileInfoComparer)
        {
            _defaultFileInfoComparer = defaultFileInfoComparer;
        }

        public IFilesCompareResult Compare(IReadOnlyCollection<IFileInfo> sourceFiles,
            IReadOnlyCollection<IFileInfo> targetFiles)
        {
            var result = new FilesCompareResult();

            var matchingFiles = sourceFiles.Intersect(targetFiles, _fileInfoEqualityComparer)
                .ToList();
            // Distinct keeps one entry per name, so each name gets a single dictionary key.
            var matchingFileNames = matchingFiles.Select(fileInfo => fileInfo.FileName).Distinct().ToList();

            foreach (var fileName in matchingFileNames)
            {
                // If a list holds several files with this name, only the first one is compared.
                var sourceFile = sourceFiles.First(file => file.FileName.Equals(fileName));
                var targetFile = targetFiles.First(file => file.FileName.Equals(fileName));

                // Order of registration matters, because the first comparer that accepts the pair
                // wins.
                var comparer = Comparers.FirstOrDefault(comp => comp.CanCompare(sourceFile, targetFile));

                if (comparer != null)
                {
                    // The results are copied into a list so the dictionary holds materialized
                    // results and not a lazy sequence that would compare again on each read.
                    result.CompareResultsByFile[fileName] =
                        new List<ICompareResult>(comparer.Compare(sourceFile, targetFile));
                }
                else
                {
                    var compareResult = _defaultFileInfoComparer.Compare(sourceFile, targetFile);

                    result.CompareResultsByFile[fileName] =
                        new List<ICompareResult>(compareResult);
                }
            }

            // Except also drops duplicates, so a name listed twice only in the source is reported
            // once.
            result.FilesOnlyInSource = new List<IUniqueFileInfo>(
                sourceFiles.Except(matchingFiles, _fileInfoEqualityComparer)
                    .Select(file => new UniqueFileInfo(file.FileName))
            );

            result.FilesOnlyInTarget = new List<IUniqueFileInfo>(
                targetFiles.Except(matchingFiles, _fileInfoEqualityComparer)
                    .Select(file => new UniqueFileInfo(file.FileName))
            );

            return result;
        }
    }
}
