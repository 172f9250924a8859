using System;
using System.Diagnostics;
using Telririo.Tools.sX.Comparer.ViewModel.Interfaces;

namespace Telririo.Tools.sX.Comparer.ViewModel.Services
{
    /// <summary>
    /// Opens files and addresses with the programs the system has for them: through the shell on
    /// Windows, through xdg-open elsewhere.
    /// </summary>
    public class ProcessStarter : IProcessStarter
    {
        public void Start(string filePath)
        {
            Process.Start(CreateStartInfo(filePath));
        }

        public void StartUsingShellExecute(string filePath)
        {
            Process.Start(CreateStartInfo(filePath));
        }

        private static ProcessStartInfo CreateStartInfo(string filePath)
        {
            return Environment.OSVersion.Platform == PlatformID.Unix
                ? new ProcessStartInfo("xdg-open", "\"" + filePath + "\"") { UseShellExecute = false }
                : new ProcessStartInfo(filePath) { UseShellExecute = true };
        }
    }
}
