/*
 * Central communication options, with NoCentral as the default zero value.
 */
namespace Telririo.Shared.Files.Types.SxFiles
{
    public enum CommunicationType
    {
        NoCentral,
        Canto,
        Ocit
    }
}
