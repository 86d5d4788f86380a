/*
 * Collects a label and a barcode for a rack-equipment record that is being added, then passes that
 * record on to the catalog-property step. The constructor keeps the shared
 * AddMoveRackEquipmentRecord and titles the form with the model name of the catalog item. Scanned
 * IDs go into whichever text box has focus. The Next menu item refuses a barcode that already
 * belongs to floor or rack equipment. Otherwise it writes both values into the record and opens
 * AddRackEquipmentCatalogPropertyListForm, setting this form's result to OK only when that dialog
 * returns OK.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

using DALDARA.Mobile.Controls;
using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.Model;

namespace DALDARA.Mobile.MainApplication
{
	public class AddRackEquipmenEditForm : BaseForm
	{
		private System.ComponentModel.IContainer components = null;


		public AddRackEquipmenEditForm(AddMoveRackEquipmentRecord addRackEquipmentRecord)
		{
			InitializeComponent();

			m_addRackEquipmentRecord = addRackEquipmentRecord;

			Text = String.Format(CultureInfo.CurrentCulture, Properties.Resources.StrEditFormat, m_addRackEquipmentRecord.CatalogItemToAdd.ModelName);
		}

		/// <summary>
		/// Reads and writes the barcode box directly, so a value set before showing appears as
		/// prefilled text and still goes through the duplicate check on Next.
		/// </summary>
		public String Barcode
		{
			get { return c_txtBarcode.Text; }
			set { c_txtBarcode.Text = value; }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		protected override void OnOpenHelp(OpenHelpEventArgs e)
		{
			e.Handled = HelpManager.OpenHelp(HelpTopic.AddEquipment);

			base.OnOpenHelp(e);
		}

		/// <summary>
		/// A scan fills only the focused box and is ignored when neither has focus. An identical
		/// value does nothing and an empty box takes the scan at once. Replacing existing text
		/// needs a Yes, and No is the default button.
		/// </summary>
		protected override void OnReadId(String idData)
		{
			if (c_txtName.Focused == true)
			{
				if (c_txtName.Text == idData)
				{
					return;
				}

				if (String.IsNullOrEmpty(c_txtName.Text) == true)
				{
					c_txtName.Text = idData;
				}
				else
				{
					if (DialogResult.Yes == MessageBox.Show(Properties.Resources.StrOverwriteValue, Properties.Resources.StrMessageBoxHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
					{
						c_txtName.Text = idData;
					}
				}
			}
			else if (c_txtBarcode.Focused == true)
			{
				if (c_txtBarcode.Text == idData)
				{
					return;
				}

				if (String.IsNullOrEmpty(c_txtBarcode.Text) == true)
				{
					c_txtBarcode.Text = idData;
				}
				else
				{
					if (DialogResult.Yes == MessageBox.Show(Properties.Resources.StrOverwriteValue, Properties.Resources.StrMessageBoxHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
					{
						c_txtBarcode.Text = idData;
					}
				}
			}
		}

		/// <summary>
		/// Both equipment kinds are checked, so a barcode used by either one stops the step and
		/// leaves the record untouched.
		/// </summary>
		private void c_mnuNext_Click(object sender, EventArgs e)
		{
			using (new WaitCursor())
			{
				FloorEquipment floorEquipment = ModelFacade.GetFloorEquipmentByBarcode(c_txtBarcode.Text);
				RackEquipment rackEquipment = ModelFacade.GetRackEquipmentByBarcode(c_txtBarcode.Text);

				if (floorEquipment != null || rackEquipment != null)
				{
					MessageBox.Show(
						String.Format(CultureInfo.CurrentCulture, Properties.Resources.StrBarcodeExistsFormat, c_txtBarcode.Text),
						Properties.Resources.StrMessageBoxHeader,
						MessageBoxButtons.OK,
						MessageBoxIcon.Information,
						MessageBoxDefaultButton.Button1);

					return;
				}
			}

			// The record is written only after the check passes, so the next form sees exactly
			// what was entered here.
			m_addRackEquipmentRecord.Label = c_txtName.Text;
			m_addRackEquipmentRecord.Barcode = c_txtBarcode.Text;

			// The next form gets the same record instance and is disposed on return, whatever its
			// result.
			using (AddRackEquipmentCatalogPropertyListForm catalogPropertyListForm = new AddRackEquipmentCatalogPropertyListForm(m_addRackEquipmentRecord))
			{
				if (ShowDialogForm(catalogPropertyListForm) == DialogResult.OK)
				{
					DialogResult = DialogResult.OK;
				}
			}
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddRackEquipmenEditForm));
			this.c_txtName = new System.Windows.Forms.TextBox();
			this.c_txtBarcode = new System.Windows.Forms.TextBox();
			this.c_lblBarcode = new System.Windows.Forms.Label();
			this.c_lblName = new System.Windows.Forms.Label();
			this.c_mnuMain = new System.Windows.Forms.MainMenu();
			this.c_mnuLeftBlank = new System.Windows.Forms.MenuItem();
			this.c_mnuNext = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// c_txtName
			// 
			resources.ApplyResources(this.c_txtName, "c_txtName");
			this.c_txtName.Name = "c_txtName";
			// 
			// c_txtBarcode
			// 
			resources.ApplyResources(this.c_txtBarcode, "c_txtBarcode");
			this.c_txtBarcode.Name = "c_txtBarcode";
			// 
			// c_lblBarcode
			// 
			resources.ApplyResources(this.c_lblBarcode, "c_lblBarcode");
			this.c_lblBarcode.Name = "c_lblBarcode";
			// 
			// c_lblName
			// 
			resources.ApplyResources(this.c_lblName, "c_lblName");
			this.c_lblName.Name = "c_lblName";
			// 
			// c_mnuMain
			// 
			this.c_mnuMain.MenuItems.Add(this.c_mnuLeftBlank);
			this.c_mnuMain.MenuItems.Add(this.c_mnuNext);
			// 
			// c_mnuLeftBlank
			// 
			resources.ApplyResources(this.c_mnuLeftBlank, "c_mnuLeftBlank");
			// 
			// c_mnuNext
			// 
			resources.ApplyResources(this.c_mnuNext, "c_mnuNext");
			this.c_mnuNext.Click += new System.EventHandler(this.c_mnuNext_Click);
			// 
			// AddRackEquipmenEditForm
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
			this.Name = "AddRackEquipmentIdentificationForm";
			this.Controls.SetChildIndex(this.c_lblName, 0);
			this.Controls.SetChildIndex(this.c_lblBarcode, 0);
			this.Controls.SetChildIndex(this.c_txtBarcode, 0);
			this.Controls.SetChildIndex(this.c_txtName, 0);
			this.ResumeLayout(false);

		}

		private System.Windows.Forms.TextBox c_txtName;
		private System.Windows.Forms.TextBox c_txtBarcode;
		private System.Windows.Forms.Label c_lblBarcode;
		private System.Windows.Forms.Label c_lblName;
		private System.Windows.Forms.MainMenu c_mnuMain;
		private System.Windows.Forms.MenuItem c_mnuLeftBlank;
		private System.Windows.Forms.MenuItem c_mnuNext;


		/// <summary>
		/// The record shared with the following step, set once in the constructor.
		/// </summary>
		private AddMoveRackEquipmentRecord m_addRackEquipmentRecord = null;
	}
}
