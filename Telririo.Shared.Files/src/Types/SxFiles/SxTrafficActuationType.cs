/*
 * Traffic actuation kinds; Unknown comes last, so Pdmx is the zero default.
 */
namespace Telririo.Shared.Files.Types.SxFiles
{
    public enum SxTrafficActuationType
    {
        Pdmx,
        Slx,
        Vspx,
        Stride,
        Norra,
        Fesa,
        Unknown
    }
}
