// Stand-in for the office application's persistence base (Telririo.Office.Data.CustomPersistence): a persistence
// layer over a folder with one index file and one element file per configuration element.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.telririo.configfwk.datamodel;
using com.telririo.datamodel.ger;
using Telririo.Common.Logging;
using Telririo.Common.User;
using Telririo.Office.Data.BasePersistence;
using Telririo.Office.Data.BasePersistence.Events;
using Telririo.Office.Data.CustomPersistence.io;

namespace Telririo.Office.Data.CustomPersistence
{
    public abstract class CustomPersistence : IDisposable
    {
        protected static readonly Type CORE_INDEX_TYPE = typeof(CoreIndexData);

        /// <summary>
        /// The folder of a persistence made without a path; the office configuration sets it.
        /// </summary>
        public static string DefaultBasepath { get; set; }

        protected readonly IOProvider _ioProvider;
        protected readonly string _indexPath;
        protected readonly FileMetaCache _fileMetaCache;
        protected readonly ILogService _log;
        private readonly ConcurrentDictionary<string, GerLockInfo> _locks = new ConcurrentDictionary<string, GerLockInfo>();

        public event Action<PersistenceLayerEvent> PersistenceLayerChanged;

        protected CustomPersistence(string path, IOProvider ioProvider)
        {
            _log = new LogService(GetType());
            _ioProvider = ioProvider;
            var basepath = path ?? DefaultBasepath;
            Basepath = basepath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? basepath : basepath + Path.DirectorySeparatorChar;
            _indexPath = _ioProvider.PathCombine(Basepath, "index");
            InitializeDirectories();
            _fileMetaCache = new FileMetaCache(_ioProvider, _indexPath);
        }

        /// <summary>
        /// The persistence's folder, ending with a separator.
        /// </summary>
        public string Basepath { get; }

        public PersistenceType Type { get; set; }

        protected virtual void InitializeDirectories()
        {
            _ioProvider.DirectoryCreate(Basepath);
            _ioProvider.DirectoryCreate(_indexPath);
            _ioProvider.DirectoryCreate(ElementsPath);
        }

        private string ElementsPath => _ioProvider.PathCombine(Basepath, "elements");

        public abstract GerBasicReferenceList<GerIndexEntry> LoadIndex(Type elementType, bool ignoreFatIndex = false);

        public abstract GerIndexEntry LoadIndexEntry(string elementId, Type elementType);

        protected abstract void RemoveElementFromIndexCache(string elementId, Type elementType);

        protected abstract void UpdateElementLockStateInIndexCache(IUserLoginInfo userLoginInfo, Type type, string id, bool locked);

        protected abstract void UpdateIndexCache(Type type, GerIndexEntry gie);

        protected GerLockInfo GetLockInfoFromCache(string refId)
        {
            return _locks.TryGetValue(refId, out var lockInfo) ? lockInfo : new GerLockInfo();
        }

        protected object LoadFileAndCheckSum(IndexConsistencyChecker checker, string refId, string file, Type type)
        {
            var data = _ioProvider.LoadFile(file, type);
            checker.Check(refId, data);
            return data;
        }

        protected GerBasicReferenceList<GerIndexEntry> LoadFilteredIndex(string parentId, Type elementType)
        {
            var result = new GerBasicReferenceList<GerIndexEntry>();
            result.AddRange(LoadIndex(elementType).Where(entry => entry.ParentId == parentId));
            return result;
        }

        protected GerLockInfo GetLockInfo(string elementId, Type elementType)
        {
            return LoadIndexEntry(elementId, elementType)?.LockInfo;
        }

        protected IEnumerable<GerIndexEntry> LoadVersionIndex(string knotenId)
        {
            return LoadFilteredIndex(knotenId, typeof(KnotenVersion));
        }

        /// <summary>
        /// The element from its element file, or null when there is none.
        /// </summary>
        protected object LoadElement(string elementId, Type elementType)
        {
            var file = _ioProvider.PathCombine(ElementsPath, ConfigFiles.BuildElementFilename(elementType.Name, elementId));
            return _ioProvider.FileExists(file) ? _ioProvider.LoadFile(file, elementType) : null;
        }

        protected void FireEvent(PersistenceLayerEvent persistenceLayerEvent)
        {
            PersistenceLayerChanged?.Invoke(persistenceLayerEvent);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }

    /// <summary>
    /// The single index files of the persistence by element type, read when it starts.
    /// </summary>
    public class FileMetaCache
    {
        private readonly ILookup<string, string> _indexFilesByType;

        public FileMetaCache(IOProvider ioProvider, string indexPath)
        {
            _indexFilesByType = ioProvider.DirectoryGetFiles(indexPath, "*" + ConfigFiles.INDEX_EXTENSION)
                .ToLookup(file => ConfigFiles.GetTypeNameFromFilename(file));
        }

        public bool IndexFilesContainType(string typeName) => _indexFilesByType.Contains(typeName);

        public IEnumerable<string> GetIndexFiles(string typeName) => _indexFilesByType[typeName];
    }

    /// <summary>
    /// Names of the persistence's files: "Type_id.idx" for an index, "Type_id.elem" for an element
    /// and "Type.fat" for the fat index of a type.
    /// </summary>
    public static class ConfigFiles
    {
        public const string INDEX_EXTENSION = ".idx";
        private const string ELEMENT_EXTENSION = ".elem";
        private const string FAT_INDEX_EXTENSION = ".fat";

        public static string BuildIndexFilename(string typeName, string id) => typeName + "_" + id + INDEX_EXTENSION;
        public static string BuildElementFilename(string typeName, string id) => typeName + "_" + id + ELEMENT_EXTENSION;
        public static string BuildFatIndexFilename(string typeName) => typeName + FAT_INDEX_EXTENSION;

        public static string GetIdFromIndexFilename(string file) => GetId(file);
        public static string GetIdFromElementFilename(string file) => GetId(file);
        public static Type GetTypeFromIndexFilename(string file) => ResolveType(GetTypeNameFromFilename(file));
        public static Type GetTypeFromElementFilename(string file) => ResolveType(GetTypeNameFromFilename(file));

        public static string GetTypeNameFromFilename(string file)
        {
            var name = GetNameWithoutExtension(file);
            var separator = name.IndexOf('_');
            return separator < 0 ? name : name.Substring(0, separator);
        }

        private static string GetId(string file)
        {
            var name = GetNameWithoutExtension(file);
            return name.Substring(name.IndexOf('_') + 1);
        }

        private static string GetNameWithoutExtension(string file)
        {
            var name = file.Substring(file.LastIndexOfAny(new[] { '/', '\\' }) + 1);
            return name.Substring(0, name.LastIndexOf('.'));
        }

        private static Type ResolveType(string typeName)
        {
            return typeof(GerConfigElement).Assembly.GetTypes()
                .First(type => type.Name == typeName && typeof(GerConfigElement).IsAssignableFrom(type));
        }
    }
}
