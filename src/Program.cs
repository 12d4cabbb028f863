/*
 * Enforces a single running instance through a named mutex, bringing the existing instance's
 * window forward when another copy is already running. When config.xml exists in the current
 * directory, the settings are applied from it without showing a window. Otherwise the
 * configuration form is shown, or a message appears when no installation is detected.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using allatro;

namespace vconf
{
    static class Program
    {
        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr FindWindow(String lpClassName, String lpWindowName);
        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
        [DllImport("user32.dll")]
        private static extern bool FlashWindow(IntPtr hwnd, bool bInvert);

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            bool bOnlyInstance;
            // Passing true asks for this process to own the mutex at once; bOnlyInstance comes
            // back false when another process already created it.
            Mutex mutex = new Mutex(true, "allatro54E61B3E6DD545049C8335DF1403C9EC", out bOnlyInstance);

            if (!bOnlyInstance)
            {
                IntPtr iwindowHandle = FindWindow(null, "Sage 50 Accounts Virtualisation Configuration Tool");
                // A zero handle means no window with that title exists, so the second instance
                // simply exits.
                if (iwindowHandle.ToInt32() != 0)
                {
                    SetForegroundWindow(iwindowHandle);
                }
                return;
            }

            ConfigXMLDocument XMLDoc = new ConfigXMLDocument();
            if (XMLDoc.XMLFileExists())
            {
                XMLDoc.ProcessXMLFile();
            }
            else
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                MainGUI GUI = new MainGUI();
                if (GUI.IsAccountsInstalled)
                {
                    Application.Run(GUI);
                }
                else
                {
                    GUI.ShowNoInstallationsMessage();
                }
            }

            // Keeps the mutex reachable until Main ends, so it is not collected and released while
            // the application is still running.
            GC.KeepAlive(mutex);
        }
    }
}
