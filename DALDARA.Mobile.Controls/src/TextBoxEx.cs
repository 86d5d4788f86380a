/*
 * A TextBox that keeps an external VerticalScrollBar in step with its own vertical scrolling.
 * While Multiline is on, a window-procedure hook updates the bar: InnerRange from the visible line
 * count on resize, and Value from the first visible line after typing or navigation keys. Text
 * changes set OuterRange to the total line count, and moving the bar sends EM_LINESCROLL so the
 * text follows. Line counts and positions come from edit-control messages sent through
 * PlatformInvoke.SendMessage.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace DALDARA.Mobile.Controls
{
    public class TextBoxEx : TextBox
    {
        /// <summary>
        /// Not owned by the text box: Dispose only unsubscribes from it.
        /// </summary>
        private VerticalScrollBar m_verticalScrollBar;
        private WinProcHook m_winProcHook;
        /// <summary>
        /// Line count at the last scroll bar update; it starts at 0, and the bar is reset only when
        /// the current count differs from it.
        /// </summary>
        private int m_lastLineCount;
        /// <summary>
        /// DPI-scaled pixels subtracted from Height before dividing by the line height in
        /// CalculateVisibleLineCount.
        /// </summary>
        private static readonly int PIXEL_WASTE = DpiHelper.ScaleY(6);

        public TextBoxEx()
            : base()
        {
        }

        /// <summary>
        /// Hides the base property so that setting it has no effect, while reading still returns
        /// the base value.
        /// </summary>
        public new ScrollBars ScrollBars
        {
            get
            {
                return base.ScrollBars;
            }
            set
            {
                // N/A for Windows Mobile
            }
        }

        public new bool Multiline
        {
            get
            {
                return base.Multiline;
            }
            set
            {
                // Switching to single-line drops the hook; switching to multiline creates one only
                // if none exists, so repeated true assignments never stack hooks.
                if (m_winProcHook != null && value == false)
                {
                    m_winProcHook.Dispose();
                    m_winProcHook = null;
                }

                base.Multiline = value;

                if (m_winProcHook == null)
                {
                    if (value == true)
                    {
                        m_winProcHook = new WinProcHook(this, WinProcHook);
                    }
                }
            }
        }

        public new bool ReadOnly
        {
            get
            {
                return base.ReadOnly;
            }
            set
            {
                base.ReadOnly = value;
                // Read-only boxes take the theme's light color; editable ones go back to the
                // system window color.
                this.BackColor = value ? Theme.LightColor : SystemColors.Window;
            }
        }

        public VerticalScrollBar VerticalScrollBar
        {
            get
            {
                return m_verticalScrollBar;
            }
            set
            {
                // Unsubscribing from the old bar first stops a replaced bar from still scrolling
                // this text box.
                if (m_verticalScrollBar != null)
                {
                    m_verticalScrollBar.ValueChanged -= ScrollBarValueChanged;
                }

                m_verticalScrollBar = value;

                if (m_verticalScrollBar != null)
                {
                    m_verticalScrollBar.ValueChanged += ScrollBarValueChanged;
                    UpdateScrollBar();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                if (m_verticalScrollBar != null)
                {
                    m_verticalScrollBar.ValueChanged -= ScrollBarValueChanged;
                    m_verticalScrollBar = null;
                }

                if (m_winProcHook != null)
                {
                    m_winProcHook.Dispose();
                    m_winProcHook = null;
                }
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            UpdateScrollBar();
        }

        /// <summary>
        /// Does nothing when the line count is unchanged, so typing within a line never resets the
        /// bar. Example: text growing from 4 to 5 lines sets OuterRange to 5 and Value to the first
        /// visible line.
        /// </summary>
        private void UpdateScrollBar()
        {
            if (m_verticalScrollBar != null)
            {
                int totalLineCount = GetTotalLineCount();

                if (totalLineCount != m_lastLineCount)
                {
                    m_verticalScrollBar.OuterRange = totalLineCount;
                    m_verticalScrollBar.Value = GetFirstVisibleLine();
                    m_lastLineCount = totalLineCount;
                }
            }
        }

        /// <summary>
        /// The line height comes from measuring "A" on a throwaway 16×16 bitmap. Example: Height
        /// 100, PIXEL_WASTE 6 and a line height of 18 give 94 / 18 = 5 visible lines by integer
        /// division.
        /// </summary>
        private int CalculateVisibleLineCount()
        {
            if (Multiline)
            {
                using (Bitmap bitmap = new Bitmap(16, 16))
                {
                    using (Graphics graphics = Graphics.FromImage(bitmap))
                    {
                        SizeF size = graphics.MeasureString("A", this.Font);
                        return (Height - PIXEL_WASTE) / (int)size.Height;
                    }
                }
            }
            else
            {
                return 1;
            }
        }

        private int GetTotalLineCount()
        {
            if (!Multiline)
            {
                return 1;
            }

            // EM_GETLINECOUNT returns the number of lines in the multiline edit control;
            // single-line boxes return 1 without sending a message.
            const int EM_GETLINECOUNT = 0xBA;

            return PlatformInvoke.SendMessage(this.Handle, EM_GETLINECOUNT, 0, 0);
        }

        private int GetFirstVisibleLine()
        {
            // For a multiline box, EM_GETFIRSTVISIBLELINE returns the zero-based index of the
            // topmost visible line.
            const int EM_GetFirstVisibleLine = 0xCE;

            return PlatformInvoke.SendMessage(this.Handle, EM_GetFirstVisibleLine, 0, 0);
        }

        private void ScrollBarValueChanged(object sender, ValueChangedEventArgs e)
        {
            if (Multiline)
            {
                const int EM_LINESCROLL = 0xB6;

                // EM_LINESCROLL scrolls by the line count in lParam, so the difference is sent:
                // moving from 3 to 7 scrolls 4 lines down, and from 7 to 3 scrolls 4 lines up.
                PlatformInvoke.SendMessage(this.Handle, EM_LINESCROLL, 0, e.NewValue - e.PreviousValue);
            }
        }

        /// <summary>
        /// Does nothing while no scroll bar is attached. WM_SIZE changes how many lines fit, so
        /// InnerRange is recomputed; typed characters and the page and arrow keys can move the
        /// first visible line, so Value is read again.
        /// </summary>
        private void WinProcHook(IntPtr hwnd, uint msg, uint wParam, int lParam)
        {
            const uint WM_SIZE = 0x0005;
            const uint WM_KEYDOWN = 0x0100;
            const uint WM_CHAR = 0x0102;

            const uint VK_PRIOR = 0x21;
            const uint VK_NEXT = 0x22;
            const uint VK_LEFT = 0x25;
            const uint VK_UP = 0x26;
            const uint VK_RIGHT = 0x27;
            const uint VK_DOWN = 0x28;

            if (m_verticalScrollBar != null)
            {
                switch (msg)
                {
                    case WM_SIZE:
                        m_verticalScrollBar.InnerRange = CalculateVisibleLineCount();
                        break;

                    case WM_CHAR:
                        m_verticalScrollBar.Value = GetFirstVisibleLine();
                        break;

                    // Keys other than page and arrow keys leave the bar alone.
                    case WM_KEYDOWN:
                        switch (wParam)
                        {
                            case VK_PRIOR:
                            case VK_NEXT:
                            case VK_LEFT:
                            case VK_UP:
                            case VK_RIGHT:
                            case VK_DOWN:
                                m_verticalScrollBar.Value = GetFirstVisibleLine();
                                break;
                        }
                        break;
                }
            }
        }
    }
}
