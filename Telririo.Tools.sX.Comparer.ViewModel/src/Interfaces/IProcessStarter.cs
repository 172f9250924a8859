using System.Collections.Generic;
using System.Diagnostics;
using Telririo.Tools.sX.Comparer.ViewModel.Exceptions;

namespace Telririo.Tools.sX.Comparer.ViewModel.Interfaces
{
    /// <summary>
    /// Opens files or URLs in external processes.
    /// </summary>
    public interface IProcessStarter
    {
        /// <summary>
        /// <see cref="ProcessStartInfo"/> is used internally, and as such the following error
        /// may occur: <see cref="ProcessStartFailedException"/>
        /// </summary>
        /// <param name="filePath">path to the file to be open</param>
        void Start(string filePath);

        /// <summary>
        /// Just as the <seealso cref="Start(string)"/> it is using ProcessStartInfo, but this time
        /// it is using the Windows ShellExecute API by setting UserShellExecute to true.
        /// This might be needed in some cases but can throw some new exceptions in addition to the already mentioned one.
        /// </summary>
        /// <param name="filePath">path to the file to be open</param>
        void StartUsingShellExecute(string filePath);
    }
}
