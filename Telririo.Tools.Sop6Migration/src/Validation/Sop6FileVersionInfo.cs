/*
 * Opens the given path as a Sop6File, returns its ModelVersion, and disposes the file through
 * using before the value is returned.
 */
using System.IO;

using Telririo.Office.Logic.Converter.Sop6;

namespace Telririo.Tools.Sop6Migration.Validation
{
    public class Sop6FileVersionInfo : IVersionInfo
    {
        public int GetModelVersion(string sourceFile)
        {
            using (Sop6File sourceSop6 = Sop6File.Read(new FileInfo(sourceFile)))
            {
                return sourceSop6.ModelVersion;
            }
        }
    }
}
