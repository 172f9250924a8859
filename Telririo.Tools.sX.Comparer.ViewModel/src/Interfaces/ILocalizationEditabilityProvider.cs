/*
 * Supplies whether the application language may be changed.
 */
namespace Telririo.Tools.sX.Comparer.ViewModel.Interfaces
{
    public interface ILocalizationEditabilityProvider
    {
        bool IsEditable { get; }
    }
}
