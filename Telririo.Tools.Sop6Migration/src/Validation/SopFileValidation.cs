/*
 * Checks whether a project file can be migrated to a target model version and collects the reasons
 * it cannot as messages. The checks run in order and stop at the first one that fails: existence,
 * then extension, then the model version read through the injected IVersionInfo. The parameterless
 * constructor uses Sop6FileVersionInfo.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Telririo.Tools.Sop6Migration.Validation
{
    /// <summary>
    /// Reads the model version of a project file.
    /// </summary>
    public interface IVersionInfo
    {
        int GetModelVersion(string sourceFile);
    }

    /// <summary>
    /// A file is valid when it exists, is an office project file and is not newer than the target
    /// version; the reasons why not are in ValidationResultList.
    /// </summary>
    public class SopFileValidation
    {
        /// <summary>
        /// These are compared with the lowercased extension, so ".SOP6" is accepted.
        /// </summary>
        private static readonly string[] SopExtensions = { ".sop", ".sop6", ".soa" };
        private readonly IVersionInfo _versionInfo;

        public SopFileValidation()
            : this(new Sop6FileVersionInfo())
        {
        }

        public SopFileValidation(IVersionInfo versionInfo)
        {
            _versionInfo = versionInfo;
        }

        public List<string> ValidationResultList { get; } = new List<string>();

        public bool IsFileValid(string file, int targetModelVersion)
        {
            // The list holds only the reasons from the last call, so read it before validating
            // another file.
            ValidationResultList.Clear();
            if (!File.Exists(file))
            {
                ValidationResultList.Add($"File '{file}' does not exist.");
            }
            else if (!SopExtensions.Contains(Path.GetExtension(file).ToLowerInvariant()))
            {
                ValidationResultList.Add($"File '{file}' is not an office project file ({string.Join(", ", SopExtensions)}).");
            }
            else
            {
                try
                {
                    var modelVersion = _versionInfo.GetModelVersion(file);
                    // Equal versions pass: model 14 with target 14 is valid, model 15 with target
                    // 14 is not.
                    if (modelVersion > targetModelVersion)
                    {
                        ValidationResultList.Add($"Model version {modelVersion} is newer than the target model version {targetModelVersion}.");
                    }
                }
                catch (Exception exception)
                {
                    // A read failure becomes a message instead of an exception, so the call
                    // returns false.
                    ValidationResultList.Add($"File '{file}' can not be read: {exception.Message}");
                }
            }

            return ValidationResultList.Count == 0;
        }
    }
}
