using System.Collections.Generic;

namespace Telririo.Tools.sX.Comparer.ViewModel.Interfaces
{
    /// <summary>
    /// Provides the path to the user manual.
    /// </summary>
    public interface IUserManualProvider
    {
        /// <summary>
        /// Returns false when no manual exists for the given language code.
        /// </summary>
        bool GetManualPath(string languageCode, out string manualPath);
    }
}
