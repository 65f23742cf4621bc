/*
 * Presents the calling thread's active window, from user32 GetActiveWindow, as an IWin32Window
 * handle.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Fennedor.Windows {
    public class ActiveWin32Window : IWin32Window {
        [DllImport ("user32.dll")]
        private static extern int GetActiveWindow ();

        public System.IntPtr Handle {
            get { return (System.IntPtr)GetActiveWindow (); }
        }
    }
}
