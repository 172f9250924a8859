namespace Telririo.Tools.sX.Comparer.ViewModel.Interfaces
{
    /// <summary>
    /// Credentials of user and password for a controller.
    /// </summary>
    public interface ISimpleCredentialsViewModel : ICredentialsViewModel
    {
    }
}
