/*
 * Contract for loading the sxa asynchronously as an in-memory file; the result may be null.
 */
using System.Threading;
using System.Threading.Tasks;
using Telririo.Framework.Files;

namespace Telririo.Tools.sX.Comparer.CompareModel.Converter.Providers
{
    public interface ISxaInMemoryFileProvider
    {
        Task<InMemoryFile?> GetInMemorySxaFileAsync(CancellationToken cancellationToken);
    }
}
