using System.ComponentModel;

namespace Telririo.Tools.sX.Comparer.ViewModel.Interfaces
{
    /// <summary>
    /// The target of the comparison: a second SXA file or a controller.
    /// </summary>
    public interface ITargetViewModel : INotifyPropertyChanged, ICanCompare, ISxaSourceProvider
    {
    }

    /// <summary>
    /// A controller as the target of the comparison.
    /// </summary>
    public interface IControllerTargetViewModel : ITargetViewModel
    {
    }
}
