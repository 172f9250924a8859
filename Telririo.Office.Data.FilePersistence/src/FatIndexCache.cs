/*
 * Keeps two separate maps keyed by type name: one from type to the fat index file on disk, and one
 * from type to an index list held in memory. The constructor makes sure the directory exists, then
 * scans it in parallel and keeps only the newest file for each type, deleting the others. Load
 * reads a registered file through the IO provider, and the per-entry methods edit a list that is
 * already in memory. Dispose saves every in-memory list to a path built from its type name, so a
 * type can be in the file map, the memory map, both or neither.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using com.telririo.configfwk.datamodel;
using com.telririo.configfwk.datamodel.extensions;
using Telririo.Office.Data.CustomPersistence;
using Telririo.Office.Data.CustomPersistence.io;
using Telririo.Shared.FastData;
namespace Telririo.Office.Data.FilePersistence {
    internal class FatIndexCache : IDisposable {
    
        readonly IOProvider _ioProvider;
        readonly string _fatIndexPath;
        // cache fat index types and files
        readonly FastSortedHashtable<string, string> _fatIndexCacheTypeToFile;
        /// <summary>
        /// Holds the newest timestamp seen for each type during the startup scan, and is only used
        /// to decide which duplicate file survives.
        /// </summary>
        readonly FastSortedHashtable<string, DateTime> _indexTypeToLastChange;
        readonly FastSortedHashtable<string, GerBasicReferenceList<GerIndexEntry>> _fatIndexCache;

        public FatIndexCache(IOProvider ioProvider, string fatIndexDirectory) {
            _ioProvider = ioProvider;
            _fatIndexPath = fatIndexDirectory;

            _fatIndexCacheTypeToFile = new FastSortedHashtable<string, string>();
            _indexTypeToLastChange = new FastSortedHashtable<string, DateTime>();
            _fatIndexCache = new FastSortedHashtable<string, GerBasicReferenceList<GerIndexEntry>>();

            // The directory is created first because the scan below lists its files and would fail
            // on a missing path.
            InitializeFatIndexDirectories();
            InitializeFatIndexInfoCache();
        }

        void InitializeFatIndexDirectories() {
            // A null path is passed to the provider as an empty string.
            if (!_ioProvider.DirectoryExists(_fatIndexPath ?? "")) {
                _ioProvider.DirectoryCreate(_fatIndexPath ?? "");
            }
        }

        /// <summary>
        /// Clears a read-only flag so that the scan can delete the file when a newer one exists for
        /// the same type.
        /// </summary>
        static void ResetFileAttributes(string file) {
            if ((File.GetAttributes(file) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly) {
                File.SetAttributes(file, FileAttributes.Normal);
            }
        }

        void InitializeFatIndexInfoCache() {
            // Files are handled in parallel, so all reads and writes of the shared maps happen
            // inside the lock on _indexTypeToLastChange.
            Parallel.ForEach(Directory.GetFiles(_fatIndexPath), fatIndexFile => {
                ResetFileAttributes(fatIndexFile);

                var fi = new FileInfo(fatIndexFile);
                var fatIndexType = ConfigFiles.GetTypeFromIndexFilename(fatIndexFile).Name;
                var lastChangedDate = GetLastChangedDate(fi);

                lock (_indexTypeToLastChange) {
                    // check if type is already cached
                    if (_indexTypeToLastChange.ContainsKey(fatIndexType)) {
                        var cacheTimestamp = _indexTypeToLastChange[fatIndexType];

                        // remove file, if cache timestamp is newer than current file
                        if (lastChangedDate < cacheTimestamp) {
                            _ioProvider.FileDelete(fatIndexFile);
                        } else {
                            // else the file registered before is the older one
                            _indexTypeToLastChange[fatIndexType] = lastChangedDate;
                            lock (_fatIndexCacheTypeToFile) {
                                // Deletes the file registered earlier for this type before
                                // registering the newer one in its place.
                                _ioProvider.FileDelete(GetFatIndexFile(fatIndexType));
                                _fatIndexCacheTypeToFile[fatIndexType] = fi.Name;
                            }
                        }
                    } else {
                        // update cache
                        _indexTypeToLastChange[fatIndexType] = lastChangedDate;

                        lock (_fatIndexCacheTypeToFile) {
                            _fatIndexCacheTypeToFile[fatIndexType] = fi.Name;
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Returns the latest of creation, write and access time; created 10:00, written 11:00 and
        /// read 12:00 gives 12:00.
        /// </summary>
        static DateTime GetLastChangedDate(FileSystemInfo fi) {
            var latest = fi.CreationTime;
            if (fi.LastWriteTime > latest)
                latest = fi.LastWriteTime;
            if (fi.LastAccessTime > latest)
                latest = fi.LastAccessTime;

            return latest;
        }

        public GerBasicReferenceList<GerIndexEntry> Load(string typename) {
            var fatIndexFile = GetFatIndexFile(typename);
            // Yields null if the loaded object is not an index list.
            return _ioProvider.LoadFile(fatIndexFile, typeof(GerBasicReferenceList<GerIndexEntry>)) as GerBasicReferenceList<GerIndexEntry>;
        }

        public void WriteBack(string fatIndexType) {
            var fatIndex = GetFatIndex(fatIndexType);
            // The file name is built from the type, so it need not match the name registered in
            // the file map.
            var path = BuildFatIndexFilePath(fatIndexType);
            _ioProvider.SaveFile(path, fatIndex);
        }
        string BuildFatIndexFilePath(string typename) {
            return _ioProvider.PathCombine(_fatIndexPath, ConfigFiles.BuildFatIndexFilename(typename));
        }

        public bool FatIndexFilesContainType(string typename) {
            return _fatIndexCacheTypeToFile.ContainsKey(typename);
        }

        public List<string> GetFatIndexFiles() {
            var fatIndexFiles = new List<string>();
            foreach (var fatIndexFileName in _fatIndexCacheTypeToFile.Values) {
                var path = Path.Combine(_fatIndexPath, fatIndexFileName);
                fatIndexFiles.Add(path);
            }

            return fatIndexFiles;
        }

        public string GetFatIndexFile(string typename) {
            if (_fatIndexCacheTypeToFile.ContainsKey(typename)) {
                var fileName = _fatIndexCacheTypeToFile[typename];
                return Path.Combine(_fatIndexPath, fileName);
            }
            return null;
        }

        public bool FatIndexFileExists(string typename) {
            return _fatIndexCacheTypeToFile.ContainsKey(typename);
        }

        public void AddFatIndexFile(string typename, string fatIndexFile) {
            // Only the file name is kept; it is resolved against the fat index directory whenever
            // a path is needed.
            var fi = new FileInfo(fatIndexFile);
            _fatIndexCacheTypeToFile[typename] = fi.Name;
        }

        /// <summary>
        /// Unregisters the file without deleting it and returns its full path so the caller can
        /// delete it; returns null if the type was not registered.
        /// </summary>
        public string RemoveFatIndexFile(string typename) {
            if (_fatIndexCacheTypeToFile.ContainsKey(typename)) {
                var fileName = _fatIndexCacheTypeToFile[typename];
                var result = Path.Combine(_fatIndexPath, fileName);

                _fatIndexCacheTypeToFile.Remove(typename);

                return result;
            }

            return null;
        }

        public bool IsInFatIndex(string type) {
            return _fatIndexCache.ContainsKey(type);
        }

        public GerBasicReferenceList<GerIndexEntry> GetFatIndex(string type) {
            return _fatIndexCache[type];
        }

        public IEnumerable<string> GetAllTypesForFatIndex() {
            return _fatIndexCache.Keys;
        }

        public void AddOrUpdateFatIndex(string type, GerBasicReferenceList<GerIndexEntry> index) {
            _fatIndexCache[type] = index;
        }

        public void RemoveSingleEntryOfFatIndex(string typeName, string elementId) {
            if (!IsInFatIndex(typeName)) {
                return;
            }

            var fatIndex = _fatIndexCache[typeName];
            // Only the first entry with a matching ID is removed.
            for (var i = 0; i < fatIndex.Count; i++) {
                if (fatIndex[i].ID.Equals(elementId)) {
                    fatIndex.RemoveAt(i);
                    return;
                }
            }
        }

        public void AddToOrUpdateSingleEntryOfFatIndex(string typeName, GerIndexEntry indexEntry) {
            if (!IsInFatIndex(typeName)) {
                return;
            }

            var fatIndex = _fatIndexCache[typeName];
            // An equal entry is removed and the new one is appended, so an updated entry moves to
            // the end of the list.
            if (fatIndex.Contains(indexEntry)) {
                fatIndex.Remove(indexEntry);
            }

            fatIndex.Add(indexEntry);
        }

        public void UpdateLockOfSingleEntryOfFatIndex(string typeName, string elementId, GerLockInfo lockInfo) {
            if (!IsInFatIndex(typeName)) {
                return;
            }

            var fatIndex = _fatIndexCache[typeName];
            for (var i = 0; i < fatIndex.Count; i++) {
                var indexEntry = fatIndex[i];
                if (indexEntry.ID.Equals(elementId)) {
                    // Replaces the entry with a copy that carries the new lock info; only the
                    // first match is changed.
                    fatIndex[i] = GerIndexEntry.createIndexEntry(indexEntry, lockInfo);
                    return;
                }
            }
        }

        public bool RemoveFatIndex(string type) {
            return _fatIndexCache.Remove(type);
        }

        // dispose the object
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // called either by the user or the GC
        void Dispose(bool disposing) {
            if (!disposing)
                return;

            // Writes back each in-memory list in parallel; when disposing is false nothing is
            // saved.
            Parallel.ForEach(GetAllTypesForFatIndex(), WriteBack);
        }
    }
}
