/*
 * Returns release notes text for the given language code.
 */
using System.Collections.Generic;

namespace Telririo.Tools.sX.Comparer.ViewModel.Interfaces
{
    public interface IReleaseNotesProvider
    {
        string GetReleaseNotes(string languageCode);
    }
}
