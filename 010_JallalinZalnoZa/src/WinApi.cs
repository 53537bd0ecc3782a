using System;
using System.Runtime.InteropServices;

namespace Jallalin.ZalnoZa
{
    /// <summary>
    /// The window messages used to hand a file over to an instance that is already running:
    /// a second start posts WM_SHOWME to every top-level window (HWND_BROADCAST) and the
    /// ClientForm of that cube answers it.
    /// </summary>
    internal static class WinApi
    {
        internal const int HWND_BROADCAST = 0xffff;

        /// <summary>
        /// Registered once per session, so every instance gets the same number. Where user32 is
        /// not there (Mono on Linux) a fixed number in the application range is used instead.
        /// </summary>
        internal static readonly int WM_SHOWME = registerShowMe();

        [DllImport("user32")]
        internal static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);

        [DllImport("user32")]
        private static extern int RegisterWindowMessage(string message);

        private static int registerShowMe()
        {
            try
            {
                return RegisterWindowMessage("WM_SHOWME");
            }
            catch (Exception)
            {
                return 0x8000 + 0x5348;
            }
        }
    }
}
