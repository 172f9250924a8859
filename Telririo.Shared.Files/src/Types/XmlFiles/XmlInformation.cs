using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Telririo.Shared.Files.Types.XmlFiles
{
    /// <summary>
    /// The names of an XML file's root element and its first child; null when the file has none.
    /// </summary>
    public class XmlInformation
    {
        public string RootName { get; protected set; }
        public string FirstChildName { get; protected set; }

        public virtual void ExtractFromXml(byte[] data)
        {
            var root = XDocument.Load(new MemoryStream(data)).Root;
            RootName = root?.Name.LocalName;
            FirstChildName = root?.Elements().FirstOrDefault()?.Name.LocalName ?? string.Empty;
        }
    }
}
