using System.Collections.Generic;
using Telririo.Framework.Files;

namespace Telririo.Tools.sX.Comparer.CompareModel.Converter.ParFiles.Parsable
{
    public interface IParDataParser
    {
        /// <summary>
        /// Parses a file and converts it to par-data-objects.
        /// </summary>
        /// <param name="parFile">The file to parse. Will only be converted if the it represents a parsable type.
        /// Par-data-files are parsable in the HlcBase.</param>
        /// <returns>The par-data objects if the file is parsable, and the result of the converted objects from the parser. Otherwise an empty enumerable.</returns>
        IReadOnlyCollection<IParObjectInstance> Parse(InMemoryFile parFile);
    }
}
