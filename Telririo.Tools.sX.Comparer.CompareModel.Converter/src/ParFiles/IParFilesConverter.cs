using System.Collections.Generic;
using Telririo.Tools.sX.Comparer.CompareModel.Converter.Model;

namespace Telririo.Tools.sX.Comparer.CompareModel.Converter.ParFiles
{
    public interface IParFilesConverter
    {
        /// <summary>
        /// Converts the input par-files, and it's simplified code and includes the result in the output par files.
        /// It also converts HlcBase to par-file data, and sets it to @Any lamp-group.
        /// </summary>
        IEnumerable<IFileInfo> Convert(IEnumerable<InMemoryFileWithMetadata> files);
    }
}
