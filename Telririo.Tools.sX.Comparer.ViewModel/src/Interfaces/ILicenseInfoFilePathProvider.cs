/*
 * Try-pattern lookup of the license information file path.
 */
using System.Collections.Generic;

namespace Telririo.Tools.sX.Comparer.ViewModel.Interfaces
{
    public interface ILicenseInfoFilePathProvider
    {
        bool TryGetLicenseInfoFilePath(out string filePath);
    }
}
