using System.ComponentModel;

namespace Telririo.Tools.sX.Comparer.ViewModel.Interfaces
{
    /// <summary>
    /// The source of the comparison: the SXA file selected for opening.
    /// </summary>
    public interface ISourceViewModel : INotifyPropertyChanged, ICanCompare, ISxaSourceProvider
    {
    }
}
