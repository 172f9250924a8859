/*
 * Contract for turning a file's raw bytes into a hash string.
 */
namespace Telririo.Shared.Files.Types.SxFiles.MetaFiles
{
    public interface IMetaFileHashCalculator
    {
        string ComputeFileHash(byte[] data);
    }
}
