/*
 * Groups the main menu's parts for binding. The localization and user manual view models are
 * passed through, and the About command is read once from the window provider at construction and
 * kept.
 */
using Telririo.Tools.sX.Comparer.ViewModel.Base;
using Telririo.Tools.sX.Comparer.ViewModel.Interfaces;
using System.Windows.Input;

namespace Telririo.Tools.sX.Comparer.ViewModel
{
    public class MainMenuViewModel : ViewModelBase, IMainMenuViewModel
    {
        public IUserManualViewModel UserManualViewModel { get; }
        public ICommand OpenAboutViewCommand { get; }
        public ILocalizationViewModel LocalizationViewModel { get; }

        public MainMenuViewModel(ILocalizationViewModel localizationViewModel, IUserManualViewModel userManualViewModel, IAboutWindowProvider aboutWindowProvider)
        {
            LocalizationViewModel = localizationViewModel;
            UserManualViewModel = userManualViewModel;
            OpenAboutViewCommand = aboutWindowProvider.OpenAboutWindowCommand;
        }
    }
}
