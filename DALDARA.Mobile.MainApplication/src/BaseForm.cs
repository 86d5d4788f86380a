using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DALDARA.Mobile.Controls;
using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.IDReader;
using DALDARA.Mobile.Model;
using DALDARA.Mobile.SQLCompact;
using DALDARA.Mobile.WebService;
using System.Linq;

namespace DALDARA.Mobile.MainApplication
{
    public class BaseForm : Form
    {
        #region Private Constants

        private const int ALARM_NOTIFICATION_LIMIT = 5;

        #endregion

        #region Private Fields

        private System.ComponentModel.IContainer components;
        private HeaderPanel c_headerPanel;
        private Disposer c_disposer;

        private static Connection<IDataSourceAdapter> s_dataSourceAdapterChangedConnection;
        private static Connection<string> s_readIdConnection;
        private static Connection<IList<Alarm>> s_setAlarmCollectionConnection;
        private static Connection<Alarm> s_alarmCreatedConnection;
        private static bool s_alarmNotificationEnabled;
        private static Stack<BaseForm> s_formStack = new Stack<BaseForm>();
        private static NotificationExSoftKey s_alarmCloseSoftKey = new NotificationExSoftKey(SoftKeyType.Dismiss, Properties.Resources.StrClose);
        private static NotificationExSoftKey s_alarmViewSoftKey = new NotificationExSoftKey(SoftKeyType.Hide, Properties.Resources.StrView);

        private bool m_activated;

        #endregion

        #region Protected Static Properties

        /// <summary>
        ///     Indicates whether or not an audible indicator for when an alarm is received
        ///     should be enabled or disabled.
        /// </summary>
        protected static bool AlarmNotificationEnabled {
            get {
                return s_alarmNotificationEnabled;
            }
            set {
                s_alarmNotificationEnabled = value;
                Configurator configurator = new Configurator();
                configurator.SaveEnableAlarmNotificationSetting(s_alarmNotificationEnabled);
            }
        }
        #endregion

        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        ///     Required method for Designer support.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseForm));
            this.c_headerPanel = new HeaderPanel();
            this.c_disposer = new Disposer(this.components);
            this.SuspendLayout();
            // 
            // c_headerPanel
            // 
            resources.ApplyResources(this.c_headerPanel, "c_headerPanel");
            this.c_headerPanel.Image = null;
            this.c_headerPanel.Name = "c_headerPanel";
            this.c_headerPanel.ShowCloseBox = true;
            this.c_headerPanel.TabStop = false;
            this.c_headerPanel.TransparentImageColor = System.Drawing.Color.White;
            this.c_headerPanel.CloseClick += new EventHandler(this.c_controlBox_CloseClick);
            // 
            // c_disposer
            // 
            this.c_disposer.Disposing += new Action<bool>(this.c_disposer_Disposing);
            // 
            // BaseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Gainsboro;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.c_headerPanel);
            this.Name = "BaseForm";
            this.ResumeLayout(false);
        }

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="BaseForm"/> class.
        /// </summary>
        public BaseForm() {
            InitializeComponent();

            if (s_dataSourceAdapterChangedConnection == null) {
                s_dataSourceAdapterChangedConnection = DataSource.OnDataSourceAdapterChanged.Connect(HandleDataSourceAdapterChanged);
            }
            if (s_readIdConnection == null) {
                s_readIdConnection = IDReadController.OnReadId.Connect(HandleReadId);
            }
            if (s_setAlarmCollectionConnection == null) {
                s_setAlarmCollectionConnection = ModelFacade.AlarmMonitor.OnSetAlarmCollection.Connect(HandleSetAlarmCollection);
            }
            if (s_alarmCreatedConnection == null) {
                s_alarmCreatedConnection = ModelFacade.AlarmMonitor.OnAlarmCreated.Connect(HandleAlarmCreated);
            }

            if (s_formStack.Count == 0) {
                Configurator configurator = new Configurator();
                s_alarmNotificationEnabled = configurator.LoadEnableAlarmNotificationSetting();
            }

            s_formStack.Push(this);
            UpdateHeaderImage(ModelFacade.DataSourceAdapter);
        }

        #endregion

        #region Protected Event Handlers

        /// <summary>
        ///     Raises the <see cref="Control.TextChanged"/> event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains
        ///     the event data.</param>
        protected override void OnTextChanged(EventArgs e) {
            base.OnTextChanged(e);
            c_headerPanel.Text = this.Text;
        }

        /// <summary>
        ///     Raises the <see cref="Form.Activated"/> event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains
        ///     the event data.</param>
        protected override void OnActivated(EventArgs e) {
            base.OnActivated(e);

            m_activated = true;
        }

        /// <summary>
        ///     Raises the <see cref="Form.Deactivate"/> event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains
        ///     the event data.</param>
        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);

            m_activated = false;
        }

        /// <summary>
        ///     Raises the <see cref="Form.HelpRequested "/> event.
        /// </summary>
        /// <param name="e">A <see cref="HelpEventArgs"/> that contains
        ///     the event data.</param>
        protected override void OnHelpRequested(HelpEventArgs e) {
            base.OnHelpRequested(e);

            OpenHelpEventArgs args = new OpenHelpEventArgs();
            using (new WaitCursor()) {
                OnOpenHelp(args);
            }

            if (!args.Handled) {
                MessageBox.Show(Properties.Resources.StrHelpError,
                                    Properties.Resources.StrMessageBoxHeader,
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation,
                                    MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        ///     Called when help has been requested for this form.
        /// </summary>
        /// <param name="e">An <see cref="OpenHelpEventArgs"/> that contains
        ///     the event data.</param>
        protected virtual void OnOpenHelp(OpenHelpEventArgs e) {
            if (!e.Handled) {
                e.Handled = HelpManager.OpenHelp(HelpTopic.Default);
            }
        }
        
        /// <summary>
        ///     Called when the control box close has been clicked.
        /// </summary>
        protected virtual void OnCloseClick() {
            if (Owner != null) {
                DialogResult = DialogResult.Cancel;
            } else {
                Close();
            }
        }

        /// <summary>
        ///     Called when the data source has changed.
        /// </summary>
        /// <param name="dataSourceAdapter">An <see cref="IDataSourceAdapter"/>
        ///     instance that contains the current adapter.</param>
        protected virtual void OnDataSourceAdapterChanged(IDataSourceAdapter dataSourceAdapter) {
            UpdateHeaderImage(dataSourceAdapter);
        }

        /// <summary>
        ///     Called when ID data has been read.
        /// </summary>
        /// <param name="idData">The ID data that was read.</param>
        protected virtual void OnReadId(string idData) {
        }

        /// <summary>
        ///     Called when an alarm, or the list of alarms, is to be viewed.
        /// </summary>
        /// <param name="alarm">The <see cref="Alarm"/> to view, or null to view
        ///     all alarms.</param>
        protected virtual void OnViewAlarm(Alarm alarm) {
            if (alarm == null) {
                using (AlarmListForm form = new AlarmListForm()) {
                    ShowDialogForm(form);
                }
            } else {
                using (AlarmDetailsForm form = new AlarmDetailsForm(alarm)) {
                    ShowDialogForm(form);
                }
            }
        }
        #endregion

        #region Protected Methods

        /// <summary>
        ///     Shows the given form as a dialog owned by this form.
        /// </summary>
        /// <param name="form">The <see cref="Form"/> to show.</param>
        /// <returns>The <see cref="DialogResult"/> of the dialog.</returns>
        protected DialogResult ShowDialogForm(Form form) {
            try {
                form.Owner = this;
                return form.ShowDialog();
            } catch (Exception ex) {
                TraceEx.WriteException(ex);
                return DialogResult.Cancel;
            }
        }

        #endregion

        #region Private Methods

        private void UpdateHeaderImage(IDataSourceAdapter dataSourceAdapter) {
            if (dataSourceAdapter is WebServiceAdapter) {
                c_headerPanel.Image = Properties.Resources.ImgServerMode;
                return;
            }
            if (dataSourceAdapter is SQLCompactAdapter) {
                c_headerPanel.Image = Properties.Resources.ImgLocalMode;
                return;
            }
            c_headerPanel.Image = null;
        }

        #endregion

        #region UI Event Handlers

        private void c_controlBox_CloseClick(object sender, EventArgs e) {
            OnCloseClick();
        }

        private void c_disposer_Disposing(bool disposing) {
            if (s_formStack.Count > 0) {
                s_formStack = new Stack<BaseForm>(s_formStack.Where(f => f != this).Reverse());
                if (s_formStack.Count == 0) {
                    if (disposing) {
                        if (s_dataSourceAdapterChangedConnection != null) {
                            s_dataSourceAdapterChangedConnection.Dispose();
                            s_dataSourceAdapterChangedConnection = null;
                        }
                        if (s_readIdConnection != null) {
                            s_readIdConnection.Dispose();
                            s_readIdConnection = null;
                        }
                        if (s_setAlarmCollectionConnection != null) {
                            s_setAlarmCollectionConnection.Dispose();
                            s_setAlarmCollectionConnection = null;
                        }
                        if (s_alarmCreatedConnection != null) {
                            s_alarmCreatedConnection.Dispose();
                            s_alarmCreatedConnection = null;
                        }
                    }
                }
            }
        }

        #endregion

        #region Private Static Event Handlers

        /// <summary>
        ///     Called when the current data source adapter has changed.
        /// </summary>
        private static void HandleDataSourceAdapterChanged(IDataSourceAdapter dataSourceAdapter) {
            if (dataSourceAdapter == null) {
                ICollection<NotificationEx> notifications = NotificationEx.GetAllNotifications();
                foreach (NotificationEx notification in notifications) {
                    notification.Dispose();
                }
            }
            foreach (BaseForm form in s_formStack) {
                form.OnDataSourceAdapterChanged(dataSourceAdapter);
            }
        }

        /// <summary>
        ///     Called when ID data has been read.
        /// </summary>
        private static void HandleReadId(string idData) {
            if (s_formStack.Count > 0) {
                BaseForm form = s_formStack.Peek();
                if (form is SearchBarcodeForm) {
                    BaseForm top = s_formStack.Peek();
                    s_formStack.Pop();
                    BaseForm previous = s_formStack.Peek();
                    s_formStack.Push(top);
                    if (previous != null) {
                        previous.OnReadId(idData);
                    }
                } else if (form != null && form.m_activated) {
                    form.OnReadId(idData);
                }
            }
        }

        /// <summary>
        ///     Called when a collection of alarms has been set.
        /// </summary>
        private static void HandleSetAlarmCollection(IList<Alarm> alarmCollection) {
            if (s_alarmNotificationEnabled && alarmCollection.Count > 0) {
                List<Alarm> alarms = new List<Alarm>(alarmCollection);
                alarms.Sort(new AlarmSortBySeverityAndTimeOccurred());
                IList<NotificationEx> notifications = NotificationEx.GetAllNotifications();
                int count = notifications.Count(n => n is AlarmNotificationEx);
                if (count < ALARM_NOTIFICATION_LIMIT) {
                    AlarmNotificationEx alarmNotification = CreateAlarmNotification(10, Properties.Resources.StrMultipleAlarms,
                        string.Format(Properties.Resources.StrMultipleAlarmsFormat, alarms.Count), alarms[0].Severity, null);
                    alarmNotification.Activate();
                } else if (count == ALARM_NOTIFICATION_LIMIT) {
                    AlarmNotificationEx alarmNotification = CreateAlarmNotification(10, Properties.Resources.StrMultipleAlarmNotifications,
                        Properties.Resources.StrMultipleAlarmNotificationLimit, alarms[0].Severity, null);
                    alarmNotification.Activate();
                }
            }
        }

        /// <summary>
        ///     Called when a new alarm has been created.
        /// </summary>
        private static void HandleAlarmCreated(Alarm alarm) {
            if (s_alarmNotificationEnabled) {
                IList<NotificationEx> notifications = NotificationEx.GetAllNotifications();
                int count = notifications.Count(n => n is AlarmNotificationEx);
                if (count < ALARM_NOTIFICATION_LIMIT) {
                    AlarmNotificationEx alarmNotification = CreateAlarmNotification(60, Properties.Resources.StrAlarm,
                        alarm.Description, alarm.Severity, alarm);
                    alarmNotification.Activate();
                } else if (count == ALARM_NOTIFICATION_LIMIT) {
                    AlarmNotificationEx alarmNotification = CreateAlarmNotification(10, Properties.Resources.StrMultipleAlarmNotifications,
                        Properties.Resources.StrMultipleAlarmNotificationLimit, alarm.Severity, null);
                    alarmNotification.Activate();
                }
            }
        }

        /// <summary>
        ///     Called when a user has select the View softkey.
        /// </summary>
        private static void ViewAlarmSoftKeyClick(object sender, EventArgs e) {
            AlarmNotificationEx alarmNotification = sender as AlarmNotificationEx;
            if (alarmNotification != null) {
                Alarm alarm = alarmNotification.Alarm;
                if (s_formStack.Count > 0) {
                    BaseForm form = s_formStack.Peek();
                    if (form != null) {
                        form.OnViewAlarm(alarm);
                    }
                }
            }
        }

        /// <summary>
        ///     Creates an <see cref="AlarmNotificationEx"/> instance.
        /// </summary>
        /// <param name="duration">The number of seconds the notification will be in view.</param>
        /// <param name="caption">The caption text for the notification.</param>
        /// <param name="text">The text for the notification.</param>
        /// <param name="severity">An <see cref="AlarmSeverity"/> that represents
        ///     the severity of the alarm.</param>
        /// <param name="alarm">An <see cref="Alarm"/> instance that contains the complete
        ///     alarm. May be null;</param>
        /// <returns>An instance of <see cref="AlarmNotificationEx"/>.</returns>
        private static AlarmNotificationEx CreateAlarmNotification(int duration, string caption, string text, AlarmSeverity severity, Alarm alarm) {
            AlarmNotificationEx alarmNotification = new AlarmNotificationEx();
            alarmNotification.TitleTime = false;
            alarmNotification.Spinners = false;
            alarmNotification.Critical = false;
            alarmNotification.Icon = UIHelpers.GetIconImage(severity);
            alarmNotification.InitialDuration = duration;
            alarmNotification.Caption = caption;
            alarmNotification.Text = text;
            alarmNotification.LeftSoftKey = s_alarmCloseSoftKey;
            alarmNotification.RightSoftKey = s_alarmViewSoftKey;
            alarmNotification.RightSoftKeyClick += ViewAlarmSoftKeyClick;
            alarmNotification.Alarm = alarm;
            return alarmNotification;
        }

        #endregion

        #region Nested Types

        /// <summary>
        ///     Extends a <see cref="NotificationEx"/> to contain an <see cref="Alarm"/>.
        /// </summary>
        protected class AlarmNotificationEx : NotificationEx {
            private Alarm m_alarm;

            /// <summary>
            ///     Gets or sets the <see cref="Alarm"/> of this notification.
            /// </summary>
            public Alarm Alarm {
                get { return m_alarm; }
                set { m_alarm = value; }
            }
        }

        /// <summary>
        ///     Event data for a request to open help.
        /// </summary>
        protected class OpenHelpEventArgs : EventArgs {
            private bool m_handled;

            /// <summary>
            ///     Gets or sets whether help has been opened.
            /// </summary>
            public bool Handled {
                get { return m_handled; }
                set { m_handled = value; }
            }
        }

        #endregion
    }
}
