using System;
using System.Globalization;
using System.Windows.Forms;
using DALDARA.Mobile.Controls;
using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.MainApplication.Properties;
using DALDARA.Mobile.Model;

namespace DALDARA.Mobile.MainApplication {
	/// <summary>
	/// This class defines the filter configure form for work orders.
	/// </summary>
	public partial class WorkOrderFilterForm : BaseForm {
		#region Fields

		/// <summary>
		/// This field holds the filter for the application.
		/// </summary>
		private WorkOrderFilter m_workOrderFilter;

		#endregion Fields

		#region Construction and Finalization

		/// <summary>
		/// Initializes a new instance of the WorkOrderFilterForm class.
		/// </summary>
		public WorkOrderFilterForm() {
			InitializeComponent();

			m_workOrderFilter = ModelFacade.WorkOrderContainer.WorkOrderFilter;
			c_txtMaxCount.Text = m_workOrderFilter.WorkOrderLimit.ToString(CultureInfo.CurrentCulture);
			c_txtAssignedTo.Text = m_workOrderFilter.AssignedTo;
			c_txtSummary.Text = m_workOrderFilter.Summary;

			c_chkPriorityHigh.Checked = m_workOrderFilter.Priority.High;
			c_chkPriorityMedium.Checked = m_workOrderFilter.Priority.Medium;
			c_chkPriorityLow.Checked = m_workOrderFilter.Priority.Low;

			c_chkStatusNotStarted.Checked = m_workOrderFilter.Status.NotStarted;
			c_chkStatusInProgress.Checked = m_workOrderFilter.Status.InProgress;
			c_chkStatusComplete.Checked = m_workOrderFilter.Status.Completed;
			c_chkStatusCanceled.Checked = m_workOrderFilter.Status.Canceled;

			c_chkDate.Checked = m_workOrderFilter.Date.Enabled;
			c_dateStartDate.Enabled = m_workOrderFilter.Date.Enabled;
			c_dateEndDate.Enabled = m_workOrderFilter.Date.Enabled;
			c_dateStartDate.Value = m_workOrderFilter.Date.StartDate;
			c_dateEndDate.Value = m_workOrderFilter.Date.EndDate;

			c_chkOrderNumber.Checked = m_workOrderFilter.OrderNumber.Enabled;
			c_txtOrderNumberStart.Enabled = m_workOrderFilter.OrderNumber.Enabled;
			c_txtOrderNumberEnd.Enabled = m_workOrderFilter.OrderNumber.Enabled;
			c_txtOrderNumberStart.Text = m_workOrderFilter.OrderNumber.StartOrderNumber.ToString(CultureInfo.CurrentCulture);
			c_txtOrderNumberEnd.Text = m_workOrderFilter.OrderNumber.EndOrderNumber.ToString(CultureInfo.CurrentCulture);
		}

		#endregion Construction and Finalization

		#region Overridden Methods

		/// <summary>
		/// Disposes of resources.
		/// </summary>
		/// <param name="disposing">A value indicating whether or not the resources should be disposed of.</param>
		protected override void Dispose(bool disposing) {
			// Condition - Dispose of the objects defined in the designer code.
			if (disposing && (components != null)) {
				// Dispose of the objects defined in the designer code.
				components.Dispose();
			}

			// Dispose of objects performed in a base method.
			base.Dispose(disposing);
		}

		/// <summary>
		/// This method opens the help for this form.
		/// </summary>
		/// <param name="e">The e.</param>
		protected override void OnOpenHelp(OpenHelpEventArgs e) {
			// Open the specific help file for this form.
			e.Handled = HelpManager.OpenHelp(HelpTopic.WorkOrders);
			base.OnOpenHelp(e);
		}

		/// <summary>
		/// Validates the priority and status selection.
		/// </summary>
		/// <returns>Result - Information if the selection is valid</returns>
		private bool ValidatePriorityAndStatusSelection() {
			// Verify the user has selected something
			return (c_chkPriorityHigh.Checked || c_chkPriorityMedium.Checked || c_chkPriorityLow.Checked) && (c_chkStatusNotStarted.Checked || c_chkStatusInProgress.Checked || c_chkStatusComplete.Checked || c_chkStatusCanceled.Checked);
		}
		#endregion Overridden Methods

		#region Event Handlers

		/// <summary>
		/// This method implements the event handler for the c_chkOrderNumber check state changed event
		/// </summary>
		/// <param name="sender">Source of the event</param>
		/// <param name="e">Event arguments</param>
		private void c_chkOrderNumber_CheckStateChanged(object sender, EventArgs e) {
			// Check state handling
			c_txtOrderNumberStart.Enabled = c_txtOrderNumberEnd.Enabled = c_chkOrderNumber.Checked;
		}
		/// <summary>
		/// This method implements the event handler for the c_chkDate check state changed event
		/// </summary>
		/// <param name="sender">Source of the event</param>
		/// <param name="e">Event arguments</param>
		private void c_chkDate_CheckStateChanged(object sender, EventArgs e) {
			// Check state handling
			c_dateStartDate.Enabled = c_dateEndDate.Enabled = c_chkDate.Checked;
		}

		/// <summary>
		/// This method implements the event handler for the c_mnuMore click event
		/// </summary>
		/// <param name="sender">Source of the event</param>
		/// <param name="e">Event arguments</param>
		private void c_mnuMore_Click(object sender, EventArgs e) {
			c_panelPage1.Visible = !c_panelPage1.Visible;
			c_panelPage2.Visible = !c_panelPage2.Visible;
		}

		/// <summary>
		/// This method implements the event handler for the c_txtMaxCount text changed event
		/// </summary>
		/// <param name="sender">Source of the event</param>
		/// <param name="e">Event arguments</param>
		private void c_txtMaxCount_TextChanged(object sender, EventArgs e) {
			if (string.IsNullOrEmpty(c_txtMaxCount.Text) || int.Parse(c_txtMaxCount.Text, CultureInfo.InvariantCulture) < 1) {
				c_txtMaxCount.Text = "1";
			} else if (int.Parse(c_txtMaxCount.Text, CultureInfo.InvariantCulture) > 1000) {
				c_txtMaxCount.Text = 1000.ToString(CultureInfo.CurrentCulture);
			}
		}

		/// <summary>
		/// This method implements the event handler for the c_txtMaxCount key press event
		/// </summary>
		/// <param name="sender">Source of the event</param>
		/// <param name="e">Key press event arguments</param>
		private void c_txtMaxCount_KeyPress(object sender, KeyPressEventArgs e) {
			// Check for numeric values
			e.Handled = !char.IsDigit(e.KeyChar) && e.KeyChar != (char)8;
		}

		/// <summary>
		/// This method implements the event handler for the c_txtOrderNumberStart text changed event
		/// </summary>
		/// <param name="sender">Source of the event</param>
		/// <param name="e">Event arguments</param>
		private void c_txtOrderNumberStart_TextChanged(object sender, EventArgs e) {
			// Validate the order start number
			if (string.IsNullOrEmpty(c_txtOrderNumberStart.Text)) {
				c_txtOrderNumberStart.Text = "0";
			}
		}

		/// <summary>
		/// This method implements the event handler for the c_txtOrderNumberEnd text changed event
		/// </summary>
		/// <param name="sender">Source of the event</param>
		/// <param name="e">Event arguments</param>
		private void c_txtOrderNumberEnd_TextChanged(object sender, EventArgs e) {
			// Validate the order end number
			if (string.IsNullOrEmpty(c_txtOrderNumberEnd.Text)) {
				c_txtOrderNumberEnd.Text = "0";
			}
		}

		/// <summary>
		/// This method implements the event handler for the c_txtOrderNumberStart key press event
		/// </summary>
		/// <param name="sender">Source of the event</param>
		/// <param name="e">Key press event arguments</param>
		private void c_txtOrderNumberStart_KeyPress(object sender, KeyPressEventArgs e) {
			// Check for numeric values
			e.Handled = !char.IsDigit(e.KeyChar) && e.KeyChar != (char)8;
		}

		/// <summary>
		/// This method implements the event handler for the c_txtOrderNumberEnd key press event
		/// </summary>
		/// <param name="sender">Source of the event</param>
		/// <param name="e">Key press event arguments</param>
		private void c_txtOrderNumberEnd_KeyPress(object sender, KeyPressEventArgs e) {
			// Check for numeric values
			e.Handled = !char.IsDigit(e.KeyChar) && e.KeyChar != (char)8;
		}

		/// <summary>
		/// This method implements the event handler for the c_chkPriority and c_chkStatus check state changed events
		/// Enables or disables the c_mnuOk menu item depending on the available selected priorities and status
		/// </summary>
		/// <param name="sender">Source of the event</param>
		/// <param name="e">Event arguments</param>
		private void c_chkPriorityAndStatus_CheckStateChanged(object sender, EventArgs e) {
			// Validate the selections
			c_mnuOk.Enabled = ValidatePriorityAndStatusSelection();
		}

		/// <summary>
		/// This method implements the event handler for the c_mnuOk click event
		/// </summary>
		/// <param name="sender">Source of the event</param>
		/// <param name="e">Event arguments</param>
		private void c_mnuOk_Click(object sender, EventArgs e) {
			// Click handling
			m_workOrderFilter.WorkOrderLimit = int.Parse(c_txtMaxCount.Text, CultureInfo.InvariantCulture);
			m_workOrderFilter.AssignedTo = c_txtAssignedTo.Text;
			m_workOrderFilter.Summary = c_txtSummary.Text;

			m_workOrderFilter.Priority.High = c_chkPriorityHigh.Checked;
			m_workOrderFilter.Priority.Medium = c_chkPriorityMedium.Checked;
			m_workOrderFilter.Priority.Low = c_chkPriorityLow.Checked;

			m_workOrderFilter.Status.NotStarted = c_chkStatusNotStarted.Checked;
			m_workOrderFilter.Status.InProgress = c_chkStatusInProgress.Checked;
			m_workOrderFilter.Status.Completed = c_chkStatusComplete.Checked;
			m_workOrderFilter.Status.Canceled = c_chkStatusCanceled.Checked;

			// Condition - Check for order number filter
			if (c_chkOrderNumber.Checked) {
				m_workOrderFilter.OrderNumber.StartOrderNumber = int.Parse(c_txtOrderNumberStart.Text, CultureInfo.InvariantCulture);
				m_workOrderFilter.OrderNumber.EndOrderNumber = int.Parse(c_txtOrderNumberEnd.Text, CultureInfo.InvariantCulture);
				m_workOrderFilter.OrderNumber.Enabled = true;

				// Condition - Start order > End order
				if (!m_workOrderFilter.OrderNumber.ValidateFilterSettings()) {
					// Display message
					MessageBox.Show(Resources.StrFilterErrorOrderSequence, Resources.StrMessageBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
					return;
				}
			} else {
				// Condition - Disabled
				m_workOrderFilter.OrderNumber.Enabled = false;
			}
			// Check for the date filter
			if (c_chkDate.Checked) {
				m_workOrderFilter.Date.StartDate = new DateTime(c_dateStartDate.Value.Year, c_dateStartDate.Value.Month, c_dateStartDate.Value.Day);
				m_workOrderFilter.Date.EndDate = new DateTime(c_dateEndDate.Value.Year, c_dateEndDate.Value.Month, c_dateEndDate.Value.Day);
				m_workOrderFilter.Date.Enabled = true;

				// Condition - The start date is after the end date
				if (!m_workOrderFilter.Date.ValidateFilterSettings()) {
					// Display Message
					MessageBox.Show(Resources.StrFilterErrorDate, Resources.StrMessageBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
					return;
				}
			} else {
				// Condition - Disabled
				m_workOrderFilter.Date.Enabled = false;
			}
			if (m_workOrderFilter.ValidateFilterSettings()) {
				Configurator configurator = new Configurator();
				configurator.SaveWorkOrderFilterSettings(m_workOrderFilter);

				ModelFacade.WorkOrderContainer.WorkOrderFilter = m_workOrderFilter;

				DialogResult = DialogResult.OK;
			}
		}
		#endregion Event Handlers
	}
}
