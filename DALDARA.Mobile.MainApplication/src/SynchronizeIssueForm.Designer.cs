using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DALDARA.Mobile.Controls;

namespace DALDARA.Mobile.MainApplication
{
	partial class SynchronizeIssueForm
	{
		private IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(SynchronizeIssueForm));
			this.c_mnuMain = new MainMenu();
			this.c_mnuLeftBlank = new MenuItem();
			this.c_mnuSave = new MenuItem();
			this.c_txtIssues = new TextBoxEx();
			this.c_scrollIssues = new VerticalScrollBar();
			this.SuspendLayout();
			// 
			// c_mnuMain
			// 
			this.c_mnuMain.MenuItems.Add(this.c_mnuLeftBlank);
			this.c_mnuMain.MenuItems.Add(this.c_mnuSave);
			// 
			// c_mnuLeftBlank
			// 
			resources.ApplyResources(this.c_mnuLeftBlank, "c_mnuLeftBlank");
			// 
			// c_mnuSave
			// 
			resources.ApplyResources(this.c_mnuSave, "c_mnuSave");
			this.c_mnuSave.Click += new System.EventHandler(this.c_mnuSave_Click);
			// 
			// c_txtIssues
			// 
			resources.ApplyResources(this.c_txtIssues, "c_txtIssues");
			this.c_txtIssues.Name = "c_txtIssues";
			this.c_txtIssues.ReadOnly = true;
			this.c_txtIssues.VerticalScrollBar = this.c_scrollIssues;
			// 
			// c_scrollIssues
			// 
			resources.ApplyResources(this.c_scrollIssues, "c_scrollIssues");
			this.c_scrollIssues.Name = "c_scrollIssues";
			this.c_scrollIssues.TabStop = false;
			this.c_scrollIssues.Value = 0;
			// 
			// SynchronizeIssueForm
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.BackColor = Color.Gainsboro;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.c_txtIssues);
			this.Controls.Add(this.c_scrollIssues);
			this.Menu = this.c_mnuMain;
			this.Name = "SynchronizeIssueForm";
			this.Controls.SetChildIndex(this.c_scrollIssues, 0);
			this.Controls.SetChildIndex(this.c_txtIssues, 0);
			this.ResumeLayout(false);
		}

		private MainMenu c_mnuMain;
		private MenuItem c_mnuLeftBlank;
		private MenuItem c_mnuSave;
		private TextBoxEx c_txtIssues;
		private VerticalScrollBar c_scrollIssues;
	}
}
