// Stand-in for the maker's controller client library (Telririo.Shared.Sx.Connection): the user's certificates.
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace Telririo.Shared.Sx.Connection.Certificates
{
    public interface ICertificatePasswordDialogueFocuser
    {
        void FireAndForgetCertificatePasswordDialogueFocus(int retryCount = 5, int retryIntervalInMiliseconds = 1000);
    }

    public interface ICertificatesProvider
    {
        IOrderedEnumerable<X509Certificate2> GetAllCertificates();
    }

    /// <summary>
    /// The certificates with a private key in the current user's personal store, by subject.
    /// </summary>
    public class CertificatesProvider : ICertificatesProvider
    {
        public IOrderedEnumerable<X509Certificate2> GetAllCertificates()
        {
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            try
            {
                return store.Certificates.Cast<X509Certificate2>().Where(c => c.HasPrivateKey).ToList().OrderBy(c => c.Subject);
            }
            finally
            {
                store.Close();
            }
        }
    }
}
