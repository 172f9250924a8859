using System.IO;
using Telririo.Shared.Xml;

namespace Telririo.Shared.Files.Types.SxFiles
{
    /// <summary>
    /// The model version and the advanced flag read from hlc_base.xml; a missing model version
    /// gives -1.
    /// </summary>
    public class HlcInformation
    {
        public int ModelVersion { get; private set; }
        public bool IsAdvanced { get; private set; }

        public static HlcInformation Read(MemoryStream memoryStream)
        {
            var root = new XmlNode(memoryStream);
            var modelVersion = root.ParseNodeWithoutDefault("ModelVersion");

            return new HlcInformation
            {
                ModelVersion = int.TryParse(modelVersion, out var version) ? version : -1,
                IsAdvanced = root.ParseNode<bool>("IsAdvanced")
            };
        }
    }
}
