// Stand-in for the office application's persistence base (Telririo.Office.Data.CustomPersistence.io): reads and
// writes the persistence's files, as XML or binary.
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using com.telririo.configfwk.datamodel;
using Telririo.Office.Data.BasePersistence;

namespace Telririo.Office.Data.CustomPersistence.io
{
    public abstract class IOProvider
    {
        public IndexConsistencyChecker IndexConsistencyChecker { get; } = new IndexConsistencyChecker();

        public string PathCombine(string path, string name) => Path.Combine(path ?? string.Empty, name);
        public bool DirectoryExists(string path) => Directory.Exists(path);
        public void DirectoryCreate(string path) => Directory.CreateDirectory(path);
        public string[] DirectoryGetFiles(string path, string searchPattern) => Directory.GetFiles(path, searchPattern);
        public bool FileExists(string path) => File.Exists(path);
        public void FileDelete(string path) => File.Delete(path);
        public void FileCreate(string path) => File.Create(path).Dispose();

        public object LoadFile(string path, Type type)
        {
            using (var stream = File.OpenRead(path))
            {
                return Deserialize(stream, type);
            }
        }

        public void SaveFile(string path, object data)
        {
            using (var stream = File.Create(path))
            {
                Serialize(stream, data);
            }
        }

        protected abstract object Deserialize(Stream stream, Type type);
        protected abstract void Serialize(Stream stream, object data);
    }

    public static class IoProviderFactory
    {
        public static IOProvider CreateXmlFileIoProvider() => new XmlFileIoProvider();
        public static IOProvider CreateBinaryFileIoProvider() => new BinaryFileIoProvider();

        private class XmlFileIoProvider : IOProvider
        {
            protected override object Deserialize(Stream stream, Type type) => new XmlSerializer(type).Deserialize(stream);
            protected override void Serialize(Stream stream, object data) => new XmlSerializer(data.GetType()).Serialize(stream, data);
        }

        private class BinaryFileIoProvider : IOProvider
        {
            protected override object Deserialize(Stream stream, Type type) => new BinaryFormatter().Deserialize(stream);
            protected override void Serialize(Stream stream, object data) => new BinaryFormatter().Serialize(stream, data);
        }
    }

    /// <summary>
    /// An index file must describe the element its name gives.
    /// </summary>
    public class IndexConsistencyChecker
    {
        public void Check(string refId, object indexData)
        {
            if (indexData is CoreIndexData data && data.ID != refId)
            {
                throw new PersistenceException($"inconsistent index: file of '{refId}' holds '{data.ID}'");
            }
        }
    }
}
