/*
 * Returns the simple name, without version or extension, of the assembly that contains
 * Resources.Resources.
 */
using Telririo.Tools.sX.Comparer.Localization.Api.Application;
using Telririo.Tools.sX.Comparer.Localization.Resources;

namespace Telririo.Tools.sX.Comparer.Localization.Application
{
    public class LocalizationAssemblyNameProvider : ILocalizationAssemblyNameProvider
    {
        public string GetLocalizationAssemblyName()
        {
            return typeof(Resources.Resources).Assembly.GetName().Name;
        }
    }
}
