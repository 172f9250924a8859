// Stand-in for the traffic controller (a device): serves the SXA file named at its start as the controller's current
// configuration, over HTTP on this machine, and refuses a wrong user or password when it was given one.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace ControllerStandIn
{
    public class ControllerServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _sxaPath;
        private readonly string _expectedAuthorization;

        public ControllerServer(string sxaPath, int port, string userName = null, string password = null)
        {
            _sxaPath = sxaPath;
            if (userName != null)
            {
                _expectedAuthorization = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(userName + ":" + password));
            }

            Address = "127.0.0.1:" + port;
            _listener.Prefixes.Add("http://" + Address + "/");
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>
        /// What the user types as the controller's address.
        /// </summary>
        public string Address { get; }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                using (var response = context.Response)
                {
                    if (_expectedAuthorization != null && context.Request.Headers["Authorization"] != _expectedAuthorization)
                    {
                        response.StatusCode = 401;
                        continue;
                    }

                    var data = File.ReadAllBytes(_sxaPath);
                    response.AddHeader("Content-Disposition", "attachment; filename=\"" + Path.GetFileName(_sxaPath) + "\"");
                    response.ContentLength64 = data.Length;
                    response.OutputStream.Write(data, 0, data.Length);
                }
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }

        /// <summary>
        /// ControllerStandIn.exe SXA-FILE [PORT [USER PASSWORD]]
        /// </summary>
        public static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("usage: ControllerStandIn.exe SXA-FILE [PORT [USER PASSWORD]]");
                return;
            }

            var port = args.Length > 1 ? int.Parse(args[1]) : 8080;
            using (var server = new ControllerServer(args[0], port, args.Length > 2 ? args[2] : null, args.Length > 3 ? args[3] : null))
            {
                Console.WriteLine("Controller stand-in serves " + args[0] + " at " + server.Address + "; press Enter to stop.");
                Console.ReadLine();
            }
        }
    }
}
