// Stand-in for the office application's exchange and serializer libraries (Telririo.Common.Exchange,
// Telririo.Base.Serializer): the table of content of an exported archive, read and written as XML.
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Telririo.Common.Exchange
{
    public enum ImExType
    {
        PROJECT,
        METACOMPONENT
    }

    /// <summary>
    /// The export type of an archive; the rest of the table of content is kept as it was read.
    /// </summary>
    public class TableOfContent
    {
        public ImExType ExportFileTyp { get; set; }

        [XmlAnyElement]
        public XmlElement[] OtherContent { get; set; }
    }
}

namespace Telririo.Base.Serializer
{
    public interface IBaseXmlSerializer
    {
        T ReadStream<T>(Stream stream);
        byte[] ObjectToByteArray(object data, Type type);
    }

    public static class SerializerFactory
    {
        public static IBaseXmlSerializer GetXmlSerializer() => new BaseXmlSerializer();

        private class BaseXmlSerializer : IBaseXmlSerializer
        {
            public T ReadStream<T>(Stream stream) => (T)new XmlSerializer(typeof(T)).Deserialize(stream);

            public byte[] ObjectToByteArray(object data, Type type)
            {
                using (var stream = new MemoryStream())
                {
                    new XmlSerializer(type).Serialize(stream, data);
                    return stream.ToArray();
                }
            }
        }
    }
}
