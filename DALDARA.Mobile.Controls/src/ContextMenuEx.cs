/*
 * Replaces the platform's context-menu pop-up with a custom MenuPopup placed at the pointer, at a
 * lower corner or at the centre of the owning form. The constructor uses reflection to build a
 * private item collection owned by this menu and to find the framework's private parented flag.
 * MenuItems hands out that collection and clears the flag each time. When the framework raises
 * OnPopup, DoPopup decides whether the custom pop-up applies, GetParentForm finds the form and
 * CalculateLocation places the pop-up. Closing resets the placement to the pointer and raises
 * Closed, so a location passed to Show lasts for one showing only.
 */
namespace DALDARA.Mobile.Controls {
    using System;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Diagnostics.CodeAnalysis;

    using DALDARA.Mobile.Foundation;
    using System.Drawing;

    /// <summary>
    /// The Context Menu Extended class lets the user specify a mouse, center, lower-left, or lower-right context
    /// for menu pop-ups.  It also lets the developer access the MenuItems from the outside.
    /// </summary>
    public class ContextMenuEx : ContextMenu {
        /// <summary>
        /// The default constructor.  This could have been done by inheriting the parent, however static checking
        /// did not like that because it required a call to base.
        /// </summary>
        public ContextMenuEx() {
            // The pointer is the default placement; Show(control, contextLocation) changes it
            // until the pop-up closes.
            m_contextLocation = ContextLocation.MouseLocation;

            try {
                // All lookups happen inside the try block, so a missing type or member is caught
                // below. In that case m_menuItems stays null, and the menu falls back to the base
                // items and the standard pop-up, because DoPopup returns false.
                Type menuType = Type.GetType("System.Windows.Forms.Menu, System.Windows.Forms");

                if (menuType != null) {
                    m_parentedField = menuType.GetField("m_fParented", BindingFlags.Instance | BindingFlags.NonPublic);

                    // m_menuItems is only created when the parented field was found, so a non-null
                    // m_menuItems always means m_parentedField is non-null too.
                    if (m_parentedField != null) {
                        Type menuItemCollectionType = Type.GetType("System.Windows.Forms.Menu+MenuItemCollection, System.Windows.Forms");
                        ConstructorInfo menuItemCollectionConstructor = menuItemCollectionType.GetConstructor(BindingFlags.Instance |
                            BindingFlags.NonPublic, Type.DefaultBinder, new Type[] { typeof(Menu) }, null);
                        // The collection is constructed with this menu as its owner, so items
                        // added through MenuItems belong to this menu.
                        m_menuItems = (Menu.MenuItemCollection)menuItemCollectionConstructor.Invoke(new Object[] { this });
                    }
                }
            } catch (Exception x) {
                // The exception is traced and swallowed, so construction still succeeds and the
                // menu works with the base item collection.
                TraceEx.WriteException(x);
            }
        }

        // This is used to provide basic Control with information as to where the Context Menu will come from.
        private ContextLocation m_contextLocation;


        /// <summary>
        /// Occurs when the context menu is closed or cancelled by the user.
        /// </summary>
        public event EventHandler<EventArgs> Closed;

        private FieldInfo m_parentedField;
        private Menu.MenuItemCollection m_menuItems;

        /// <summary>
        /// Gets the menu items.
        /// </summary>
        public new Menu.MenuItemCollection MenuItems {
            get {
                // The field was set when m_menuItems was created, so SetValue cannot be reached
                // with a null FieldInfo.
                if (m_menuItems != null) {
                    //When we first create the Menu, we cannot pass it in while
                    //creating a custom menu item collection, so the solution is
                    //to set the parent to false every time we show our own set.
                    m_parentedField.SetValue(this, false);
                    return m_menuItems;
                }

                // Reflection setup failed, so the ordinary collection and standard pop-up are
                // used.
                return base.MenuItems;
            }
        }

        /// <summary>
        /// This is non-null from OnPopup until HandlePopupClosing runs. DoPopup uses it to refuse a
        /// second pop-up while one is open.
        /// </summary>
        private MenuPopup m_menuPopup;
        private bool m_hideDisabledMenuItems;

        /// <summary>
        /// Gets or sets whether or not to hide disabled menu items.
        /// </summary>
        public bool HideDisabledMenuItems {
            get {
                return m_hideDisabledMenuItems;
            }
            set {
                m_hideDisabledMenuItems = value;
            }
        }

        /// <summary>
        /// Shows the context menu at the specified control and context location.
        /// </summary>
        /// <param name="control">the control</param>
        /// <param name="contextLocation">the context location</param>
        public void Show(Control control, ContextLocation contextLocation) {
            m_contextLocation = contextLocation;

            // The point only matters when the standard menu shows. The custom pop-up ignores it
            // and is placed by CalculateLocation from m_contextLocation.
            Show(control, Point.Empty);
        }

        /// <summary>
        /// Called when the menu is about to popup.  We intercept this call to do our own custom menu.
        /// </summary>
        protected override void OnPopup(EventArgs e) {
            // The base call runs first so that Popup handlers can change items, for example
            // enabling or disabling them, before DoPopup inspects them.
            base.OnPopup(e);

            if (DoPopup()) {
                Form parentForm = GetParentForm();

                if (parentForm != null) {
                    this.m_menuPopup = MenuPopup.BuildMenu(parentForm, m_menuItems, 0, this.m_hideDisabledMenuItems);
                    // Without this subscription m_menuPopup would never be cleared, and DoPopup
                    // would block every later pop-up.
                    this.m_menuPopup.MenuPopupClosing += new EventHandler<MenuCloseEventArgs>(HandlePopupClosing);
                    MenuPopup.ShowMenu(parentForm, this.m_menuPopup, CalculateLocation(parentForm, m_menuPopup, m_contextLocation));
                }
            }
        }

        // Returns true if we should popup our own menu
        private bool DoPopup() {
            if (m_menuItems == null) {
                return false;
            }

            // A pop-up is already showing, so another is not stacked on it.
            if (m_menuPopup != null) {
                return false;
            }

            if (m_menuItems.Count == 0) {
                return false;
            }

            // With hiding on, a menu whose items are all disabled would open empty. For example,
            // three items that are all disabled make this return false, and no custom pop-up
            // appears.
            if (m_hideDisabledMenuItems) {
                bool areEnabledItemsExist = false;

                foreach (MenuItem item in m_menuItems) {
                    if (item.Enabled) {
                        areEnabledItemsExist = true;
                        break;
                    }
                }

                if (!areEnabledItemsExist) {
                    return false;
                }
            }

            return true;
        }

        // Returns the parent form of the control that this Context Menu is associated with.
        private Form GetParentForm() {
            Form parentForm;

            try {
                FieldInfo controlField;
                // The menu's private source control is read through reflection; it is the control
                // the menu was shown for.
                Type type = Type.GetType("System.Windows.Forms.ContextMenu, System.Windows.Forms");

                controlField = type.GetField("m_ctlSrc", BindingFlags.Instance | BindingFlags.NonPublic);
                Control parent = (Control)controlField.GetValue(this);
                parentForm = parent as Form;

                // The walk goes up the parent chain until a Form is found or the chain ends. For
                // example, a button inside a panel inside a form goes button, then panel, then
                // form.
                while (parent != null && parentForm == null) {
                    parent = parent.Parent;
                    parentForm = parent as Form;
                }
            } catch (Exception x) {
                // On any failure null is returned, and OnPopup then skips the custom pop-up.
                TraceEx.WriteException(x);
                parentForm = null;
            }

            return parentForm;
        }

        // Handles our closing event
        private void HandlePopupClosing(object sender, MenuCloseEventArgs e) {
            // The handler is detached and the reference cleared before Closed is raised, so a
            // handler that shows the menu again passes DoPopup's check.
            this.m_menuPopup.MenuPopupClosing -= new EventHandler<MenuCloseEventArgs>(HandlePopupClosing);
            m_menuPopup = null;
            // The placement is reset so that a plain Show after this one opens at the pointer.
            m_contextLocation = ContextLocation.MouseLocation;

            if (Closed != null) {
                Closed(this, EventArgs.Empty);
            }
        }

        // Calculates the location that the popup form will be displayed at.
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This override is needed when using CF.")]
        private static Point CalculateLocation(Form parentForm, MenuPopup menuPopup, ContextLocation contextLocation) {
            switch (contextLocation) {
                case ContextLocation.MouseLocation:
                    // The pointer's screen position is made form-relative by subtracting the
                    // form's Left and Top. It is then capped so the pop-up's right and bottom
                    // edges stay inside the form. For example, with form Left 0, width 240, pop-up
                    // width 100 and pointer X 200, X = min(200, 140) = 140.
                    return new Point(Math.Min(Control.MousePosition.X - parentForm.Left, parentForm.Width - menuPopup.Width),
                                     Math.Min(Control.MousePosition.Y - parentForm.Top, parentForm.Height - menuPopup.Height));
                case ContextLocation.LowerLeft:
                    // The y value puts the pop-up's bottom edge on the form's bottom edge.
                    return new Point(0, parentForm.Height - menuPopup.Height);
                case ContextLocation.LowerRight:
                    // The pop-up is placed flush against both the right and the bottom edges of
                    // the form.
                    return new Point(parentForm.Width - menuPopup.Width, parentForm.Height - menuPopup.Height);
                default:
                    // Centre placement, used for any other value. For example, a 240x320 form and
                    // a 100x80 pop-up give (70, 120).
                    return new Point((parentForm.Width - menuPopup.Width) / 2, (parentForm.Height - menuPopup.Height) / 2);
            }
        }
    }
}
