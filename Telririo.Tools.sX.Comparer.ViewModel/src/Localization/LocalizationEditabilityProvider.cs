/*
 * Holds an editability flag fixed at construction; it cannot change afterwards.
 */
using Telririo.Tools.sX.Comparer.ViewModel.Interfaces;

namespace Telririo.Tools.sX.Comparer.ViewModel.Localization
{
    public class LocalizationEditabilityProvider : ILocalizationEditabilityProvider
    {
        public bool IsEditable { get; }

        public LocalizationEditabilityProvider(bool isEditable)
        {
            IsEditable = isEditable;
        }
    }
}
