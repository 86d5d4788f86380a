/*
 * Lets the user edit a rack equipment item's label and barcode. The constructor subscribes to the
 * item's update notification and fills the fields at once, so the title and text boxes follow
 * changes to the item until the form closes and the subscription is released. Scanned
 * identification data goes into whichever box has focus, with a prompt before a different value is
 * overwritten. On OK, a changed barcode is validated before the item is updated.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.Model;

namespace DALDARA.Mobile.MainApplication
{
	public class RackEquipmentEditForm : BaseForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu c_mnuMain;
		private System.Windows.Forms.MenuItem c_mnuLeftBlank;
		private System.Windows.Forms.MenuItem c_mnuOk;
		private System.Windows.Forms.Label c_lblName;
		private System.Windows.Forms.TextBox c_txtName;
		private System.Windows.Forms.Label c_lblBarcode;
		private System.Windows.Forms.TextBox c_txtBarcode;

		/// <summary>
		/// The item being edited; its Label and Barcode are the baseline the text boxes are
		/// compared against on OK.
		/// </summary>
		private Equipment m_rackEquipment;
		/// <summary>
		/// Subscription to the item's update notification; disposed in OnClosed so the item stops
		/// calling back into a closed form.
		/// </summary>
		private Connection<Equipment> m_rackEquipmentUpdatedConnection;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RackEquipmentEditForm));
			this.c_mnuMain = new System.Windows.Forms.MainMenu();
			this.c_mnuLeftBlank = new System.Windows.Forms.MenuItem();
			this.c_mnuOk = new System.Windows.Forms.MenuItem();
			this.c_lblName = new System.Windows.Forms.Label();
			this.c_txtName = new System.Windows.Forms.TextBox();
			this.c_lblBarcode = new System.Windows.Forms.Label();
			this.c_txtBarcode = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			//
			// c_mnuMain
			//
			this.c_mnuMain.MenuItems.Add(this.c_mnuLeftBlank);
			this.c_mnuMain.MenuItems.Add(this.c_mnuOk);
			//
			// c_mnuLeftBlank
			//
			resources.ApplyResources(this.c_mnuLeftBlank, "c_mnuLeftBlank");
			//
			// c_mnuOk
			//
			resources.ApplyResources(this.c_mnuOk, "c_mnuOk");
			this.c_mnuOk.Click += new System.EventHandler(this.c_mnuOk_Click);
			//
			// c_lblName
			//
			resources.ApplyResources(this.c_lblName, "c_lblName");
			this.c_lblName.Name = "c_lblName";
			//
			// c_txtName
			//
			resources.ApplyResources(this.c_txtName, "c_txtName");
			this.c_txtName.Name = "c_txtName";
			//
			// c_lblBarcode
			//
			resources.ApplyResources(this.c_lblBarcode, "c_lblBarcode");
			this.c_lblBarcode.Name = "c_lblBarcode";
			//
			// c_txtBarcode
			//
			resources.ApplyResources(this.c_txtBarcode, "c_txtBarcode");
			this.c_txtBarcode.Name = "c_txtBarcode";
			//
			// RackEquipmentEditForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.Gainsboro;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.c_txtName);
			this.Controls.Add(this.c_txtBarcode);
			this.Controls.Add(this.c_lblBarcode);
			this.Controls.Add(this.c_lblName);
			this.Menu = this.c_mnuMain;
			this.Name = "RackEquipmentIdentificationForm";
			this.Controls.SetChildIndex(this.c_lblName, 0);
			this.Controls.SetChildIndex(this.c_lblBarcode, 0);
			this.Controls.SetChildIndex(this.c_txtBarcode, 0);
			this.Controls.SetChildIndex(this.c_txtName, 0);
			this.ResumeLayout(false);
		}

		#endregion
		#region Member Functions

		public RackEquipmentEditForm(Equipment rackEquipment) : base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Set connections
			m_rackEquipment = rackEquipment;
			// The same handler serves both the initial fill and later refreshes.
			m_rackEquipmentUpdatedConnection = m_rackEquipment.OnUpdated.Connect(HandleEquipmentUpdated);

			// Load rack informations into edit form
			HandleEquipmentUpdated(m_rackEquipment);
		}
    
		protected override void OnClosed(EventArgs e)
		{	
			base.OnClosed(e);

			// Release connections
			if (m_rackEquipmentUpdatedConnection != null)
			{
				m_rackEquipmentUpdatedConnection.Dispose();
			}
		}

		protected override void OnOpenHelp(BaseForm.OpenHelpEventArgs e)
		{
			e.Handled = HelpManager.OpenHelp(HelpTopic.AssetManagement);
			base.OnOpenHelp(e);
		}

		/// <summary>
		/// A scanned value is used only by a focused box. Identical text is left alone, and an
		/// empty box is filled directly. Otherwise the user must confirm the overwrite, with No as
		/// the default button. If neither box has focus, the scan is ignored.
		/// </summary>
		protected override void OnReadId(string idData)
		{
			if (this.c_txtName.Focused)
			{
				if (this.c_txtName.Text == idData)
				{
					return;
				}
				else if (String.IsNullOrEmpty(this.c_txtName.Text))
				{
					this.c_txtName.Text = idData;
					return;
				}
				
				if (DialogResult.Yes == System.Windows.Forms.MessageBox.Show(Properties.Resources.StrOverwriteValue,
				                                                             Properties.Resources.StrMessageBoxHeader,
				                                                             MessageBoxButtons.YesNo,
				                                                             MessageBoxIcon.Question, 
				                                                             MessageBoxDefaultButton.Button2))
				{
					this.c_txtName.Text = idData;
				}
				return;
			}
      		
			if (this.c_txtBarcode.Focused)
			{
				if (this.c_txtBarcode.Text == idData)
				{
					return;
				}
				else if (String.IsNullOrEmpty(this.c_txtBarcode.Text))
				{
					this.c_txtBarcode.Text = idData;
					return;
				}

				if (DialogResult.Yes == System.Windows.Forms.MessageBox.Show(Properties.Resources.StrOverwriteValue,
				                                                             Properties.Resources.StrMessageBoxHeader,
				                                                             MessageBoxButtons.YesNo,
				                                                             MessageBoxIcon.Question, 
				                                                             MessageBoxDefaultButton.Button2))
				{
					this.c_txtBarcode.Text = idData;
				}
				return;
			}
		}
		#endregion
		#region private

		/// <summary>
		/// Reads the held item rather than the argument, and overwrites any unsaved edits in both
		/// boxes.
		/// </summary>
		private void HandleEquipmentUpdated(Equipment rackEquipment)
		{
			this.Text = string.Format(CultureInfo.CurrentCulture,
									  Properties.Resources.StrEditFormat, 
									  m_rackEquipment.DisplayName);
			
			this.c_txtName.Text = m_rackEquipment.Label;
			this.c_txtBarcode.Text = m_rackEquipment.Barcode;
		}

		private void c_mnuOk_Click(object sender, EventArgs e)
		{
			using(new WaitCursor())
			{
				// 入力値が有効なものかチェックしています。
				if(this.c_txtBarcode.Text != m_rackEquipment.Barcode && m_rackEquipment.IsValidBarcode(this.c_txtBarcode.Text) == false) 
				{
					// Reached only when the barcode text differs from the stored one and
					// IsValidBarcode rejects it; the form stays open and nothing is updated.
					System.Windows.Forms.MessageBox.Show(string.Format(CultureInfo.CurrentCulture,
					                                                   Properties.Resources.StrBarcodeExistsFormat, 
					                                                   this.c_txtBarcode.Text),
					                                     Properties.Resources.StrMessageBoxHeader,
					                                     MessageBoxButtons.OK,
					                                     MessageBoxIcon.Asterisk,
					                                     MessageBoxDefaultButton.Button1);
					return;
				}

				// Both values are sent if either one changed. For example, an unchanged name with
				// a new barcode still passes both to UpdateEquipment.
				if (this.c_txtName.Text != m_rackEquipment.Label || this.c_txtBarcode.Text != m_rackEquipment.Barcode)
				{
					m_rackEquipment.UpdateEquipment(this.c_txtName.Text, this.c_txtBarcode.Text);
				}
				
				// OK is set whether or not an update was made.
				this.DialogResult = DialogResult.OK;
			}
		}
		#endregion
	}
}
