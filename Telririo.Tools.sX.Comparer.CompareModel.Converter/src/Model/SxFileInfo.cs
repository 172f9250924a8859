/*
 * Record describing one file by its name and hash, with optional metadata.
 */
namespace Telririo.Tools.sX.Comparer.CompareModel.Converter.Model
{
    internal record SxFileInfo(string FileName, string FileHash, FileMetadata? Metadata = null) : IFileInfo;
}
