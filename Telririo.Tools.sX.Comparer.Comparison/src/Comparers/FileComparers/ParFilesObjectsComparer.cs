/*
 * Compares two parsed PAR files object instance by object instance and yields one result per
 * instance: unchanged ones flagged false, differing ones flagged true. Instances present in both
 * files are found with the instances' own equality. Those left over on either side are then merged
 * by object name and instance number, so a changed instance is reported once, not twice. Each
 * difference is also passed to the log service as a delegate, so its text is built only when that
 * delegate is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Telririo.Common.Logging;
using Telririo.Tools.sX.Comparer.Comparison.Api;
using Telririo.Tools.sX.Comparer.Comparison.Comparers.EqualityComparers;
using Telririo.Tools.sX.Comparer.Comparison.Result.Api;
using Telririo.Tools.sX.Comparer.Comparison.Result.Api.ParFiles.Parsable;
using Telririo.Tools.sX.Comparer.Comparison.Result.ParFiles;
using Telririo.Tools.sX.Comparer.CompareModel;
using Telririo.Tools.Sx.Comparer.Utils.Logging;
using Telririo.Tools.Sx.Comparer.Utils.Serialization;

namespace Telririo.Tools.sX.Comparer.Comparison.Comparers.FileComparers
{
    public class ParFilesObjectsComparer : IFileComparer
    {
        /// <summary>
        /// Keys differences by object name and instance number only, so an instance changed on both
        /// sides is treated as one.
        /// </summary>
        private readonly IEqualityComparer<IParObjectInstance> _parObjectsEqualityComparer = new ParObjectByObjectAndInstanceNumberEqualityComparer();
        private readonly ILogService _logService;

        public ParFilesObjectsComparer(ILogService logService)
        {
            _logService = logService;
        }

        /// <summary>
        /// Both arguments must be PAR content; a PAR file paired with any other kind is refused.
        /// </summary>
        public bool CanCompare<T>(T source, T target) where T : IFileInfo
        {
            if (source is IParFileContentInfo && target is IParFileContentInfo) return true;

            return false;
        }

        /// <summary>
        /// This is not an iterator itself, so the type check and any InvalidCastException happen at
        /// the call. The inner Compare runs only when the results are enumerated.
        /// </summary>
        public IEnumerable<ICompareResult> Compare<T>(T source, T target) where T : IFileInfo
        {
            if (source is IParFileContentInfo parSource && target is IParFileContentInfo parTarget)
            {
                return Compare(parSource, parTarget);
            }

            throw new InvalidCastException($"Source and target needs to be of type IParFileContentInfo. Source type = '{((object)source)?.GetType().Name ?? string.Empty}' Target type = '{((object)target)?.GetType().Name ?? string.Empty}'");
        }

        /// <summary>
        /// As an iterator this does no work until enumerated, and it reruns the set operations on
        /// each new enumeration.
        /// </summary>
        private IEnumerable<IParObjectInstanceCompareResult> Compare(
            IParFileContentInfo sourceParFile,
            IParFileContentInfo targetParFile)
        {
            var sourceParObjects = sourceParFile.Instances;
            var targetParObjects = targetParFile.Instances;

            // Intersect and Except here use the instances' own Equals, not the name-and-number
            // comparer. An instance whose content differs therefore lands in both unique lists.
            var sameObjectInstances = sourceParObjects.Intersect(targetParObjects).ToList();

            foreach(var sameObjectInstance in sameObjectInstances)
                yield return
                    new ParObjectInstanceCompareResult(sameObjectInstance.ObjectName, sameObjectInstance.InstanceNumber,
                        false);

            var sourceUnique = sourceParObjects.Except(targetParObjects).ToList();
            var targetUnique = targetParObjects.Except(sourceParObjects).ToList();

            // Example: object A instance 1 differs between the files, so it sits in both
            // sourceUnique and targetUnique. Distinct with the name-and-number comparer keeps the
            // first one, from source, and one result is yielded.
            var diffs = sourceUnique.Concat(targetUnique).Distinct(_parObjectsEqualityComparer);

            foreach (var diff in diffs)
            {
                LogDebugDiff(sourceParFile, targetParFile, diff, sourceUnique, targetUnique);
                yield return
                    new ParObjectInstanceCompareResult(diff.ObjectName, diff.InstanceNumber,
                        true);
            }
        }

        private void LogDebugDiff(IParFileContentInfo sourceParFile, IParFileContentInfo targetParFile, IParObjectInstance diff, List<IParObjectInstance> sourceUnique, List<IParObjectInstance> targetUnique)
        {
            // Lazy-evaluate Log Info
            _logService.Debug(() => GetDiffLog(diff, sourceUnique, targetUnique, sourceParFile, targetParFile));
        }

        /// <summary>
        /// Looks up diff in both unique lists by name and instance number to tell a changed
        /// instance from one that exists on one side only. It then prints each side's JSON,
        /// indented line by line.
        /// </summary>
        private string GetDiffLog(
            IParObjectInstance diff, 
            List<IParObjectInstance> sourceUnique,
            List<IParObjectInstance> targetUnique,
            IParFileContentInfo sourceParFile,
            IParFileContentInfo targetParFile)
        {
            var log = new StringBuilder();

            log.AppendLine($"=== <Differences int PAR files (source={sourceParFile.FileName}, target={targetParFile.FileName}>) ===");

            log.AppendLine($"  === <Differences in object {diff.ObjectName}> ===");

            var sourceInstance = sourceUnique.FirstOrDefault(instance => _parObjectsEqualityComparer.Equals(instance, diff));
            var targetInstance = targetUnique.FirstOrDefault(instance => _parObjectsEqualityComparer.Equals(instance, diff));

            if (sourceInstance != null && targetInstance != null)
            {
                log.AppendLine($"    Difference in object '{diff.ObjectName}' with instance number '{diff.InstanceNumber}'");

                log.AppendLine($"     Source:");
                // Splitting on the newline characters with empty entries removed also drops blank
                // lines, and each JSON line gets a fixed indent.
                foreach (var json in sourceInstance.ToJson().Split(Environment.NewLine.ToCharArray(),
                    StringSplitOptions.RemoveEmptyEntries))
                    log.AppendLine($"      {json}");

                log.AppendLine($"     Target:");
                foreach (var json in targetInstance.ToJson().Split(Environment.NewLine.ToCharArray(),
                    StringSplitOptions.RemoveEmptyEntries))
                    log.AppendLine($"      {json}");
            }
            else if (sourceInstance != null)
            {
                log.AppendLine($"    Object '{diff.ObjectName}' with instance number '{diff.InstanceNumber}' only in source");

                log.AppendLine($"     Source:");
                foreach (var json in sourceInstance.ToJson().Split(Environment.NewLine.ToCharArray(),
                    StringSplitOptions.RemoveEmptyEntries))
                    log.AppendLine($"      {json}");
            }
            else if (targetInstance != null)
            {
                log.AppendLine($"    Object '{diff.ObjectName}' with instance number '{diff.InstanceNumber}' only in target");

                log.AppendLine($"     Target:");
                foreach (var json in targetInstance.ToJson().Split(Environment.NewLine.ToCharArray(),
                    StringSplitOptions.RemoveEmptyEntries))
                    log.AppendLine($"      {json}");
            }

            log.AppendLine($"  === </Differences in object {diff.ObjectName}> ===");
           
            return log.ToString();
        }
    }
}
