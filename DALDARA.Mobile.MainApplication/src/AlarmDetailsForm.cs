/*
 * Shows one alarm's details on two panels and keeps them current by subscribing to the alarm's
 * update signal; it also offers navigation to the alarm's device or equipment. The connection
 * returned by OnUpdated.Connect is kept in m_updatedConnection. It is disposed when the form
 * closes or when OnViewAlarm swaps in another alarm, so only the held alarm refreshes the fields.
 * Each activation disposes pending alarm notifications that carry the same identifier. The context
 * menu enables the equipment item only for a named equipment type with a non-empty id, and the
 * equipment handler picks which detail form to open from that type.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;
using DALDARA.Mobile.Controls;
using DALDARA.Mobile.Model;
using DALDARA.Mobile.Foundation;


namespace DALDARA.Mobile.MainApplication
{
    /// <summary>
    ///     The <see cref="AlarmDetailsForm"/> class.
    /// </summary>
	public partial class AlarmDetailsForm : BaseForm
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="AlarmDetailsForm" /> class.
        /// </summary>
        /// <param name="alarm">The alarm.</param>
        public AlarmDetailsForm( Alarm alarm )
		{
            InitializeComponent();
            m_alarm = alarm;
            // Connects before the first fill so that later changes to the alarm refresh the
            // fields; the connection is released in OnClosed or replaced in OnViewAlarm.
            m_updatedConnection = m_alarm.OnUpdated.Connect( HandleAlarmUpdated );
            // Fills the controls straight away rather than waiting for an update.
            HandleAlarmUpdated(m_alarm);
		}

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);

            // Runs on every activation, so each time the user returns to this form, notifications
            // about the displayed alarm are dismissed.
            RemoveRelatedAlarmNotifications();
        }

        /// <summary>
        /// See <see cref="Form.OnClosed" />.
        /// </summary>
        /// <param name="e">The event args.</param>
        protected override void OnClosed( EventArgs e )
        {
            base.OnClosed( e );

            // The null check keeps closing harmless if no connection is held.
            if(m_updatedConnection != null)
            {
                m_updatedConnection.Dispose();
            }
        }

        /// <summary>
        ///     See <see cref="BaseForm.OnOpenHelp" />.
        /// </summary>
        /// <param name="e">The event args.</param>
        protected override void OnOpenHelp(BaseForm.OpenHelpEventArgs e)
        {
            e.Handled = HelpManager.OpenHelp(HelpTopic.Alarms);
            base.OnOpenHelp(e);
        }

        /// <summary>
        ///     See <see cref="BaseForm.OnViewAlarm" />.
        /// </summary>
        /// <param name="alarm">The alarm.</param>
        protected override void OnViewAlarm(Alarm alarm)
        {
            // A null alarm leaves nothing to show: a dialog owned by AlarmListForm simply cancels,
            // while any other owner asks the user to close it.
            if (alarm == null)
            {
                if (Owner is AlarmListForm)
                {
                    DialogResult = DialogResult.Cancel;
                }
                else
                {
                    MessageBox.Show(Properties.Resources.StrPleaseCloseAlarmDetails, Properties.Resources.StrMessageBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
            }
            else
            {
                // Releases the subscription to the previous alarm before replacing it, so that
                // alarm's updates stop triggering repaints of this form.
                if (m_updatedConnection != null)
                {
                    m_updatedConnection.Dispose();
                }

                m_alarm = alarm;
                m_updatedConnection = m_alarm.OnUpdated.Connect( HandleAlarmUpdated );

                HandleAlarmUpdated(m_alarm);
            }
        }

        /// <summary>
        ///     Handles the alarm updated notification.
        /// </summary>
        /// <param name="alarm">The abstract alarm.</param>
        void HandleAlarmUpdated ( Alarm alarm )
        {
            // Reads m_alarm rather than the argument, so whatever raised the update, the fields
            // always show the alarm currently held.
            c_txtSeverity.Text = SeverityToString(m_alarm.Severity);
            c_txtSensor.Text =  m_alarm.SensorId;
            c_txtOccurred.Text = m_alarm.TimeOccurred.ToString ( CultureInfo.CurrentCulture );
            // The resolved time is shown only in the Resolved state; every other state shows the
            // not-resolved text.
            c_txtResolved.Text = m_alarm.State == AlarmState.Resolved ? m_alarm.TimeResolved.ToString( CultureInfo.CurrentCulture ) : Properties.Resources.StrNotResolved;
            c_txtDescription.Text = m_alarm.Description;
            c_txtRecommendedAction.Text = m_alarm.RecommendedAction;
        }

        /// <summary>
        ///     Removes the alarm notifications related to this alarm.
        /// </summary>
        private void RemoveRelatedAlarmNotifications()
        {
            // Matches notifications by alarm identifier and skips those that are not alarm
            // notifications or carry no alarm.
            IList<NotificationEx> notificationList = NotificationEx.GetAllNotifications();
            foreach ( NotificationEx notification in notificationList)
            {
                AlarmNotificationEx alarmNotification = notification as AlarmNotificationEx;
                if(alarmNotification != null && alarmNotification.Alarm != null && m_alarm.Identifier == alarmNotification.Alarm.Identifier)
                {
                    alarmNotification.Dispose();
                }
            }
        }

        /// <summary>
        /// Maps each severity to its localized text; any severity not listed yields an empty
        /// string.
        /// </summary>
        private static string SeverityToString ( AlarmSeverity alarmServerity )
        {
            switch ( alarmServerity )
            {
                case AlarmSeverity.Error:
                    return Properties.Resources.StrError;
                case AlarmSeverity.Failure:
                    return Properties.Resources.StrFailure;
                case AlarmSeverity.Critical:
                    return Properties.Resources.StrCritical;
                case AlarmSeverity.Warning:
                    return Properties.Resources.StrWarning;
                case AlarmSeverity.Informational:
                    return Properties.Resources.StrInformational;
                default:
                    return string.Empty;
            }
        }

		void c_mnuMore_Click(object sender, EventArgs e)
		{
			// Flipping both flags swaps the visible page, provided exactly one panel is visible at
			// the time.
			c_panelPage1.Visible = !c_panelPage1.Visible;
			c_panelPage2.Visible = !c_panelPage2.Visible;
		}

		void c_mnuGoToDevice_Click(object sender, EventArgs e)
		{
			Device device = null;
			// The lookup runs inside the WaitCursor scope, so the cursor is restored before the
			// dialog opens.
			using ( new WaitCursor() )
			{
				device = m_alarm.GetDevice();
			}

			// When no device is found, the menu item does nothing.
			if ( device != null )
			{
				using (
					DeviceDetailsForm dialog = new DeviceDetailsForm( device ) )
				{
					ShowDialogForm( dialog );
				}
			}
		}

        void c_mnuGoToEquipment_Click(object sender, EventArgs e)
        {
            // Each branch needs both its equipment type and a non-empty id, the same test the
            // context menu uses to enable this item; type None or an empty id falls through every
            // branch and does nothing.
            if (m_alarm.AlarmEquipmentType == AlarmEquipmentType.RackEquipmentContainer && m_alarm.EquipmentId != Guid.Empty)
            {
                //get the rack container
                RackEquipment equipmentContainer = null;
                using (new WaitCursor())
                {
                    equipmentContainer = m_alarm.GetRackEquipmentContainer();
                }

                if (equipmentContainer != null)
                {
                    // Equipment in a store room is opened with null in place of the parent floor
                    // equipment; elsewhere the floor equipment is looked up and passed.
                    if (equipmentContainer.GetParentRoom().RoomType == RoomType.StoreRoom)
                    {
                        using (RackEquipmentDetailsForm dialog = 
                            new RackEquipmentDetailsForm( equipmentContainer, null, equipmentContainer.GetParentRoom() ))
                        {
                            ShowDialogForm(dialog);
                        }
                    }
                    else
                    {
                        using( RackEquipmentDetailsForm dialog = 
                            new RackEquipmentDetailsForm(equipmentContainer, 
                        equipmentContainer.GetParentFloorEquipment(), equipmentContainer.GetParentRoom() ) )
                        {
                            ShowDialogForm(dialog);
                        }
                    }
                }
            }
            else if (m_alarm.AlarmEquipmentType == AlarmEquipmentType.RackEquipment && m_alarm.EquipmentId != Guid.Empty)
            {
                RackEquipment rackEquipment = null;
                using (new WaitCursor())
                {
                    rackEquipment = m_alarm.GetRackEquipment();
                }

                if (rackEquipment != null)
                {
                    // Rack equipment follows the same store-room rule as the container branch
                    // above.
                    Room fixedRoom = rackEquipment.GetParentRoom();
                    if (fixedRoom.RoomType == RoomType.StoreRoom)
                    {
                        using( RackEquipmentDetailsForm dialog = new RackEquipmentDetailsForm( rackEquipment, null, fixedRoom ) )
                        {
                            ShowDialogForm(dialog);
                        }
                    }
                    else
                    {
                        using( RackEquipmentDetailsForm dialog = new RackEquipmentDetailsForm(rackEquipment, rackEquipment.GetParentFloorEquipment(), rackEquipment.GetParentRoom() ) )
                        {
                            ShowDialogForm(dialog);
                        }
                    }
                }
            }
            else if (m_alarm.AlarmEquipmentType == AlarmEquipmentType.FloorEquipment && m_alarm.EquipmentId != Guid.Empty)
            {
                FloorEquipment floorEquipment = null;
                using (new WaitCursor())
                {
                    floorEquipment = m_alarm.GetFloorEquipment();
                }

                if (floorEquipment != null)
                {
                    // Floor equipment needs only its room, so there is no store-room distinction
                    // here.
                    using( FloorEquipmentDetailsForm dialog = new FloorEquipmentDetailsForm(floorEquipment, floorEquipment.GetParentRoom() ) )
                    {
                        ShowDialogForm(dialog);
                    }
                }
            }
            else if (m_alarm.AlarmEquipmentType == AlarmEquipmentType.Blade && m_alarm.EquipmentId != Guid.Empty)
            {
                RackEquipmentContainerItem rackEquipmentContainerItem = null;
                using (new WaitCursor())
                {
                    rackEquipmentContainerItem = m_alarm.GetBlade();
                }
                
                if (rackEquipmentContainerItem != null)
                {
                    Room room = rackEquipmentContainerItem.GetParentRoom();
                    // A blade in a store room gets null for both enclosure and floor equipment;
                    // elsewhere both are looked up from the blade.
                    if( room.RoomType == RoomType.StoreRoom )
                    {
                        using (RackEquipmentContainerItemDetailsForm dialog = new RackEquipmentContainerItemDetailsForm(rackEquipmentContainerItem, null, null, room))
                        {
                            ShowDialogForm(dialog);
                        }
                    }
                    else
                    {
                        using (RackEquipmentContainerItemDetailsForm dialog = new RackEquipmentContainerItemDetailsForm(rackEquipmentContainerItem, rackEquipmentContainerItem.GetEnclosure(), rackEquipmentContainerItem.GetParentFloorEquipment(), rackEquipmentContainerItem.GetParentRoom()))
                        {
                            ShowDialogForm(dialog);
                        }
                    }
                }
            }
        }

		void c_mnuMenu_Click(object sender, EventArgs e)
		{
			// Opens the context menu anchored at the form's lower right.
			c_mnuContextMenu.Show( this, ContextLocation.LowerRight );
		}

		void c_mnuContextMenu_Popup(object sender, EventArgs e)
		{
			// Evaluated on each popup, so the item follows the alarm currently held, including one
			// swapped in by OnViewAlarm.
			c_mnuEquipment.Enabled = ( m_alarm.AlarmEquipmentType != AlarmEquipmentType.None ) && ( m_alarm.EquipmentId != Guid.Empty );
		}

        /// <summary>
        /// The displayed alarm, replaced only by OnViewAlarm, and its update subscription, which
        /// must be disposed whenever the alarm changes or the form closes.
        /// </summary>
        private Alarm m_alarm;
        private Connection<Alarm> m_updatedConnection;
    }
}
