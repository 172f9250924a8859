/*
 * Gives the application domain's base directory as the application folder, the folder from which
 * the program's assemblies are loaded.
 */
using System;
using Telririo.Tools.sX.Comparer.Localization.Api.Application;

namespace Telririo.Tools.sX.Comparer.Localization.Application
{
    /// <summary>
    /// The program's own folder.
    /// </summary>
    public class ApplicationFolderProvider : IApplicationFolderProvider
    {
        public string Get()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }
    }
}
