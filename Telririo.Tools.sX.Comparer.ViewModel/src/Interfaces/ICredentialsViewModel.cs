using System.ComponentModel;
using Telririo.Tools.sX.Comparer.CompareModel.Converter.Model.SxaSource;

namespace Telririo.Tools.sX.Comparer.ViewModel.Interfaces
{
    /// <summary>
    /// If a viewmodel needs a connection to the Soft sX it must implement this interface.
    /// </summary>
    public interface ICredentialsViewModel : INotifyPropertyChanged, ICanCompare
    {
        /// <summary>
        /// Returns a source built from the entered credentials for the given host.
        /// </summary>
        ISxaSource GetSxaSourceAccordingToCredentials(string hostIdentifier);
    }
}
