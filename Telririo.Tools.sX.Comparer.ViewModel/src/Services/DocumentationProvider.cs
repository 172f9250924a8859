using System.IO;
using Telririo.Tools.sX.Comparer.Localization.Api.Application;
using Telririo.Tools.sX.Comparer.ViewModel.Interfaces;

namespace Telririo.Tools.sX.Comparer.ViewModel.Services
{
    /// <summary>
    /// The user manual and release notes per language and the licence information, all in the
    /// Documentation folder beside the program.
    /// </summary>
    public class DocumentationProvider : IUserManualProvider, IReleaseNotesProvider, ILicenseInfoFilePathProvider
    {
        private readonly IApplicationFolderProvider _applicationFolderProvider;

        public DocumentationProvider(IApplicationFolderProvider applicationFolderProvider)
        {
            _applicationFolderProvider = applicationFolderProvider;
        }

        private string GetPath(string fileName) => Path.Combine(_applicationFolderProvider.Get(), "Documentation", fileName);

        public bool GetManualPath(string languageCode, out string manualPath)
        {
            manualPath = GetPath($"UserManual_{languageCode}.html");
            return File.Exists(manualPath);
        }

        /// <summary>
        /// Empty when there are no release notes in that language.
        /// </summary>
        public string GetReleaseNotes(string languageCode)
        {
            var path = GetPath($"ReleaseNotes_{languageCode}.txt");
            return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
        }

        public bool TryGetLicenseInfoFilePath(out string filePath)
        {
            filePath = GetPath("LicenseInformation.txt");
            return File.Exists(filePath);
        }
    }
}
