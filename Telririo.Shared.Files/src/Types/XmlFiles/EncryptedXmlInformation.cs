namespace Telririo.Shared.Files.Types.XmlFiles
{
    /// <summary>
    /// The root and first child names of an XML file as SIP files deliver it.
    /// </summary>
    public class EncryptedXmlInformation : XmlInformation
    {
    }
}
