/*
 * Two values, System and IsolatedIntersection; System is the zero default.
 */
namespace Telririo.Shared.Files.Types.SxFiles
{
    public enum ControlType
    {
        System,
        IsolatedIntersection,
    }
}
