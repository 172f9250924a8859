/*
 * Brings the Windows credential dialog to the front by polling for a top-level window of a given
 * class on a background task. Each attempt waits first and then looks the window up by class name
 * alone. Once the window is found, it is made the foreground window and shown, and polling stops.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Telririo.Shared.Sx.Connection.Certificates;

namespace Telririo.Tools.sX.Comparer.CompareModel.Converter.Tools
{
    public class CertificatePasswordDialogueFocuser : ICertificatePasswordDialogueFocuser
    {
        private const string WINDOW_CLASS_NAME = "Credential Dialog Xaml Host";

        public void FireAndForgetCertificatePasswordDialogueFocus(int retryCount = 5, int retryIntervalInMiliseconds = 1000)
        {
            // Returns at once: the search runs on a thread-pool task using a fresh instance, and
            // nothing awaits it or observes its errors.
            Task.Run(() => new CertificatePasswordDialogueFocuser().Focus(retryCount, retryIntervalInMiliseconds));
        }

        private void Focus(int retryCount, int retryIntervalInMiliseconds = 1000)
        {
            // With the defaults there are up to 5 attempts 1000 ms apart, so the search gives up
            // after about 5 seconds; a retry count of zero or less makes no attempt at all.
            for (var i = 0; i < retryCount; i++)
            {
                // The wait comes before each check, so even the first lookup happens one interval
                // after the call.
                Thread.Sleep(retryIntervalInMiliseconds);
                if (TryFocus())
                {
                    return;
                }
            }
        }

        private static bool TryFocus()
        {
            var windowHandle = DesktopWindowObtainer.ObtainWindow(WINDOW_CLASS_NAME);
            // A zero handle means no window of that class exists yet.
            if (windowHandle != IntPtr.Zero)
            {
                new ProcessFocuser().Focus(windowHandle);
                return true;
            }

            return false;
        }

        private class DesktopWindowObtainer
        {
            [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
            public static extern int GetWindowText(IntPtr hWnd, StringBuilder lpWindowText, int nMaxCount);

            [DllImport("user32.dll")]
            public static extern int FindWindow(string sClass, string sWindow);

            internal static IntPtr ObtainWindow(string className)
            {
                // The window name is null, so the match is made on class only.
                var handle = FindWindow(className, null);
                return new IntPtr(handle);
            }
        }

        private class ProcessFocuser
        {
            private const int SW_SHOW = 5;

            [DllImport("user32.dll")]
            public static extern IntPtr SetForegroundWindow(IntPtr windowHandle);

            [DllImport("user32.dll")]
            public static extern bool ShowWindow(IntPtr windowHandle, int showWindowType);

            public void Focus(IntPtr mainWindowHandle)
            {
                // Foreground is requested before showing; SW_SHOW, which is 5, displays the window
                // at its current size and position.
                SetForegroundWindow(mainWindowHandle);
                ShowWindow(mainWindowHandle, SW_SHOW);
            }
        }
    }
}
