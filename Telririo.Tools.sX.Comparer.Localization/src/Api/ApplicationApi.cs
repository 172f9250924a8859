namespace Telririo.Tools.sX.Comparer.Localization.Api.Application
{
    public interface ILocalizationAssemblyNameProvider
    {
        string GetLocalizationAssemblyName();
    }

    /// <summary>
    /// The folder the program runs from.
    /// </summary>
    public interface IApplicationFolderProvider
    {
        string Get();
    }
}
