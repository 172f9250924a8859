using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using com.telririo.configfwk.datamodel;
using com.telririo.configfwk.datamodel.extensions;
using Telririo.Common.User;
using Telririo.Office.Data.BasePersistence;
using Telririo.Office.Data.BasePersistence.Events;
using Telririo.Office.Data.CustomPersistence;
using Telririo.Office.Data.CustomPersistence.io;
using static com.telririo.configfwk.datamodel.extensions.ListOfGerBasicReferenceExtensions;

namespace Telririo.Office.Data.FilePersistence {
    /// <summary>
    /// File-based persistence that keeps one fat index per element type. This combined list of
    /// single index entries lives in memory and is written to disk on dispose.
    /// </summary>
    public class FilePersistence : CustomPersistence.CustomPersistence {
        readonly FatIndexCache _fatIndexCache;

        const string PERSISTENCE_EVENT_TESTING_CLIENT = "test persistence eventing";
        const string PERSISTENCE_EVENT_TESTING_SUBDIR = @"events\";

        FileSystemWatcher _persistenceEventTestingFileWatcher;

        public FilePersistence(string path, IOProvider ioProvider)
            : base(path, ioProvider) {
            Type = PersistenceType.FilePersistence;

            // Fat index files go in the "fat" subdirectory of the index path. They always use a
            // binary IO provider, whatever provider handles element files.
            var fatIndexDir = _ioProvider.PathCombine(_indexPath, @"fat\");
            _fatIndexCache = new FatIndexCache(IoProviderFactory.CreateBinaryFileIoProvider(), fatIndexDir);

            // The watcher is only created when the events subdirectory already exists.
            SetupPersistenceEventTesting();
        }

        public FilePersistence(string path) : this(path, IoProviderFactory.CreateXmlFileIoProvider()) {
        }

        public FilePersistence() : this(null, IoProviderFactory.CreateXmlFileIoProvider()) {
        }

        public FilePersistence(IOProvider ioProvider) : this(null, ioProvider) {
        }

        /// <summary>
        /// The finalizer passes false, so in-memory fat indexes are not written back on this path.
        /// </summary>
        ~FilePersistence() {
            Dispose(false);
        }

        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);

            if (!disposing)
                return;

            // Fat indexes are written back before the watcher is torn down.
            _fatIndexCache.Dispose();
            TeardownPersistenceEventTesting();
        }

        protected override void RemoveElementFromIndexCache(string elementId, Type elementType) {
            // we can not assume, that the full index is already in memory and that this call would represent the most recent state
            // thus we have to make sure, that we have the latest version without sacrificing too much performance
            if (_fatIndexCache.FatIndexFileExists(elementType.Name)) {
                // Loading moves an on-disk fat index into memory and deletes the file. The change
                // below then lands in the copy that is written back on dispose.
                LoadIndex(elementType);
            }

            // Without a fat index in memory there is nothing to update. The next LoadIndex
            // rebuilds it from the single index files.
            if (!_fatIndexCache.IsInFatIndex(elementType.Name))
                return;

            _fatIndexCache.RemoveSingleEntryOfFatIndex(elementType.Name, elementId);
        }

        protected override void UpdateElementLockStateInIndexCache(IUserLoginInfo userLoginInfo, Type type, string id,
            bool locked) {

            // we can not assume, that the full index is already in memory and that this call would represent the most recent state
            // thus we have to make sure, that we have the latest version without sacrificing too much performance
            if (_fatIndexCache.FatIndexFileExists(type.Name)) {
                // load fat index
                LoadIndex(type);
            }

            if (!_fatIndexCache.IsInFatIndex(type.Name))
                return;

            // update lock info to fat index
            var lockInfo = new GerLockInfo {
                IsLocked = locked,
                IsOnlyLocal = false,
                LockDate = DateTime.Now,
                LockUser = userLoginInfo != null ? userLoginInfo.UserName : null
            };

            _fatIndexCache.UpdateLockOfSingleEntryOfFatIndex(type.Name, id, lockInfo);
        }

        protected override void UpdateIndexCache(Type type, GerIndexEntry gie) {
            // we can not assume, that the full index is already in memory and that this call would represent the most recent state
            // thus we have to make sure, that we have the latest version without sacrificing too much performance
            if (_fatIndexCache.FatIndexFileExists(type.Name)) {
                // load fat index
                LoadIndex(type);
            }
            if (!_fatIndexCache.IsInFatIndex(type.Name))
                return;

            // update fat index
            _fatIndexCache.AddToOrUpdateSingleEntryOfFatIndex(type.Name, gie);
        }

        public override GerIndexEntry LoadIndexEntry(string elementId, Type elementType) {
            return LoadIndex(elementType).FindByRefId(elementId);
        }

        /// <summary>
        /// Sources are tried in order: memory, fat index file, then all single index files. An
        /// in-memory hit returns the cached list itself, so changes by the caller change the cache.
        /// </summary>
        public override GerBasicReferenceList<GerIndexEntry> LoadIndex(Type elementType, bool ignoreFatIndex = false) {
            var sw = Stopwatch.StartNew();

            var retval = new GerBasicReferenceList<GerIndexEntry>();
            var gotIndexInfoFromCache = false;
            var cacheHitInfo = "hit (no entries found)";

            var typeName = elementType.Name;

            // Forces a rebuild from single index files by dropping the fat index both in memory
            // and on disk.
            if (ignoreFatIndex) {
                // remove fat index
                var fatIndexFile = _fatIndexCache.RemoveFatIndexFile(typeName);
                _fatIndexCache.RemoveFatIndex(typeName);

                if (_ioProvider.FileExists(fatIndexFile)) {
                    _ioProvider.FileDelete(fatIndexFile);
                    _log.DebugFormat("forcing remove of fat index: {0}", fatIndexFile);
                }
            }

            if (_fatIndexCache.IsInFatIndex(typeName)) {
                retval = _fatIndexCache.GetFatIndex(typeName);
                gotIndexInfoFromCache = true;
                cacheHitInfo = "hit (in memory)";
            } else if (_fatIndexCache.FatIndexFileExists(typeName)) {
                // first try to load the fat index from disk
                try {
                    // A file that does not hold an index list counts as a failed load.
                    retval = _fatIndexCache.Load(typeName) ?? throw new InvalidDataException("fat index file holds no index list: " + typeName);

                    // After a successful load, the disk file is unregistered and deleted. The
                    // in-memory list is the only copy until dispose writes it back. If loading
                    // fails, nothing is removed.
                    var fatIndexFile = _fatIndexCache.RemoveFatIndexFile(typeName);
                    _fatIndexCache.RemoveFatIndex(typeName);
                    _ioProvider.FileDelete(fatIndexFile);

                    _log.DebugFormat("fat index cached -> remove of fat index: {0}", fatIndexFile);

                    _fatIndexCache.AddOrUpdateFatIndex(typeName, retval);
                    gotIndexInfoFromCache = true;
                    cacheHitInfo = "hit (fat index)";
                } catch (Exception e) {
                    _log.Warn("error loading fat index file - falling back to reading all single indexes", e);
                    gotIndexInfoFromCache = false;
                }
            }

            if (!gotIndexInfoFromCache) {
                if (_fileMetaCache.IndexFilesContainType(elementType.Name)) {
                    // then create fat index by reading all single index files of a config element
                    Parallel.ForEach(_fileMetaCache.GetIndexFiles(elementType.Name), (indexFilename) => {
                        var refId = ConfigFiles.GetIdFromIndexFilename(indexFilename);

                        // ge lock information from lock provider
                        var lockInfo = GetLockInfoFromCache(refId);

                        // build index entry
                        var indexEntry = GerIndexEntry.createIndexEntry((CoreIndexData) LoadFileAndCheckSum(_ioProvider.IndexConsistencyChecker, refId, indexFilename,
                            CORE_INDEX_TYPE), lockInfo);

                        // add index entry to index
                        lock (retval) {
                            retval.Add(indexEntry);
                        }
                    });

                    // add new fat index
                    _fatIndexCache.AddOrUpdateFatIndex(typeName, retval);
                    gotIndexInfoFromCache = false;
                    cacheHitInfo = "miss (loaded from single indexes)";
                } else {
                    // A type without single index files yields an empty list and nothing is
                    // cached.
                    cacheHitInfo = "hit (no entries found)";
                }
            }

            sw.Stop();

            _log.InfoFormat("[{0} ms] loadIndex(type={1}): {2} entries (cache {3})", sw.ElapsedMilliseconds, elementType.Name, retval.Count, cacheHitInfo);

            return retval;
        }

        void TeardownPersistenceEventTesting() {
            _persistenceEventTestingFileWatcher?.Dispose();
        }

        void SetupPersistenceEventTesting() {
            var persistenceEventTestingPath = _ioProvider.PathCombine(Basepath, PERSISTENCE_EVENT_TESTING_SUBDIR);

            if (_ioProvider.DirectoryExists(persistenceEventTestingPath)) {
                SetupFileWatcher(persistenceEventTestingPath, PersistenceEventTestingCallback);
            }
        }

        void SetupFileWatcher(string persistenceEventTestingPath, Action<string> fileActionCallback) {
            _persistenceEventTestingFileWatcher = new FileSystemWatcher {
                       Path                = persistenceEventTestingPath,
                       NotifyFilter        = NotifyFilters.FileName
                                             | NotifyFilters.DirectoryName
                                             | NotifyFilters.LastWrite
                                             | NotifyFilters.LastAccess,
                       Filter              = "*.elem", // Watch only .elem files
                       EnableRaisingEvents = true // Start watching files in directory
                   };
            // Only Changed events are handled. Each one rescans the whole directory, not just the
            // file that raised it.
            _persistenceEventTestingFileWatcher.Changed +=
                (sender, args) => { fileActionCallback(persistenceEventTestingPath);};
        }

        void PersistenceEventTestingCallback(string persistenceEventTestingPath) {
            if (persistenceEventTestingPath != null) {
                var files = _ioProvider.DirectoryGetFiles(persistenceEventTestingPath, "*.elem");

                foreach (var eventFile in files) {
                    // Element type and ID are taken from the file name.
                    var elementType = ConfigFiles.GetTypeFromElementFilename(eventFile);
                    var id = ConfigFiles.GetIdFromElementFilename(eventFile);

                    var gerConfigElement = (GerConfigElement) _ioProvider.LoadFile(eventFile, elementType);

                    var singleTransactionEvent = new SingleTransactionEvent {
                        ClientId = PERSISTENCE_EVENT_TESTING_CLIENT,
                        CommitTimeStamp = DateTime.Now,
                        UpdatedElements = new[] {
                            new ElementUpdateEvent {
                                ChangeDate = DateTime.Now,
                                ConfigId = id,
                                Name = gerConfigElement.Name,
                                TypeName = elementType.Name
                            }
                        }
                    };

        

                    var persistenceEvent = new PersistenceLayerEvent(PersistenceLayerEvent.EventType.UpdateExternally,
                        new[] { singleTransactionEvent });

                    // The file is deleted before the event fires, so later scans do not report it
                    // again.
                    _ioProvider.FileDelete(eventFile);
                    
                    FireEvent(persistenceEvent);
                }
            }
        }
    }
}
