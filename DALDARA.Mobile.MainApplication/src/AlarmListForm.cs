/*
 * Shows the alarm monitor's alarms in a list, sorted by severity and then by time occurred. The
 * whole list is rebuilt whenever the monitor replaces its collection, creates or deletes an alarm,
 * or a listed alarm is updated or deleted. Each list item holds its own connections to its alarm's
 * events and forwards them to that same rebuild. For that reason, items are disposed before the
 * list is cleared on each rebuild, and again on close along with the monitor connections.
 * Activating an item opens the alarm's details in a dialog. The form menu refreshes the active
 * alarms or toggles alarm notification.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using DALDARA.Mobile.Controls;
using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.Model;

namespace DALDARA.Mobile.MainApplication
{
    /// <summary>
    /// Lists the active alarms, most severe first.
    /// </summary>
    public class AlarmListForm : BaseForm
    {
        public AlarmListForm()
        {
            InitializeComponent();

            // The connections are kept in fields so OnClosed can dispose them.
            m_setAlarmCollectionConnection = ModelFacade.AlarmMonitor.OnSetAlarmCollection.Connect(HandleAlarmCollectionSet);
            m_alarmCreatedConnection = ModelFacade.AlarmMonitor.OnAlarmCreated.Connect(HandleAlarmListChanged);
            m_alarmDeletedConnection = ModelFacade.AlarmMonitor.OnAlarmDeleted.Connect(HandleAlarmListChanged);

            // Fills the list for the first time; the handler ignores its argument, so null is
            // enough.
            HandleAlarmListChanged(null);
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            // Items are disposed before the monitor connections, so after close no alarm or
            // monitor event rebuilds the list.
            foreach(AlarmSelectionListItem item in c_listAlarms.Items)
            {
                item.Dispose();
            }

            m_setAlarmCollectionConnection.Dispose();
            m_alarmCreatedConnection.Dispose();
            m_alarmDeletedConnection.Dispose();
        }

        protected override void OnOpenHelp(OpenHelpEventArgs e)
        {
            e.Handled = HelpManager.OpenHelp(HelpTopic.Alarms);

            base.OnOpenHelp(e);
        }

        /// <summary>
        /// Opens the details of an alarm; the list itself is already open.
        /// </summary>
        protected override void OnViewAlarm(Alarm alarm)
        {
            // A null alarm is ignored here instead of being passed to the base handler.
            if(alarm != null)
            {
                base.OnViewAlarm(alarm);
            }
        }

        private void HandleAlarmCollectionSet(System.Collections.Generic.IList<Alarm> alarms)
        {
            // The collection passed in is not used; the rebuild reads the alarms from the monitor
            // again.
            HandleAlarmListChanged(null);
        }

        private void HandleAlarmListChanged(Alarm alarm)
        {
            using(new WaitCursor())
            {
                // Disconnects the old items from their alarms first; otherwise the cleared items
                // would still call back into this rebuild.
                foreach(AlarmSelectionListItem item in c_listAlarms.Items)
                {
                    item.Dispose();
                }

                var alarms = ModelFacade.AlarmMonitor.GetAlarms(new AlarmSortBySeverityAndTimeOccurred());

                c_listAlarms.BeginUpdate();
                c_listAlarms.Items.Clear();
                foreach(var a in alarms)
                {
                    // Every item gets the rebuild as its callback, so any change to one alarm
                    // rebuilds the whole list.
                    c_listAlarms.Items.Add(new AlarmSelectionListItem(a, HandleAlarmListChanged));
                }
                c_listAlarms.EndUpdate();
            }
        }

        private void c_listAlarms_ItemActivate(object sender, EventArgs e)
        {
            // The focused item can be null. The Open menu item also calls this handler, so nothing
            // happens when no alarm item is focused.
            var focusedItem = c_listAlarms.FocusedItem as AlarmSelectionListItem;
            if(focusedItem != null)
            {
                using(var alarmDetailsForm = new AlarmDetailsForm(focusedItem.Alarm))
                    ShowDialogForm(alarmDetailsForm);
            }
        }

        private void c_contextAlarmList_Popup(object sender, EventArgs e)
        {
            // The context menu hides disabled items, so Open disappears when no alarm is focused.
            c_mnuOpen.Enabled = (c_listAlarms.FocusedItem is AlarmSelectionListItem);
        }

        private void c_mnuMenu_Click(object sender, EventArgs e)
        {
            c_contextForm.Show(this, ContextLocation.LowerLeft);
        }

        private void c_contextForm_Popup(object sender, EventArgs e)
        {
            // The check mark is set from the inherited setting just before the menu shows.
            c_mnuNotification.Checked = AlarmNotificationEnabled;
        }

        private void c_mnuRefresh_Click(object sender, EventArgs e)
        {
            using(new WaitCursor())
            {
                // The list is not rebuilt here; any resulting change reaches it only through the
                // monitor's events.
                ModelFacade.AlarmMonitor.RefreshAllActiveAlarms();
            }
        }

        private void c_mnuNotification_Click(object sender, EventArgs e)
        {
            AlarmNotificationEnabled = !AlarmNotificationEnabled;
        }

        /// <summary>
        /// List row that keeps its alarm's updated and deleted events connected until disposed. The
        /// row text is the alarm's description and its occurrence time in the current culture, and
        /// the image is chosen by severity.
        /// </summary>
        private class AlarmSelectionListItem : SelectionListItem, IDisposable
        {
            public AlarmSelectionListItem(Alarm alarm, Action<Alarm> alarmChangedCallback)
                : base(alarm.Description, alarm.TimeOccurred.ToString(CultureInfo.CurrentCulture))
            {
                m_alarm = alarm;
                m_alarmChangedCallback = alarmChangedCallback;
                m_updatedConnection = alarm.OnUpdated.Connect(HandleAlarmChanged);
                m_deletedConnection = alarm.OnDeleted.Connect(HandleAlarmChanged);
                Image = UIHelpers.GetBitmapImage(alarm.Severity);
            }

            public Alarm Alarm
            {
                get { return m_alarm; }
            }

            /// <summary>
            /// Called by the form on each rebuild and on close; it does not clear the list itself.
            /// </summary>
            public void Dispose()
            {
                m_updatedConnection.Dispose();
                m_deletedConnection.Dispose();
            }

            private void HandleAlarmChanged(Alarm alarm)
            {
                // Updates and deletions both go to the same callback, which is the form's full
                // rebuild.
                m_alarmChangedCallback(alarm);
            }

            private Alarm m_alarm;
            private Action<Alarm> m_alarmChangedCallback;
            private Connection<Alarm> m_updatedConnection;
            private Connection<Alarm> m_deletedConnection;
        }

        private System.ComponentModel.IContainer components;
        private MainMenu c_mnuMain;
        private MenuItem c_mnuMenu;
        private VerticalScrollBar c_scrollAlarms;
        private SelectionList c_listAlarms;
        private ContextMenuEx c_contextAlarmList;
        private MenuItem c_mnuOpen;
        private ContextMenuEx c_contextForm;
        private MenuItem c_mnuRefresh;
        private MenuItem c_mnuNotification;
        private Connection<System.Collections.Generic.IList<Alarm>> m_setAlarmCollectionConnection;
        private Connection<Alarm> m_alarmCreatedConnection;
        private Connection<Alarm> m_alarmDeletedConnection;

        /// <summary>
        /// The designer ties the context menu's Open item to the same handler as item activation.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AlarmListForm));
            this.c_mnuMain = new MainMenu();
            this.c_mnuMenu = new MenuItem();
            this.c_scrollAlarms = new VerticalScrollBar();
            this.c_listAlarms = new SelectionList();
            this.c_contextAlarmList = new ContextMenuEx();
            this.c_mnuOpen = new MenuItem();
            this.c_contextForm = new ContextMenuEx();
            this.c_mnuRefresh = new MenuItem();
            this.c_mnuNotification = new MenuItem();
            this.SuspendLayout();
            // 
            // c_mnuMain
            // 
            this.c_mnuMain.MenuItems.Add(this.c_mnuMenu);
            // 
            // c_mnuMenu
            // 
            resources.ApplyResources(this.c_mnuMenu, "c_mnuMenu");
            this.c_mnuMenu.Click += new EventHandler(this.c_mnuMenu_Click);
            // 
            // c_scrollAlarms
            // 
            resources.ApplyResources(this.c_scrollAlarms, "c_scrollAlarms");
            this.c_scrollAlarms.Name = "c_scrollAlarms";
            this.c_scrollAlarms.TabStop = false;
            this.c_scrollAlarms.Value = 0;
            // 
            // c_listAlarms
            // 
            resources.ApplyResources(this.c_listAlarms, "c_listAlarms");
            this.c_listAlarms.CheckBoxes = false;
            this.c_listAlarms.ContextMenu = this.c_contextAlarmList;
            this.c_listAlarms.Name = "c_listAlarms";
            this.c_listAlarms.SelectedIndex = -1;
            this.c_listAlarms.TabStop = false;
            this.c_listAlarms.TransparentImageColor = System.Drawing.Color.White;
            this.c_listAlarms.VerticalScrollBar = this.c_scrollAlarms;
            this.c_listAlarms.ItemActivate += new EventHandler(this.c_listAlarms_ItemActivate);
            // 
            // c_contextAlarmList
            // 
            this.c_contextAlarmList.HideDisabledMenuItems = true;
            this.c_contextAlarmList.MenuItems.Add(this.c_mnuOpen);
            this.c_contextAlarmList.Popup += new EventHandler(this.c_contextAlarmList_Popup);
            // 
            // c_mnuOpen
            // 
            resources.ApplyResources(this.c_mnuOpen, "c_mnuOpen");
            this.c_mnuOpen.Click += new EventHandler(this.c_listAlarms_ItemActivate);
            // 
            // c_contextForm
            // 
            this.c_contextForm.MenuItems.Add(this.c_mnuRefresh);
            this.c_contextForm.MenuItems.Add(this.c_mnuNotification);
            this.c_contextForm.Popup += new EventHandler(this.c_contextForm_Popup);
            // 
            // c_mnuRefresh
            // 
            resources.ApplyResources(this.c_mnuRefresh, "c_mnuRefresh");
            this.c_mnuRefresh.Click += new EventHandler(this.c_mnuRefresh_Click);
            // 
            // c_mnuNotification
            // 
            resources.ApplyResources(this.c_mnuNotification, "c_mnuNotification");
            this.c_mnuNotification.Click += new EventHandler(this.c_mnuNotification_Click);
            // 
            // AlarmListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Gainsboro;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.c_scrollAlarms);
            this.Controls.Add(this.c_listAlarms);
            this.Menu = this.c_mnuMain;
            this.Name = "AlarmListForm";
            this.Controls.SetChildIndex(this.c_listAlarms, 0);
            this.Controls.SetChildIndex(this.c_scrollAlarms, 0);
            this.ResumeLayout(false);
        }
    }
}
