using Telririo.Tools.sX.Comparer.CompareModel.Converter.Providers;

namespace Telririo.Tools.sX.Comparer.CompareModel.Converter.Model.SxaSource
{
    /// <summary>
    /// In memory sxa
    /// </summary>
    public interface ISxaSource
    {
        /// <summary>
        /// Gets a file provider that provides access to in memory sxa.
        /// </summary>
        /// <returns>An instance of <see cref="ISxaInMemoryFileProvider"/>.</returns>
        public ISxaInMemoryFileProvider GetSxaInMemoryProvider();
    }
}
