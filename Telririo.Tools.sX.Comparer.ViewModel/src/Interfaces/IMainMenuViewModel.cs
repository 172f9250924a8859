/*
 * Groups what the main menu binds to: the user manual and localization view models, plus a command
 * to open the About view.
 */
using System.Windows.Input;

namespace Telririo.Tools.sX.Comparer.ViewModel.Interfaces
{
    public interface IMainMenuViewModel
    {
        IUserManualViewModel UserManualViewModel { get; }

        ILocalizationViewModel LocalizationViewModel { get; }

        ICommand OpenAboutViewCommand { get; }
    }
}
