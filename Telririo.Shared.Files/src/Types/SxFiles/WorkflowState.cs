/*
 * Four workflow states, with Inventory as the zero default and Unkown last.
 */
namespace Telririo.Shared.Files.Types.SxFiles
{
    public enum WorkflowState
    {
        Inventory,
        Archive,
        Initial,
        Unkown
    }
}
