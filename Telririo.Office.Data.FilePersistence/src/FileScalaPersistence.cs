/*
 * Adds file-based helpers on top of the file persistence. The semantic migration version is stored
 * as the name of an empty marker file "SemanticMigrationVersion_<version>" in the base path.
 * Directory setup creates that marker with the current model version if none exists, and the
 * setter replaces all markers with one. Version stamps come from loading each KnotenVersion
 * element listed in a Knoten's version index. The FD-Scheduler members do no work and return null.
 */
using System;
using System.Collections.Generic;
using com.telririo.configfwk.datamodel;
using Telririo.Common.User;
using Telririo.Office.Data.BasePersistence;
using Telririo.Office.Data.CustomPersistence.io;
using com.telririo.datamodel.ger;
using com.telririo.configfwk.datamodel.extensions;
using Telririo.Office.Data.CustomPersistence;

namespace Telririo.Office.Data.FilePersistence {
    public class FileScalaPersistence : FilePersistence, IScalaPersistence {
        public FileScalaPersistence(string path, IOProvider ioProvider) : base(path, ioProvider) {
        }

        public FileScalaPersistence(string path) : base(path) {
        }

        public FileScalaPersistence() {
        }

        public FileScalaPersistence(IOProvider ioProvider) : base(ioProvider) {
        }

        protected override void InitializeDirectories() {
            base.InitializeDirectories();

            // create visible semantic migration version file, if not present
            var semanticMigrationVersionFiles = _ioProvider.DirectoryGetFiles(Basepath, "SemanticMigrationVersion_*");
            // An existing marker is left as it is, so a stored version is never overwritten at
            // startup.
            if (semanticMigrationVersionFiles.Length == 0) {
                SetSemanticMigrationVersion(ScalaModelVersion.CurrentVersion.version);
            }
        }

        public GerBasicReferenceList<GerIndexEntry> LoadAttachmentIndex(string elementId) {
            var start = DateTime.Now;
            var result = base.LoadFilteredIndex(elementId, typeof(Attachment));
            // Timed with the wall clock; the cast to int drops fractions of a millisecond.
            var duration = DateTime.Now - start;

            _log.InfoFormat("[{0} ms] loadAttachmentIndex(elementId={1}): {2} entries", (int) duration.TotalMilliseconds,
                elementId, result.Count);

            return result;
        }

        public string GetSemanticMigrationVersion() {
            string retval;

            var semanticMigrationVersionFiles = _ioProvider.DirectoryGetFiles(Basepath, "SemanticMigrationVersion_*");
            if (semanticMigrationVersionFiles.Length == 1) {
                // Relies on each returned path starting with Basepath; for Basepath "C:\data\" and
                // file "C:\data\SemanticMigrationVersion_3.1" the result is "3.1".
                retval = semanticMigrationVersionFiles[0].Substring(Basepath.Length + "SemanticMigrationVersion_".Length);
            } else if (semanticMigrationVersionFiles.Length > 1) {
                // More than one marker means the version is ambiguous, so the call throws instead
                // of picking one.
                throw new Exception("more than 1 file found for semantic migration");
            } else {
                retval = null;
            }

            return retval;
        }

        public void SetSemanticMigrationVersion(string newVersion) {
            if (string.IsNullOrEmpty(newVersion)) {
                throw new Exception("version string should not be null or empty");
            }

            // delete old semantic migration version files, if present
            var semanticMigrationVersionFiles = _ioProvider.DirectoryGetFiles(Basepath, "SemanticMigrationVersion_*");
            // All old markers are deleted before the new one is created, so that the getter finds
            // exactly one.
            foreach (var semanticMigrationVersionFile in semanticMigrationVersionFiles) {
                _ioProvider.FileDelete(semanticMigrationVersionFile);
            }

            // create new semantic migration version file
            var path = _ioProvider.PathCombine(Basepath, "SemanticMigrationVersion_" + newVersion);
            _ioProvider.FileCreate(path);
        }

        public VersionStamps GetMaxVersionStamps(string knotenId, IUserLoginInfo userLoginInfo) {
            var lockInfo = GetLockInfo(knotenId, typeof(Knoten));
            // Throws unless the Knoten's lock user equals the caller's user name.
            if (!lockInfo.LockUser.Equals(userLoginInfo.UserName)) throw new Exception("Knoten is not locked by user " + userLoginInfo.UserName);

            var versionStamps = new VersionStamps();

            var kvIndex = LoadVersionIndex(knotenId);
            // Each KnotenVersion's stamps are merged into one object; an empty index returns
            // fresh, unset stamps.
            foreach (var gerIndexEntry in kvIndex) {
                var kv = LoadElement(gerIndexEntry.ID,typeof(KnotenVersion)) as KnotenVersion;
                // An index entry whose element cannot be loaded as a KnotenVersion stops the whole
                // call.
                if (kv == null)
                    throw new PersistenceException("inconsistent data: KnotenVersion element file not found, but index file is present");

                var kvVersionStamps = kv.CreateVersionStamps();

                versionStamps.SetMaximumVersionStamps(kvVersionStamps);
            }

            return versionStamps;
        }

        public List<VersionStamps> GetAllVersionStamps(string knotenId) {

            var versionStampsList = new List<VersionStamps>();

            // Unlike GetMaxVersionStamps, no lock is checked, and one stamps object is returned
            // per version in index order.
            var kvIndex = LoadVersionIndex(knotenId);
            foreach (var gerIndexEntry in kvIndex) {
                var kv = LoadElement(gerIndexEntry.ID, typeof(KnotenVersion)) as KnotenVersion;
                if (kv == null)
                    throw new PersistenceException("inconsistent data: KnotenVersion element file not found, but index file is present");

                var kvVersionStamps = kv.CreateVersionStamps();

                versionStampsList.Add(kvVersionStamps);
            }

            return versionStampsList;
        }

        #region FD-Scheduler
        public string FdSchedulerGetAvailableMajor() {
            return null;
        }

        public string FdSchedulerGetAvailableFirmwareVersions(string majorVersion) {
            return null;
        }

        public string FdSchedulingStop(string configId) {
            return null;
        }

        public string FdSchedulingStart(string configid) {
            return null;
        }

        public string FdSchedulerCreateUpdatePlanVersion(string configid) {
            return null;
        }

        public string FdSchedulerAddFdStateInfoToPlan(string configid) {
            return null;
        }
        #endregion
    }
}
