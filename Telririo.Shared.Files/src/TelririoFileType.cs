/*
 * Enumerates the known file kinds, with Unknown as the default zero value.
 */
namespace Telririo.Shared.Files
{
    public enum TelririoFileType
    {
        Unknown,
        Sxs,
        SxA,
        Sop,
        XmlOcit,
        XmlSupply,
        XmlKnoten,
        Sip,
        Scx,
        Soa
    }
}
