// Stand-in for the office application's data model (com.telririo.configfwk.datamodel): configuration elements and
// their index entries.
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.telririo.configfwk.datamodel
{
    public class GerConfigObjectReference
    {
        public string refId { get; set; }
    }

    [Serializable]
    public class GerBasicReferenceList<T> : List<T>
    {
    }

    /// <summary>
    /// A configuration element as stored in its element file.
    /// </summary>
    [Serializable]
    public class GerConfigElement
    {
        public string ID { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// What a single index file holds about one element.
    /// </summary>
    [Serializable]
    public class CoreIndexData
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public string ParentId { get; set; }
    }

    [Serializable]
    public class GerLockInfo
    {
        public bool IsLocked { get; set; }
        public bool IsOnlyLocal { get; set; }
        public DateTime LockDate { get; set; }
        public string LockUser { get; set; }
    }

    /// <summary>
    /// An element's index data with its lock; two entries are equal when their IDs are.
    /// </summary>
    [Serializable]
    public class GerIndexEntry
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public string ParentId { get; set; }
        public GerLockInfo LockInfo { get; set; }

        public static GerIndexEntry createIndexEntry(CoreIndexData indexData, GerLockInfo lockInfo)
        {
            return new GerIndexEntry { ID = indexData.ID, Name = indexData.Name, ParentId = indexData.ParentId, LockInfo = lockInfo };
        }

        public static GerIndexEntry createIndexEntry(GerIndexEntry indexEntry, GerLockInfo lockInfo)
        {
            return new GerIndexEntry { ID = indexEntry.ID, Name = indexEntry.Name, ParentId = indexEntry.ParentId, LockInfo = lockInfo };
        }

        public override bool Equals(object obj) => obj is GerIndexEntry other && other.ID == ID;

        public override int GetHashCode() => ID?.GetHashCode() ?? 0;
    }
}

namespace com.telririo.configfwk.datamodel.extensions
{
    public static class ListOfGerBasicReferenceExtensions
    {
        public static GerIndexEntry FindByRefId(this GerBasicReferenceList<GerIndexEntry> list, string refId)
        {
            return list.FirstOrDefault(entry => entry.ID == refId);
        }
    }
}
