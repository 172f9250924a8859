// Stand-in for the maker's XML library (Telririo.Shared.Xml): reads the text of nodes found by name at any depth.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Telririo.Shared.Xml
{
    public class XmlNode
    {
        public const string Unknown = "unknown";

        private readonly XElement _root;

        public XmlNode(Stream stream)
        {
            _root = XDocument.Load(stream).Root;
        }

        /// <summary>
        /// The text of the first element of that name, or <see cref="Unknown"/> when there is none.
        /// </summary>
        public string ParseNode(string name)
        {
            return ParseNodeWithoutDefault(name) ?? Unknown;
        }

        /// <summary>
        /// The text of the first element of that name converted to T, or T's default when it is absent or does not convert.
        /// </summary>
        public T ParseNode<T>(string name)
        {
            var text = ParseNodeWithoutDefault(name);
            if (text == null)
            {
                return default(T);
            }

            try
            {
                return (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        /// <summary>
        /// The text of the first element of that name, or null when there is none.
        /// </summary>
        public string ParseNodeWithoutDefault(string name)
        {
            var element = _root.DescendantsAndSelf().FirstOrDefault(e => e.Name.LocalName == name);
            return element?.Value.Trim();
        }

        public bool IsNullOrUnknown(string value)
        {
            return value == null || value == Unknown;
        }
    }
}
