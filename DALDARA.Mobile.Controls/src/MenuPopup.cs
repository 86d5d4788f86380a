/*
 * Builds a pop-up menu and shows it as a child control of a form. BuildMenu fills a MenuList with
 * the given items and sizes the popup to fit inside the form, adding a right-docked scroll bar
 * when the list is taller than the form. ShowMenu places the popup, then hooks the window
 * procedure of the form and of every descendant other than the popup, so a tap or command anywhere
 * else closes it. On closing, the popup raises MenuPopupClosing with the chosen item, or with null
 * when an outside tap or command closed it. It then removes itself from its parent and disposes
 * itself and its hooks.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace DALDARA.Mobile.Controls
{
    internal class MenuPopup : ContainerControl
    {
        private const string SEPERATOR_STRING = "-";
        private const int SCROLLBAR_WIDTH = 24;
        private const int SIDE_SPACE = 20;

        private MenuList m_menuList;
        /// <summary>
        /// Holds one hook for each control hooked in AttachWinProcHooks; all of them are disposed
        /// with the popup.
        /// </summary>
        private Collection<WinProcHook> m_winProcHooks;

        public event EventHandler<MenuCloseEventArgs> MenuPopupClosing;

        public static MenuPopup BuildMenu(Form parentForm, IList menuItems, int minimumWidth, bool hideDisabledItems)
        {
            MenuList menuList = new MenuList();
            menuList.Dock = DockStyle.Left;

            // Every element of menuItems must be a MenuItem, because the foreach cast throws
            // otherwise.
            foreach (MenuItem menuItem in menuItems)
            {
                if (!hideDisabledItems || menuItem.Enabled)
                {
                    menuList.Items.Add(menuItem);
                }
            }

            int listViewWidth = menuList.GetRequestedWidth();
            int listViewHeight = menuList.GetRequestedHeight();

            MenuPopup menuPopup = new MenuPopup();

            #region If the List view is becoming larger than parents height, then don not display item partially

            if (listViewHeight > parentForm.Height)
            {
                // The width covers the list plus the scroll bar, is at least minimumWidth, and is
                // at most the form width less SIDE_SPACE. Example: list 150, minimum 100, form 240
                // gives min(220, max(174, 100)) = 174.
                menuPopup.Width = Math.Min(
                    parentForm.Width - SIDE_SPACE,
                    Math.Max(listViewWidth + SCROLLBAR_WIDTH, minimumWidth));

                // Rounds the height down to whole items so none is cut off: with a 300-pixel form
                // and an ITEM_HEIGHT of 40 this gives 7 × 40 = 280.
                menuPopup.Height = (parentForm.Height / MenuList.ITEM_HEIGHT) * MenuList.ITEM_HEIGHT;
                menuList.Width = menuPopup.Width - SCROLLBAR_WIDTH + 1;

            } 
            #endregion
            else
            {
                menuPopup.Width = Math.Min(
                    parentForm.Width - SIDE_SPACE,
                    Math.Max(listViewWidth, minimumWidth));

                menuPopup.Height = listViewHeight;
                menuList.Width = menuPopup.Width;

            }
            VerticalScrollBar scrollBar = null;
            // Repeats the height test above, so a scroll bar exists exactly when the height was
            // rounded down to fit the form.
            if (listViewHeight > parentForm.Height)
            {
                scrollBar = new VerticalScrollBar();
                scrollBar.Dock = DockStyle.Right;
                scrollBar.Width = SCROLLBAR_WIDTH;
                menuList.VerticalScrollBar = scrollBar;
                menuPopup.Controls.Add(scrollBar);
            }
            menuPopup.m_menuList = menuList;

            menuPopup.Controls.Add(menuList);

            return menuPopup;
        }

        /// <summary>
        /// Must follow BuildMenu, which sets m_menuList. The popup joins the form's controls before
        /// the hooks are attached, which is why AttachWinProcHooks has to skip the popup itself.
        /// </summary>
        public static void ShowMenu(Form parentForm, MenuPopup menuPopup, Point location)
        {
            menuPopup.Location = location;
            menuPopup.m_menuList.MenuListClosing += menuPopup.HandleMenuListClosing;
            parentForm.Controls.Add(menuPopup);
            menuPopup.BringToFront();
            menuPopup.m_menuList.Focus();

            menuPopup.AttachWinProcHooks(parentForm);
        }

        protected MenuPopup()
        {
            this.TabStop = false;
            m_winProcHooks = new Collection<WinProcHook>();
        }

        /// <summary>
        /// Runs base disposal first, then detaches from the list event and disposes every hook; the
        /// fields are set to null so a second call does nothing more here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                if (m_menuList != null)
                {
                    m_menuList.MenuListClosing -= HandleMenuListClosing;
                }

                if (m_winProcHooks != null)
                {
                    foreach (WinProcHook winProcHook in m_winProcHooks)
                    {
                        winProcHook.Dispose();
                    }
                }

                m_menuList = null;
                m_winProcHooks = null;
            }
        }

        /// <summary>
        /// Overriding in order to prevent an unwanted background drawing of the parent
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        } 

        /// <summary>
        /// Parent must be set, as it is after ShowMenu; this is reached only from the two closing
        /// handlers.
        /// </summary>
        private void RemoveAndDispose()
        {
            this.Parent.Controls.Remove(this);
            Dispose();
        }

        private void OnMenuPopupClosing(MenuItem menuItem)
        {
            if (MenuPopupClosing != null)
            {
                MenuPopupClosing(this, new MenuCloseEventArgs(menuItem));
            }
        }

        /// <summary>
        /// Recoursivly attaches WndProc hook to the parents and all children controls excluding this control
        /// </summary>
        /// <param name="control"></param>
        private void AttachWinProcHooks(Control control)
        {
            // Skipping the popup also skips all of its children, so taps inside the menu never
            // reach this hook.
            if (control != this)
            {
                m_winProcHooks.Add(new WinProcHook(control, WinProcHook));

                foreach (Control childControl in control.Controls)
                {
                    AttachWinProcHooks(childControl);
                }
            }
        }

        /// <summary>
        /// The WndProc hook function that closes the popup when another control is tapped or sends a command
        /// </summary>
        private int WinProcHook(IntPtr hwnd, uint msg, uint wParam, int lParam, ref bool handled)
        {
            const uint WM_COMMAND = 0x0111;
            const uint WM_LBUTTONDOWN = 0x0201;

            // Only left-button-down and WM_COMMAND close the menu; every message gets 0 back.
            if (msg == WM_LBUTTONDOWN || msg == WM_COMMAND)
            {
                // A null item tells MenuPopupClosing subscribers that no item was chosen.
                OnMenuPopupClosing(null);
                RemoveAndDispose();
                handled = true;
            }

            return 0;
        }

        /// <summary>
        /// Passes the list's choice, e.MenuItem, on to MenuPopupClosing before tearing the popup
        /// down.
        /// </summary>
        private void HandleMenuListClosing(object sender, MenuCloseEventArgs e)
        {
            OnMenuPopupClosing(e.MenuItem);
            RemoveAndDispose();
        }
    }
}
