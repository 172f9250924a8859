using System;
using System.Diagnostics;
using System.Windows.Input;
using Microsoft.Toolkit.Mvvm.Input;
using Telririo.Tools.sX.Comparer.Localization.Resources;
using Telririo.Tools.sX.Comparer.ViewModel.Interfaces;

namespace Telririo.Tools.sX.Comparer.ViewModel.Dialogs;

public class AboutViewModel : IDialogContentViewModel
{
    private readonly IReleaseNotesProvider _releaseNotesProvider;
    private readonly ILocalizationViewModel _localizationViewModel;
    private readonly ILicenseInfoFilePathProvider _licenseInfoFilePathProvider;
    private readonly FileVersionInfo _versionInfo;

    private const string MailToUrlPrefix = "mailto:";

    public string Copyright => _versionInfo.LegalCopyright;

    public string Version => _versionInfo.ProductVersion;

    /// <summary>
    /// Each read builds a new Uri from the resource string; an invalid or relative string makes the
    /// Uri constructor throw, and the constructor reads these properties, so creating the view
    /// model would fail.
    /// </summary>
    public static Uri ToolsUrl => new (Resources.AboutView_ToolsUrl);

    public static Uri IntranetUrl => new (Resources.AboutView_IntranetAddress);

    /// <summary>
    /// The resource holds a bare address, so the scheme prefix is prepended to form a mailto URI.
    /// </summary>
    public static Uri EmailAddress => new (MailToUrlPrefix + Resources.AboutView_EmailContact);

    /// <summary>
    /// The URL is converted to a string only when the command runs; forceShellExecute picks
    /// StartUsingShellExecute instead of Start.
    /// </summary>
    private static RelayCommand CreateOpenUrlCommand(IProcessStarter processStarter, Uri url, bool forceShellExecute = false)
    {
        return forceShellExecute
            // Useful in mailto links.
            ? new RelayCommand(() => processStarter.StartUsingShellExecute(url.ToString()))
            : new RelayCommand(() => processStarter.Start(url.ToString()));
    }

    public ICommand OpenToolsUrlCommand { get; }

    public ICommand OpenIntranetUrlCommand { get; }

    public ICommand MailToCommand { get; }

    public ICommand OpenLicenseInfoCommand { get; }

    /// <summary>
    /// Recomputed on every read, so it reflects whichever language is selected at that moment.
    /// </summary>
    public string ReleaseNotes => _releaseNotesProvider.GetReleaseNotes(_localizationViewModel.SelectedLanguage.LanguageIdentifier);
    
    public AboutViewModel(IReleaseNotesProvider releaseNotesProvider, ILocalizationViewModel localizationViewModel,
        ILicenseInfoFilePathProvider licenseInfoFilePathProvider,
        IProcessStarter processStarter, FileVersionInfo versionInfo)
    {
        _releaseNotesProvider = releaseNotesProvider;
        _localizationViewModel = localizationViewModel;
        _licenseInfoFilePathProvider = licenseInfoFilePathProvider;
        OpenToolsUrlCommand = CreateOpenUrlCommand(processStarter, ToolsUrl);
        OpenIntranetUrlCommand = CreateOpenUrlCommand(processStarter, IntranetUrl);
        // Only the mail link forces shell execute.
        MailToCommand = CreateOpenUrlCommand(processStarter, EmailAddress, true);
        OpenLicenseInfoCommand = new RelayCommand(() => OpenLicenseInformation(processStarter));
        _versionInfo = versionInfo;
    }

    /// <summary>
    /// Resolves the license path each time the command runs and silently does nothing if the
    /// provider reports failure or returns a null or empty path; otherwise it opens the file with
    /// the plain Start call.
    /// </summary>
    private void OpenLicenseInformation(IProcessStarter processStarter)
    {
        if (!_licenseInfoFilePathProvider.TryGetLicenseInfoFilePath(out var licenseOssFile))
        {
            return;
        }

        if (string.IsNullOrEmpty(licenseOssFile))
        {
            return;
        }

        processStarter.Start(licenseOssFile);
    }
}
