/*
 * Subclasses a control's native window by swapping its window procedure for a managed one, letting
 * a callback either intercept messages before the original procedure runs or observe them
 * afterwards. The previous procedure is saved at construction and is always chained to unless a
 * pre-callback marks the message handled. Disposing puts the saved procedure back if the control
 * is still alive.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace DALDARA.Mobile.Controls
{
    /// <summary>
    /// Each instance carries either a pre-callback or a post-callback, never both, depending on
    /// which constructor was used.
    /// </summary>
    internal class WinProcHook : IDisposable
    {
        private Control m_control;

        private WndProcPreCallback m_preCallback;
        private WndProcPostCallback m_postCallback;

        /// <summary>
        /// This field keeps the delegate alive for the life of the hook, because native code holds
        /// only a function pointer to it, and a collected delegate would leave that pointer
        /// dangling.
        /// </summary>
        private WndProc m_wndProc;
        /// <summary>
        /// The procedure that was in place before hooking; every message not handled by a
        /// pre-callback is forwarded to it.
        /// </summary>
        private IntPtr m_defaultWndProc;

        public WinProcHook( Control control, WndProcPreCallback preCallback )
        {
            m_control = control;
            m_preCallback = preCallback;

            m_wndProc = new WndProc( WindowProc );

            IntPtr hwnd = m_control.Handle;
                
            if (hwnd != IntPtr.Zero)
            {
                // SetWindowLong returns the old procedure while installing the new one, so saving
                // the original and installing the hook happen in a single call.
                m_defaultWndProc = PlatformInvoke.SetWindowLong( hwnd, (int)GWL.GWL_WNDPROC,
                            Marshal.GetFunctionPointerForDelegate( m_wndProc ) );
            }
        }

        public WinProcHook( Control control, WndProcPostCallback postCallback )
        {
            m_control = control;
            m_postCallback = postCallback;

            m_wndProc = new WndProc( WindowProc );

            IntPtr hwnd = m_control.Handle;

            if (hwnd != IntPtr.Zero)
            {
                m_defaultWndProc = PlatformInvoke.SetWindowLong( hwnd, (int)GWL.GWL_WNDPROC,
                            Marshal.GetFunctionPointerForDelegate( m_wndProc ) );
            }
        }

        ~WinProcHook(  )
        {
            Dispose( false );
        }


        #region IDisposable Members

        public void Dispose(  )
        {
            Dispose( true );
            GC.SuppressFinalize( this ); // don't finialize, i.e. call destructor
        }

        #endregion

        #region Protected methods

        protected virtual void Dispose( bool disposing )
        {
            if (m_control != null && !(m_control.IsDisposed))
            {
                // reset Windows Proc to default once hook is released
                IntPtr hwnd = m_control.Handle;

                if (hwnd != IntPtr.Zero)
                {
                    // Restores the saved procedure, so messages go straight to the original again
                    // and no longer pass through this hook.
                    PlatformInvoke.SetWindowLong( hwnd, (int)GWL.GWL_WNDPROC, m_defaultWndProc );
                }
            }

            // Managed references are dropped only on the explicit Dispose path; the finalizer path
            // limits itself to restoring the window procedure.
            if (disposing)
            {
                m_control = null;
                m_preCallback = null;
                m_postCallback = null;

                m_wndProc = null;

                m_defaultWndProc = IntPtr.Zero;
            }
        }

        private delegate int WndProc(
                        IntPtr hwnd, uint msg, uint wParam, int lParam );

        private int WindowProc(
                        IntPtr hwnd, uint msg, uint wParam, int lParam )
        {
            if (m_preCallback != null)
            {
                bool handled = false;

                // pre-WndProc callbacks need to be able to intercept call to wndProc
                int result = m_preCallback( hwnd, msg, wParam, lParam, ref handled );

                if (handled)
                {
                    // A handled message returns the pre-callback's result and never reaches the
                    // default procedure or a post-callback.
                    return result;
                }
            }

            int returnValue = PlatformInvoke.CallWindowProc( m_defaultWndProc,
                hwnd, msg, wParam, lParam );

            if (m_postCallback != null)
            {
                // The post-callback sees the message only after the default procedure has run, and
                // it cannot change the returned value.
                m_postCallback( hwnd, msg, wParam, lParam );
            }

            return returnValue;
        }

        #endregion
    }
}
