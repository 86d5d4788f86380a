/*
 * Lets the user pick what to synchronize (send local changes; receive work orders, the product
 * catalog and checked rooms), then runs a WebServiceSynchronizer and reports its progress. The
 * constructor loads saved selections and subscribes to room creation and deletion and to the
 * synchronizer's progress and issue events. OnLoad enables controls according to the
 * SynchronizeMode and fills the room list. Pressing OK copies the UI into the selections, saves
 * them, disables the controls and starts the run. Progress events then drive the bar, and on
 * failure or abort the controls are restored; issues collected during the run are offered at the
 * end, and every subscription is released in OnClosed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

using DALDARA.Mobile.Controls;
using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.Model;
using DALDARA.Mobile.SQLCompact;
using DALDARA.Mobile.MainApplication.Properties;

namespace DALDARA.Mobile.MainApplication
{
    public partial class SynchronizeForm : BaseForm
    {
        #region Fields
        // Construction Data
        private SynchronizeMode m_synchronizeMode;

        /// <summary>
        /// Its Running flag decides whether closing aborts the run and whether room-list changes
        /// are ignored.
        /// </summary>
        private WebServiceSynchronizer m_webSynchronizer;
        /// <summary>
        /// Loaded in the constructor, overwritten from the UI by SetSynchronizeSelectionsFromUI,
        /// and handed to Start.
        /// </summary>
        private SyncSelection m_syncSelections;
        private Configurator m_configurator;
        /// <summary>
        /// Display names of the checked rooms in list order; SetAdvancementText takes one from the
        /// front per ReceiveRoom step, so names are matched to steps only by position.
        /// </summary>
        private Collection<string> m_roomNames;
        /// <summary>
        /// Issues reported during a run; cleared at each start and offered to the user by
        /// ShowErrorInfo.
        /// </summary>
        private Collection<SyncIssueInfo> m_syncIssues;

        // Connections
        private Connection<Room> m_roomAddedConnection;
        /// <summary>
        /// Like the other connections, kept so OnClosed can dispose it.
        /// </summary>
        private Connection<Room> m_roomRemovedConnection;

        /// <summary>
        /// Both synchronizer connections feed the handlers that drive this form during a run.
        /// </summary>
        private Connection<SyncProgressInfo> m_progressEventConnection;
        private Connection<SyncIssueInfo> m_issueEventConnection;
        #endregion

        #region Construction
        /// <summary>
        /// The connections and list items created here live in fields or the list and are disposed
        /// in OnClosed.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification="Items are disposed by OnClosed")]
        public SynchronizeForm(SynchronizeMode synchronizeMode)
        {
            InitializeComponent();

            // Work orders and the filter menu depend on ChangeFeatureEnabled; when it is off the
            // filter menu text is replaced by a single space.
            c_checkWorkOrders.Visible = ModelFacade.LogOnResult.ChangeFeatureEnabled;
            c_mnuFilter.Enabled = ModelFacade.LogOnResult.ChangeFeatureEnabled;
            c_mnuFilter.Text = ModelFacade.LogOnResult.ChangeFeatureEnabled ? c_mnuFilter.Text : " ";

            m_synchronizeMode = synchronizeMode;

            m_webSynchronizer = new WebServiceSynchronizer();
            m_syncSelections = new SyncSelection();
            m_configurator = new Configurator();
            m_roomNames = new Collection<string>();
            m_syncIssues = new Collection<SyncIssueInfo>();

            // Creation and deletion both rebuild the room list through HandleRoomListChanged.
            m_roomAddedConnection = ModelFacade.RoomContainer.OnRoomCreated.Connect(HandleRoomListChanged);
            m_roomRemovedConnection = ModelFacade.RoomContainer.OnRoomDeleted.Connect(HandleRoomListChanged);

            m_progressEventConnection = m_webSynchronizer.OnProgressEvent.Connect(HandleProgressEvent);
            m_issueEventConnection = m_webSynchronizer.OnIssueEvent.Connect(HandleIssueEvent);

            // Must run before OnLoad, which reads ReceiveWorkOrders, ReceiveProductCatalog and
            // ReceiveRooms from these selections.
            m_configurator.LoadSyncSelectionSettings(m_syncSelections);
        }
        #endregion

        #region Event Overrides
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // ServerToLocal forces sending off; LocalToServer disables every receive control;
            // Local allows both, subject to the user's role.
            switch (m_synchronizeMode)
            {
                case SynchronizeMode.ServerToLocal:
                    c_checkSend.Checked = false;
                    c_checkSend.Enabled = false;

                    c_checkWorkOrders.Checked = m_syncSelections.ReceiveWorkOrders;
                    c_checkProductCatalog.Checked = m_syncSelections.ReceiveProductCatalog;

                    break;

                case SynchronizeMode.LocalToServer:
                    c_lblRetrieve.Enabled = false;
                    c_checkWorkOrders.Enabled = false;
                    c_checkProductCatalog.Enabled = false;

                    // Disabling the list also makes PopulateRoomList return early, so in this mode
                    // the list stays empty.
                    c_listRooms.Enabled = false;
                    c_scrollRooms.Enabled = false;

                    // With no log-on result or a read-only role, sending is forced off and cannot
                    // be turned on.
                    if ((ModelFacade.LogOnResult == null) || (ModelFacade.LogOnResult.UserRole == UserRole.ReadOnly))
                    {
                        c_checkSend.Checked = false;
                        c_checkSend.Enabled = false;
                    }

                    break;

                case SynchronizeMode.Local:
                    c_checkWorkOrders.Checked = m_syncSelections.ReceiveWorkOrders;
                    c_checkProductCatalog.Checked = m_syncSelections.ReceiveProductCatalog;

                    if ((ModelFacade.LogOnResult == null) || (ModelFacade.LogOnResult.UserRole == UserRole.ReadOnly))
                    {
                        c_checkSend.Checked = false;
                        c_checkSend.Enabled = false;
                    }

                    break;
            }

            // Fills and rechecks the list only if the mode left it enabled.
            PopulateRoomList();
        }

        /// <summary>
        /// While a run is active, closing only aborts it and the form stays open; the Aborted
        /// progress event then restores the controls.
        /// </summary>
        protected override void OnCloseClick()
        {
            // if currently running just cancel
            if (m_webSynchronizer.Running)
            {
                m_webSynchronizer.Abort();
                return;
            }

            base.OnCloseClick();
        }

        /// <summary>
        /// Disposes each list item, which releases its room-update connection, then the four
        /// form-level connections.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            foreach (RoomSelectionListItem item in c_listRooms.Items)
            {
                item.Dispose();
            }

            m_roomAddedConnection.Dispose();
            m_roomRemovedConnection.Dispose();

            m_progressEventConnection.Dispose();
            m_issueEventConnection.Dispose();
        }

        protected override void OnOpenHelp(BaseForm.OpenHelpEventArgs e)
        {
            e.Handled = HelpManager.OpenHelp(HelpTopic.Synchronizing);

            base.OnOpenHelp(e);
        }

        /// <summary>
        /// Viewing an alarm is refused with a message while this form is open.
        /// </summary>
        protected override void OnViewAlarm(Alarm alarm)
        {
            MessageBox.Show(Resources.StrPleaseFinishSynchronizing, Resources.StrMessageBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Dispatches on ProgressType: Step labels a new step, StepProgress fills the bar, Error
        /// asks whether to retry, Success finishes the dialog, and Failed or Aborted return the
        /// form to its editable state.
        /// </summary>
        private void HandleProgressEvent(SyncProgressInfo progressInfo)
        {
            switch (progressInfo.ProgressType)
            {
                case SyncProgressType.Step:
                    // Each step starts at 0 of 1 until StepProgress supplies the real range; for
                    // Current 2, Max 5 and ReceiveRoom the label reads "2/5: " plus the receiving
                    // text with the next room name.
                    c_advancementBar.Maximum = 1;
                    c_advancementBar.Value = 0;

                    SetAdvancementText(progressInfo.Current, progressInfo.Max, progressInfo.StepType);
                    
                    break;

                case SyncProgressType.StepProgress:
                    c_advancementBar.Maximum = progressInfo.Max;
                    c_advancementBar.Value = progressInfo.Current;
                    c_advancementBar.Refresh();

                    break;

                case SyncProgressType.Error:
                    // The keep-awake timer is stopped while the user answers, and on Yes it is
                    // restarted only if an interval was set at start.
                    c_timerSleepReset.Enabled = false;

                    if (MessageBox.Show(Resources.StrErrorRetry, Resources.StrMessageBoxHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        c_timerSleepReset.Enabled = c_timerSleepReset.Interval > 0;

                        m_webSynchronizer.Continue();
                    }
                    else
                    {
                        m_webSynchronizer.Abort();
                    }
                    break;

                case SyncProgressType.Success:
                    c_timerSleepReset.Enabled = false;

                    // The bar is forced full whatever the last StepProgress reported.
                    c_advancementBar.Value = c_advancementBar.Maximum;
                    c_advancementBar.Refresh();

                    // if we get any errors, show them
                    ShowErrorInfo();

                    // Setting DialogResult closes the form when it was shown with ShowDialog.
                    DialogResult = DialogResult.OK;

                    break;

                case SyncProgressType.Failed:
                case SyncProgressType.Aborted:
                    c_timerSleepReset.Enabled = false;

                    if (progressInfo.ProgressType == SyncProgressType.Failed)
                    {
                        MessageBox.Show(Resources.StrSynchronizeError, Resources.StrMessageBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    }

                    // Clears the step label so the next run starts from an empty bar.
                    c_advancementBar.Text = "";
                    c_advancementBar.Value = 0;
                    c_advancementBar.Refresh();

                    c_mnuOk.Enabled = true;
                    c_mnuFilter.Enabled = ModelFacade.LogOnResult.ChangeFeatureEnabled;

                    // Restores the same rules OnLoad applied: sending only in Local or
                    // LocalToServer for a logged-on, non-read-only user; receiving only in Local
                    // or ServerToLocal.
                    c_checkSend.Enabled = (m_synchronizeMode == SynchronizeMode.Local || m_synchronizeMode == SynchronizeMode.LocalToServer)
                        && (ModelFacade.LogOnResult != null) && (ModelFacade.LogOnResult.UserRole != UserRole.ReadOnly);
                    c_lblRetrieve.Enabled = m_synchronizeMode == SynchronizeMode.Local || m_synchronizeMode == SynchronizeMode.ServerToLocal;
                    c_checkWorkOrders.Enabled = m_synchronizeMode == SynchronizeMode.Local || m_synchronizeMode == SynchronizeMode.ServerToLocal;
                    c_checkProductCatalog.Enabled = m_synchronizeMode == SynchronizeMode.Local || m_synchronizeMode == SynchronizeMode.ServerToLocal;
                    c_listRooms.Enabled = m_synchronizeMode == SynchronizeMode.Local || m_synchronizeMode == SynchronizeMode.ServerToLocal;
                    c_scrollRooms.Enabled = m_synchronizeMode == SynchronizeMode.Local || m_synchronizeMode == SynchronizeMode.ServerToLocal;

                    // Rebuilds the list and rechecks it from m_syncSelections, which still holds
                    // the selection that was sent.
                    PopulateRoomList();

                    // if we get any errors, show them
                    ShowErrorInfo();

                    break;
            }
        }

        private void HandleIssueEvent(SyncIssueInfo issueInfo)
        {
            // Issues accumulate for the whole run and are shown only once it ends.
            m_syncIssues.Add(issueInfo);
        }

        /// <summary>
        /// Ignored during a run; otherwise the current checks are stored first so AutoSelectRooms
        /// can restore them after the rebuild.
        /// </summary>
        private void HandleRoomListChanged(Room room)
        {
            if (m_webSynchronizer.Running)
            {
                return;
            }

            SetSynchronizeSelectionsFromUI();
            PopulateRoomList();
        }

        /// <summary>
        /// Builds the bar text as "current/max: description" from the step type.
        /// </summary>
        private void SetAdvancementText(int currentTaskProgress, int maximumTaskProgress, SyncStepType syncStepType)
        {
            string description = "";

            switch (syncStepType)
            {
                case SyncStepType.SendChanges:
                    description = Resources.StrSendingChanges;
                    break;

                case SyncStepType.ReceiveRoom:
                    string roomName = "";

                    // If there are more ReceiveRoom steps than stored names, the remaining steps
                    // show an empty room name.
                    if (m_roomNames.Count > 0)
                    {
                        roomName = m_roomNames[0];
                        m_roomNames.RemoveAt(0);
                    }

                    description = string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.StrReceivingFormat, roomName);
                    break;

                case SyncStepType.ReceiveTagCatalog:
                    description = string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.StrReceivingTags);
                    break;

                case SyncStepType.ReceiveProductCatalog:
                    description = Resources.StrReceivingProductCatalog;
                    break;

                case SyncStepType.ReceiveWorkOrders:
                    description = Resources.StrReceivingWorkOrders;
                    break;
                case SyncStepType.Finalizing:
                    description = Resources.StrFinalizing;
                    break;
            }

            c_advancementBar.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}/{1}: {2}",
                currentTaskProgress, maximumTaskProgress, description);
            c_advancementBar.Refresh();
        }

        /// <summary>
        /// Old items are disposed before the list is cleared so their room-update connections are
        /// released; rooms are added sorted by location and then rechecked.
        /// </summary>
        private void PopulateRoomList()
        {
            if (!c_listRooms.Enabled)
            {
                return;
            }

            // Disposal must happen before Items.Clear, while the items can still be reached.
            foreach (RoomSelectionListItem item in c_listRooms.Items)
            {
                item.Dispose();
            }

            c_listRooms.BeginUpdate();

            c_listRooms.Items.Clear();

            IList<Room> rooms = ModelFacade.RoomContainer.GetRooms(new RoomSortByLocation());

            foreach (Room room in rooms)
            {
                c_listRooms.Items.Add(new RoomSelectionListItem(room));
            }

            c_listRooms.EndUpdate();

            AutoSelectRooms();
        }

        /// <summary>
        /// Checks the first item whose room matches each saved identifier; identifiers with no
        /// matching room are skipped.
        /// </summary>
        private void AutoSelectRooms()
        {
            foreach (Guid roomGuid in m_syncSelections.ReceiveRooms)
            {
                foreach (RoomSelectionListItem item in c_listRooms.Items)
                {
                    if (roomGuid == item.Room.Identifier)
                    {
                        item.Check = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the room names and ReceiveRooms from scratch, so unchecked rooms drop out of
        /// both.
        /// </summary>
        private void SetSynchronizeSelectionsFromUI()
        {
            m_roomNames.Clear();

            m_syncSelections.ReceiveRooms.Clear();
            m_syncSelections.SendChanges = c_checkSend.Checked;

            // Work orders are requested only when the change feature is enabled, even if the box
            // is checked.
            m_syncSelections.ReceiveWorkOrders = c_checkWorkOrders.Checked && ModelFacade.LogOnResult.ChangeFeatureEnabled;
            m_syncSelections.ReceiveProductCatalog = c_checkProductCatalog.Checked;

            foreach (RoomSelectionListItem item in c_listRooms.Items)
            {
                if (item.Check)
                {
                    m_roomNames.Add(item.Room.DisplayName);
                    m_syncSelections.ReceiveRooms.Add(item.Room.Identifier);
                }
            }
        }

        private void ShowErrorInfo()
        {
            // Does nothing when no issues were reported; otherwise the issue list opens only if
            // the user answers Yes.
            if (m_syncIssues.Count > 0)
            {
                if (MessageBox.Show(Resources.StrSynchronizeIssuesMessage, Resources.StrMessageBoxHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    using (SynchronizeIssueForm form = new SynchronizeIssueForm(m_syncIssues))
                    {
                        form.Owner = this;
                        form.ShowDialog();
                    }
                }
            }
        }

        /// <summary>
        /// List item bound to one room; it follows the room's OnUpdated event to refresh its header
        /// and footer, and its owner must dispose it to release that connection.
        /// </summary>
        private class RoomSelectionListItem : SelectionListItem, IDisposable
        {
            private Room m_room;
            private Connection<Room> m_roomUpdatedConnection;

            public RoomSelectionListItem(Room room)
                : base(room.DisplayName, room.Location)
            {
                m_room = room;

                m_roomUpdatedConnection = room.OnUpdated.Connect(HandleUpdated);

                Image = GetImage(room);
            }

            public Room Room
            {
                get { return m_room; }
            }

            public void Dispose()
            {
                m_roomUpdatedConnection.Dispose();
            }

            /// <summary>
            /// Reads from the stored room rather than the argument to refresh the text.
            /// </summary>
            private void HandleUpdated(Room room)
            {
                this.Header = m_room.DisplayName;
                this.Footer = m_room.Location;
            }

            /// <summary>
            /// Server rooms and any unlisted room type share the same image.
            /// </summary>
            private static System.Drawing.Bitmap GetImage(Room room)
            {
                switch (room.RoomType)
                {
                    case RoomType.ServerRoom:
                        return Resources.ImgRoom;

                    case RoomType.StoreRoom:
                        return Resources.ImgRoomStore;

                    case RoomType.ElectricalRoom:
                        return Resources.ImgRoomElectrical;

                    default:
                        return Resources.ImgRoom;
                }
            }
        }

        /// <summary>
        /// If sending is possible but unchecked, the user must confirm losing local changes, with
        /// No as the default answer.
        /// </summary>
        private void c_mnuOk_Click(object sender, EventArgs e)
        {
            if (c_checkSend.Enabled && !c_checkSend.Checked)
            {
                if (MessageBox.Show(Resources.StrLoseChanges, Resources.StrMessageBoxHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                    return;
                }
            }

            // Every input is disabled for the run; only a Failed or Aborted event enables them
            // again.
            c_mnuOk.Enabled = false;
            c_mnuFilter.Enabled = false;

            #region Disable
            c_checkSend.Enabled = false;
            c_lblRetrieve.Enabled = false;
            c_checkWorkOrders.Enabled = false;
            c_checkProductCatalog.Enabled = false;
            c_listRooms.Enabled = false;
            c_scrollRooms.Enabled = false;
            #endregion

            // Clears issues from any previous run before the new one reports.
            m_syncIssues.Clear();

            // A returned value of 60 gives 54000 ms, so the idle timer is reset at 54 seconds; a
            // value of 0 leaves the timer off.
            c_timerSleepReset.Interval = Mobile.Foundation.SystemService.ShortestTimeoutInterval() * 900; // 90% of timeout
            c_timerSleepReset.Enabled = c_timerSleepReset.Interval > 0 ;

            // Must precede the save and Start, which both read the selections built here.
            SetSynchronizeSelectionsFromUI();

            // save selections
            if (m_synchronizeMode != SynchronizeMode.LocalToServer)
            {
                // Not saved in LocalToServer, where the room list is empty and would overwrite the
                // saved room choice with nothing.
                m_configurator.SaveSyncSelectionSettings(m_syncSelections);
            }

            // Progress and issues from this run come back through HandleProgressEvent and
            // HandleIssueEvent.
            m_webSynchronizer.Start(ModelFacade.LogOnIdentity, ModelFacade.LogOnResult, m_syncSelections, ModelFacade.WorkOrderContainer.WorkOrderFilter);
        }

        private void c_mnuFilter_Click(object sender, EventArgs e)
        {
            // The filter form is shown modally and disposed when it closes.
            using (WorkOrderFilterForm form = new WorkOrderFilterForm())
            {
                ShowDialogForm(form);
            }
        }

        /// <summary>
        /// Each tick resets the system idle timer so the device stays awake during a long run.
        /// </summary>
        private void c_timerSleepReset_Tick(object sender, EventArgs e)
        {
            Mobile.Foundation.SystemService.SystemIdleTimerReset();
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Disposes designer components; the connections and list items are released in OnClosed
        /// instead.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) { components.Dispose(); }
            base.Dispose(disposing);
        }
        #endregion
    }
}
