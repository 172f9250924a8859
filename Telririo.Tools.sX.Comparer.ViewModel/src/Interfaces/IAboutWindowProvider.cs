/*
 * Exposes a command for opening the About window.
 */
using System.Windows.Input;

namespace Telririo.Tools.sX.Comparer.ViewModel.Interfaces;

public interface IAboutWindowProvider
{
    ICommand OpenAboutWindowCommand { get; }
}
