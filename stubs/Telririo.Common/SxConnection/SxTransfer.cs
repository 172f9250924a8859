// Stand-in for the maker's controller client library (Telririo.Shared.Sx.Connection): the transfer's address prefix
// and HTTP handler.
using System.Net.Http;
using Telririo.Shared.Sx.Connection.Entities;

namespace Telririo.Shared.Sx.Connection.Networking
{
    public class SxTransferUriPrefixProvider
    {
        /// <summary>
        /// Nothing when the host is typed as a whole URL; https with a client certificate, else http.
        /// </summary>
        public string GetPrefix(SxController controller)
        {
            if (controller.HostIdentifier.Contains("://"))
            {
                return string.Empty;
            }

            return controller.Certificate != null ? "https://" : "http://";
        }
    }
}

namespace Telririo.Shared.Sx.Connection.Factories
{
    public class SxTransferHttpMessageHandlerFactory
    {
        public HttpMessageHandler Create(SxController controller)
        {
            var handler = new HttpClientHandler();
            if (controller.Certificate != null)
            {
                handler.ClientCertificateOptions = ClientCertificateOption.Manual;
                handler.ClientCertificates.Add(controller.Certificate);
            }

            return handler;
        }
    }
}
