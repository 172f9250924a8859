/*
 * Reads values from an XML document into plain properties. ExtractFromXml wraps the bytes in an
 * XmlNode and requires that both the feldgeraet and the knoten node parse to something other than
 * null or unknown. If either check fails, it throws WrongFileTypeException before any property is
 * assigned. The remaining nodes are copied either as strings or as nullable integers.
 * ControlVersion, ControlVersionValid and HasControlData are never set by this class.
 */
using System.IO;
using Telririo.Shared.Xml;
using Telririo.Shared.Files.Exceptions;

namespace Telririo.Shared.Files.Types.CprFiles
{
    public class CprInformation
    {
        /// <summary>
        /// One message shared by every rejection path, so callers see the same text whichever check
        /// failed.
        /// </summary>
        private const string NO_VALID_SCX_FILE = "No valid scx file";
        
        public string ControlVersion { get; set; }
        public bool ControlVersionValid { get; set; }
        public bool HasControlData { get; set; }
        public string SourceSystem { get; set; }
        public string SourceVersion { get; set; }
        public int? XmlStructVersion { get; set; }        
        public int? FieldDeviceSourceVersion { get; set; }
        public int? VsrNr { get; set; }
        public int? ZNr { get; set; }
        public string KnotenName { get; set; }
        public int? KnotenNr { get; set; }


        public void ExtractFromXml(byte[] data)
        {
            var xml = new XmlNode(new MemoryStream(data));

            if (xml == null)
            {
                throw new WrongFileTypeException(NO_VALID_SCX_FILE);
            }

            // Both checks come before the first assignment, so a rejected document leaves earlier
            // property values untouched.
            var xmlType = xml.ParseNode("feldgeraet");
            if (xml.IsNullOrUnknown(xmlType))
            {
                throw new WrongFileTypeException(NO_VALID_SCX_FILE);
            }            

            var knoten = xml.ParseNode("knoten");
            if (xml.IsNullOrUnknown(knoten))
            {
                throw new WrongFileTypeException(NO_VALID_SCX_FILE);
            }            

            // sourceVersion is read twice, as text into SourceVersion here and again below.
            SourceSystem = xml.ParseNode("sourceSystem");
            SourceVersion = xml.ParseNode("sourceVersion");
            
            // Integer nodes are stored in nullable int properties.
            XmlStructVersion = xml.ParseNode<int>("xmlStructVersion");
            // The source version node, parsed as an integer.
            FieldDeviceSourceVersion = xml.ParseNode<int>("sourceVersion");
            
            VsrNr = xml.ParseNode<int>("vsrNr");
            ZNr = xml.ParseNode<int>("znr");
            KnotenName = xml.ParseNode("name");
            KnotenNr = xml.ParseNode<int>("knotenNr");
        }
    }
}
