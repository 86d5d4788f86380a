/*
 * Wraps one shell notification balloon per instance, keeping its settings in a native
 * SHNOTIFICATIONDATA record that is handed to the aygshell notification calls. Each instance gets
 * a process-wide class id and a fresh numeric id, and is registered in a static dictionary that is
 * shared with the single message window acting as the sink for every balloon. Setters only change
 * the record until Activate adds the notification; after that, each setter also pushes an update
 * naming just the fields it changed. The message window reports balloon changes, responses and
 * clicks back through the internal On* methods, which raise the public events. Dispose removes the
 * native notification and unregisters the instance.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.WindowsCE.Forms;
using System.Drawing;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Controls
{
    /// <summary>
    /// Owns the native record and the managed soft key and icon objects behind one balloon, and
    /// must be disposed so its balloon is removed and the instance leaves the static registry.
    /// </summary>
    public class NotificationEx : IDisposable
    {
        /// <summary>
        /// Groups the raw P/Invoke entry points, which the class reaches only through the wrappers
        /// below that catch any exception and return 0.
        /// </summary>
        private static class NativeMethods
        {
            //
            // constants
            //

            public const uint SPI_GETPLATFORMTYPE = 0x0101;

            //
            // P/Invoke methods
            //

            [DllImport("aygshell.dll", EntryPoint = "#155", SetLastError = true)]
            public static extern int SHNotificationAdd(
                    ref SHNOTIFICATIONDATA shinfo);

            /// <summary>
            /// Removal is keyed by the class id together with the numeric id, which is why every
            /// instance shares s_clsid and gets its own dwID.
            /// </summary>
            [DllImport("aygshell.dll", EntryPoint = "#157", SetLastError = true)]
            public static extern int SHNotificationRemove(
                    ref Guid clsid,
                    int dwID);

            /// <summary>
            /// The mask tells the shell which members of the record to reread, so callers pass only
            /// the SHNUM bits for the fields they changed.
            /// </summary>
            [DllImport("aygshell.dll", EntryPoint = "#156", SetLastError = true)]
            public static extern int SHNotificationUpdate(
                    SHNUM grnumUpdateMask,
                    ref SHNOTIFICATIONDATA shinfo);

            /// <summary>
            /// Used only with SPI_GETPLATFORMTYPE, to fill the builder with the platform type name.
            /// </summary>
            [DllImport("coredll.dll", EntryPoint = "SystemParametersInfo", SetLastError = true)]
            public static extern int SystemParametersInfo(
                    uint uiAction, uint uiParam,
                    StringBuilder pvParam, uint fWinini);
        }

        //
        // SHNUM encapsulated enum definition
        //
        // identifies members of SHNOTIFICATIONDATA that are being updated
        //
    
        internal enum SHNUM
        {
            /// <summary>
            /// Bit flags that can be OR-ed together; the InitialDuration setter, for example, sends
            /// PRIORITY | DURATION, which is 0x0003.
            /// </summary>
            PRIORITY    = 0x0001,
            DURATION    = 0x0002,
            ICON	    = 0x0004,
            HTML	    = 0x0008,        
            TITLE	    = 0x0010,
            SOFTKEYS	= 0x0020,
            TODAYKEY	= 0x0040,
            TODAYEXEC	= 0x0080,
            SOFTKEYCMDS	= 0x0100,
            FLAGS		= 0x0200
        };

        #region members

        /// <summary>
        /// One class id for the whole process, so every balloon raised here is grouped under it and
        /// told apart only by dwID.
        /// </summary>
        private static Guid s_clsid = Guid.NewGuid(  );
        /// <summary>
        /// Last id handed out; the first instance gets 1, the next 2, and ids are never reused
        /// within the process.
        /// </summary>
        private static int s_nextId;

        // Dictionary with detail regarding each NotificationEx instance
        private static Dictionary<int,NotificationEx>
            s_notificationDictionary = new Dictionary<int,NotificationEx>( );

        // Message window
        private static NotificationExMessageWindow s_messageWindow
                        = new NotificationExMessageWindow( s_notificationDictionary );
        /// <summary>
        /// Native record kept for the life of the instance and passed by reference to every add and
        /// update call, so it always holds the full current state.
        /// </summary>
        private SHNOTIFICATIONDATA m_data;
        /// <summary>
        /// Kept so the Icon getter can return the object whose handle is stored in m_data.hicon.
        /// </summary>
        private Icon m_icon;
        /// <summary>
        /// Set once Activate has added the notification; it decides whether setters push updates
        /// and whether Dispose removes anything.
        /// </summary>
        private bool m_active;
        /// <summary>
        /// Mirrors the last visibility reported through OnBalloonChanged, not anything the caller
        /// sets.
        /// </summary>
        private bool m_visible;
        /// <summary>
        /// Only written through the internal Dismissed setter.
        /// </summary>
        private bool m_dismissed;
        /// <summary>
        /// Managed soft key descriptions; RebuildSoftKeys copies them into the native record.
        /// </summary>
        private NotificationExSoftKey m_leftSoftKey;
        private NotificationExSoftKey m_rightSoftKey;

        #endregion

        #region Events

        public event BalloonChangedEventHandler BalloonChanged;
        public event ResponseSubmittedEventHandler ResponseSubmitted;
        public event EventHandler LeftSoftKeyClick;
        public event EventHandler RightSoftKeyClick;
        public event EventHandler<NotificationExSpinnerClickEventArgs> SpinnerClick;

        #endregion

        #region Ctor, Dtor and Dispose()

        /// <summary>
        /// Builds the native record, assigns the next id and registers the instance, but shows
        /// nothing until Activate is called.
        /// </summary>
        public NotificationEx(  )
        {
            Debug.WriteLine( "NotificationEx.NotificationEx()" );

            m_data = new SHNOTIFICATIONDATA( );

            // gaurd against older platform builds so don't raise exception
            if (PlatformSupportsCustomSoftKeyButtons( ))
            {
                // On platforms that support custom soft keys the full structure size is reported,
                // so the shell reads the soft key fields.
                m_data.cbStruct = Marshal.SizeOf( m_data );
            }
            else
            {
                // pre PPC 2003 platform (e.g. Pocket PC 2002 (v3.0) or
                // Smartphone 2002 (v4.X)) doesn't support SHNF_SOFTKEYS. So
                // by sizng cbStruct correct this we trick the platform into
                // not support this feature.
                m_data.cbStruct = Marshal.SizeOf( m_data ) 
                    - (64 -32);
                    // 64 (sizeof new fields) - 32 (new fields not required)
            }
            // Shared class id, sink window handle and a ten-unit default duration are filled in
            // before the record is ever handed to the shell.
            m_data.clsid = s_clsid;
            // Increments the shared counter and uses the new value, so with two earlier instances
            // this one gets dwID 3.
            m_data.dwID = s_nextId = ++s_nextId;
            m_data.hwndSink = s_messageWindow.Hwnd;
            m_data.csDuration = 10;

            // Keyed by the same id the shell uses, so the message window can map a notification
            // back to its instance.
            s_notificationDictionary.Add( s_nextId, this );
        }

        /// <summary>
        /// Runs only if Dispose was never called, and falls back to the same cleanup as the
        /// explicit path.
        /// </summary>
        ~NotificationEx(  )
        {
            Debug.WriteLine( "NotificationEx.~NotificationEx()" );
            Dispose( false );
        }

        /// <summary>
        /// Dispose method required as NotificationEx is to support RAII 
        /// pattern to ensure any native notifications created as *guarenteed*
        /// to removed to prevent leakage
        /// </summary>
        public void Dispose(  )
        {
            Debug.WriteLine( "NotificationEx.Dispose()" );
            // Suppressing finalization after cleanup stops the native removal from being attempted
            // a second time.
            Dispose( true );
            GC.SuppressFinalize( this ); // don't finialize, i.e. call destructor
        }

        #endregion

        #region Private NotificationEx methods

        /// <summary>
        /// Determines whether the platform supports custom soft key buttons
        /// on notifications. PocketPC 2002 (v3.0) and Smartphone 2002
        /// (v4.0 & v4.10) do not.
        /// </summary>
        private static bool PlatformSupportsCustomSoftKeyButtons(  )
        {
            // True only when all three checks pass; because the wrapper returns 0 on any
            // exception, a failing query yields false instead of throwing.
            Debug.WriteLine( "NotificationEx.PlatformSupportsCustomSoftKeyButtons()" );
            // The buffer capacity is also passed as uiParam, so the native call knows how many
            // characters it may write.
            StringBuilder platformType = new StringBuilder( 128 );

            return ( SystemParametersInfo(
                        NativeMethods.SPI_GETPLATFORMTYPE,
                        (uint)platformType.Capacity,
                        platformType,
                        0 ) != 0
            // and assume that capacity is same between OSes and only need to compare least common denominator, e.g. PocketPC
            && platformType.ToString() == "PocketPC"
            // and FTF Soft Keys isn't supported on < WM5 that reports same "PocketPC" as PPC 2002 (v3.0)
            && Environment.OSVersion.Version.Major >= 5 );
        }

        /// <summary>
        /// Marshal Native CE .NET Framework APIs required for core library
        /// operation
        /// </summary>
        private static int SHNotificationAdd( ref SHNOTIFICATIONDATA shinfo )
        {
            // The wrappers return the native result, or 0 when the call throws, after the
            // exception has been traced; callers therefore never see an exception.
            Debug.WriteLine( "NotificationEx.SHNotificationAdd()" );

            try
            {
                return NativeMethods.SHNotificationAdd( ref shinfo );
            }
            catch (Exception e)
            {
                TraceEx.WriteException( e );
            }

            return 0;   
        }

        /// <summary>
        /// Marshal Native CE .NET Framework APIs required for core library
        /// operation
        /// </summary>
        private static int SHNotificationRemove( ref Guid clsid, int dwID )
        {
            Debug.WriteLine( "NotificationEx.SHNotificationRemove()" );

            try
            {
                return NativeMethods.SHNotificationRemove( ref clsid, dwID );
            }
            catch (Exception e)
            {
                TraceEx.WriteException( e );
            }

            return 0;
        }

        /// <summary>
        /// Marshal Native CE .NET Framework APIs required for core library
        /// operation
        /// </summary>
        private static int SHNotificationUpdate(
                            SHNUM grnumUpdateMask,
                            ref SHNOTIFICATIONDATA shinfo )
        {
            Debug.WriteLine( "NotificationEx.SHNotificationUpdate()" );

            try
            {
                return NativeMethods.SHNotificationUpdate( grnumUpdateMask, ref shinfo );
            }
            catch (Exception e)
            {
                TraceEx.WriteException( e );
            }

            return 0;
        }

        /// <summary>
        /// Marshal Native CE .NET Framework APIs required for core library
        /// operation
        /// </summary>
        private static int SystemParametersInfo(
                            uint uiAction, uint uiParam,
                            StringBuilder pvParam, uint fWinini )
        {
            Debug.WriteLine( "NotificationEx.SystemParametersInfo()" );

            try
            {
                return NativeMethods.SystemParametersInfo(
                                                        uiAction, uiParam,
                                                        pvParam, fWinini );
            }
            catch (Exception e)
            {
                TraceEx.WriteException( e );
            }

            return 0;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds the native notification, if it has not been added yet.
        /// </summary>
        public void Activate(  )
        {
            // Adds the balloon at most once; calling this again after activation does nothing, and
            // later changes go through the property setters instead.
            Debug.WriteLine( "NotificationEx.Activate()" );

            if (!m_active)
            {
                if (SHNotificationAdd( ref m_data ) == 0)
                {
                    m_active = true;
                }
            }
        }

        /// <summary>
        /// Retrieve a list of all NotificationEx instances.
        /// </summary>
        public static IList<NotificationEx> GetAllNotifications(  )
        {
            Debug.WriteLine( "NotificationEx.GetAllNotifications()" );
            // Returns a copy of the registered instances, so the caller can dispose them while
            // walking the list without changing the collection being enumerated.
            return new List<NotificationEx>( s_notificationDictionary.Values );
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Does the same work whether called from Dispose or the finalizer: it unregisters the id
        /// and removes the native balloon only if Activate had added it.
        /// </summary>
        protected virtual void Dispose( bool disposing )
        {
            Debug.WriteLine( "NotificationEx.Dispose(bool)" );

            // remove instance from instance tracking dictionary
            s_notificationDictionary.Remove( m_data.dwID );

            if ( m_active )
            {
                SHNotificationRemove( ref s_clsid, m_data.dwID );
            }
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Visible is updated before handlers run, so a handler reading Visible already sees the
        /// new state.
        /// </summary>
        internal void OnBalloonChanged( BalloonChangedEventArgs e )
        {
            m_visible = e.Visible;
            if (BalloonChanged != null)
            {
                BalloonChanged( this, e );
            }
        }

        /// <summary>
        /// This and the following raise points do nothing when no handler is attached.
        /// </summary>
        internal void OnResponseSubmitted( ResponseSubmittedEventArgs e )
        {
            if (ResponseSubmitted != null)
            {
                ResponseSubmitted( this, e );
            }
        }

        internal void OnSpinnerClick( NotificationExSpinnerClickEventArgs e )
        {
            if (SpinnerClick != null)
            {
                SpinnerClick( this, e );
            }
        }

        internal void OnLeftSoftKeyClick( EventArgs e )
        {
            if (LeftSoftKeyClick != null)
            {
                LeftSoftKeyClick( this, e );
            }
        }

        internal void OnRightSoftKeyClick( EventArgs e )
        {
            if (RightSoftKeyClick != null)
            {
                RightSoftKeyClick( this, e );
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// On platforms without custom soft key support the soft key fields are left untouched,
        /// since the reported structure size already hides them from the shell.
        /// </summary>
        private void RebuildSoftKeys(  )
        {
            if (PlatformSupportsCustomSoftKeyButtons( ))
            {
                // Index 0 marks the left key and 1 the right, and ConfigureSoftKey folds that
                // index into the command value.
                ConfigureSoftKey( ref m_data.leftSoftKey, m_leftSoftKey, 0 );
                ConfigureSoftKey( ref m_data.rightSoftKey, m_rightSoftKey, 1 );
            }
        }

        /// <summary>
        /// Fills one native soft key from its managed description, or from a blank default when
        /// none is set.
        /// </summary>
        private void ConfigureSoftKey( ref SOFTKEYNOTIFY softKey,
                                            NotificationExSoftKey data,
                                            uint index)
        {
            // if instance has a soft key set up...
            if (data != null)
            {
                // ...if soft key has no title ensure it is resized down to
                // nothing so to not look odd.
                softKey.pszTitle = string.IsNullOrEmpty( data.Title ) ? " " : data.Title;
                // Only the low byte of SoftKeyType fits in grfFlags, because the value is cast to
                // byte.
                softKey.skc.grfFlags = (byte)data.SoftKeyType;
            }
            else
            {
                // ...otherwise set up as blank
                softKey.pszTitle = " ";
                // Blank keys get a single-space title and this fixed flag value.
                softKey.skc.grfFlags = 8u;
            }

            // notification id (shifted up by a byte) | index (0 or 1)
            softKey.skc.wpCmd = (uint)(m_data.dwID << 8) + index;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Setter precondition: value must not be null, because its Handle is read at once.
        /// </summary>
        public Icon Icon
        {
            set
            {
                m_icon = value;
                m_data.hicon = m_icon.Handle;

                if (m_active)
                {
                    SHNotificationUpdate( SHNUM.ICON, ref m_data );
                }
            }
            get
            {
                return m_icon;
            }
        }

        public bool Critical
        {
            set
            {
                if (value == true)
                {
                    m_data.grfFlags |= SHNF.CRITICAL;
                }
                else
                {
                    // XOR with the bit's current value clears it: if grfFlags has CRITICAL set,
                    // XOR removes it, and if it is clear, XOR with 0 leaves the flags unchanged.
                    m_data.grfFlags ^= (m_data.grfFlags & SHNF.CRITICAL);
                }

                if (m_active)
                {
                    SHNotificationUpdate( SHNUM.FLAGS, ref m_data );
                }
            }
            get
            {
                // Returns true when the CRITICAL bit is set in grfFlags, whatever other flags are
                // set.
                return ( ( m_data.grfFlags & SHNF.CRITICAL ) == 0 ) ? false : true;
            }
        }

        public string Caption
        {
            set
            {
                // The string goes straight into the native record, and an active balloon rereads
                // only its title.
                m_data.pszTitle = value;

                if (m_active)
                {
                    SHNotificationUpdate( SHNUM.TITLE, ref m_data );
                }
            }
            get
            {
                return m_data.pszTitle;
            }
        }

        public string Text
        {
            set
            {
                // The text is stored as the record's HTML body, so an update sends only the HTML
                // mask.
                m_data.pszHTML = value;

                if (m_active)
                {
                    SHNotificationUpdate( SHNUM.HTML, ref m_data );
                }
            }
            get
            {
                return m_data.pszHTML;
            }
        }

        /// <summary>
        /// Duration also selects the priority: for example, -5 is clamped to 0, which makes the
        /// balloon ICONIC, while 10 keeps 10 and makes it INFORM.
        /// </summary>
        public int InitialDuration
        {
            set
            {
                // Sanity check. Duration can never be negative
                m_data.csDuration = Math.Max(value, 0);

                if (m_data.csDuration == 0)
                {
                    m_data.npPriority = SHNP.ICONIC;
                }
                else
                {
                    m_data.npPriority = SHNP.INFORM;
                }

                if (m_active)
                {
                    // Priority and duration are updated together, because a change in duration can
                    // change the priority.
                    SHNotificationUpdate( SHNUM.PRIORITY | SHNUM.DURATION, ref m_data );
                }
            }
            get
            {
                return m_data.csDuration;
            }
        }

        public bool TitleTime
        {
            set
            {
                if(value == true)
                {
                    m_data.grfFlags |= SHNF.TITLETIME;
                }
                else
                {
                    // Clears the TITLETIME bit with the same XOR-with-own-bit step the Critical
                    // setter uses.
                    m_data.grfFlags ^=
                                (SHNF.TITLETIME & m_data.grfFlags);
                }

                if (m_active)
                {
                    SHNotificationUpdate( SHNUM.FLAGS, ref m_data );
                }
            }
            get
            {
                return ( ( m_data.grfFlags & SHNF.TITLETIME ) == 0 ) ? false : true;
            }
        }

        public bool Spinners
        {
            set
            {
                if (value == true)
                {
                    m_data.grfFlags |= SHNF.SPINNERS;
                }
                else
                {
                    // Clears SPINNERS the same way; only the FLAGS mask is sent, because other
                    // fields are untouched.
                    m_data.grfFlags ^=
                                ( SHNF.SPINNERS & m_data.grfFlags );
                }

                if (m_active)
                {
                    SHNotificationUpdate( SHNUM.FLAGS, ref m_data );
                }
            }
            get
            {
                return ( ( m_data.grfFlags & SHNF.SPINNERS ) == 0 ) ? false : true;
            }
        }

        public NotificationExSoftKey LeftSoftKey
        {
            get
            {
                return m_leftSoftKey;
            }
            set
            {
                m_leftSoftKey = value;
                // The soft keys are rebuilt before the update, so the shell rereads the record
                // with the new titles and command values already in place.
                RebuildSoftKeys(  );

                if (m_active)
                {
                    SHNotificationUpdate( SHNUM.SOFTKEYS, ref m_data );
                }
            }
        }

        public NotificationExSoftKey RightSoftKey
        {
            get
            {
                return m_rightSoftKey;
            }
            set
            {
                m_rightSoftKey = value;
                // Both keys are rebuilt even though only the right one changed, which keeps the
                // left key's command value consistent as well.
                RebuildSoftKeys(  );

                if (m_active)
                {
                    SHNotificationUpdate( SHNUM.SOFTKEYS, ref m_data );
                }
            }
        }

        /// <summary>
        /// Read-only, because only shell callbacks reported through OnBalloonChanged change it.
        /// </summary>
        public bool Visible
        {
            get
            {
                return m_visible;
            }
        }

        public bool Dismissed
        {
            get
            {
                return this.m_dismissed;
            }
            // Only code in this assembly can mark an instance as dismissed.
            internal set
            {
                m_dismissed = value;
            }
        }

        #endregion
    }
}
