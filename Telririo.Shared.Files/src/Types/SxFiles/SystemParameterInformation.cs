/*
 * Reads ICNo into FNr and CCNo into ZNr from system parameter XML through the XmlNode helper; a
 * missing or non-numeric value becomes -1.
 */
using System;
using System.IO;
using Telririo.Shared.Xml;

namespace Telririo.Shared.Files.Types.SxFiles
{
    public class SystemParameterInformation
    {
        public int ZNr { get; set; }
        public int FNr { get; set; }

        public static SystemParameterInformation Read(MemoryStream memoryStream)
        {
            var root = new XmlNode(memoryStream);

            var parameterInfo = new SystemParameterInformation();

            var parsedFNr = root.ParseNodeWithoutDefault("ICNo");
            parameterInfo.FNr = TryCastToInt(parsedFNr);

            var parsedZNr = root.ParseNodeWithoutDefault("CCNo");
            parameterInfo.ZNr = TryCastToInt(parsedZNr);

            return parameterInfo;
        }

        /// <summary>
        /// "7" gives 7; null, empty or text that Convert.ChangeType rejects gives -1.
        /// </summary>
        private static int TryCastToInt(string parsedNode)
        {
            if (string.IsNullOrEmpty(parsedNode))
            {
                return -1;
            }

            try
            {
                return (int)Convert.ChangeType(parsedNode, typeof(int));
            }
            catch (Exception)
            {
                return -1;
            }
        }
    }
}
