namespace DALDARA.Mobile.MainApplication {
	partial class WorkOrderFilterForm {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkOrderFilterForm));
			this.c_mnuMain = new System.Windows.Forms.MainMenu();
			this.c_mnuMore = new System.Windows.Forms.MenuItem();
			this.c_mnuOk = new System.Windows.Forms.MenuItem();
			this.c_panelPage1 = new System.Windows.Forms.Panel();
			this.c_lblNote1 = new System.Windows.Forms.Label();
			this.c_groupDate = new DALDARA.Mobile.Controls.GroupContainer();
			this.c_dateEndDate = new System.Windows.Forms.DateTimePicker();
			this.c_lblDateSeperator = new System.Windows.Forms.Label();
			this.c_dateStartDate = new System.Windows.Forms.DateTimePicker();
			this.c_chkDate = new DALDARA.Mobile.Controls.CheckButton();
			this.c_txtSummary = new System.Windows.Forms.TextBox();
			this.c_groupOrderNumber = new DALDARA.Mobile.Controls.GroupContainer();
			this.c_lblOrderNumberSeperator = new System.Windows.Forms.Label();
			this.c_txtOrderNumberEnd = new System.Windows.Forms.TextBox();
			this.c_txtOrderNumberStart = new System.Windows.Forms.TextBox();
			this.c_chkOrderNumber = new DALDARA.Mobile.Controls.CheckButton();
			this.c_lblSummary = new System.Windows.Forms.Label();
			this.c_panelPage2 = new System.Windows.Forms.Panel();
			this.c_lblNote2 = new System.Windows.Forms.Label();
			this.c_groupStatus = new DALDARA.Mobile.Controls.GroupContainer();
			this.c_chkStatusCanceled = new DALDARA.Mobile.Controls.CheckButton();
			this.c_chkStatusComplete = new DALDARA.Mobile.Controls.CheckButton();
			this.c_chkStatusInProgress = new DALDARA.Mobile.Controls.CheckButton();
			this.c_chkStatusNotStarted = new DALDARA.Mobile.Controls.CheckButton();
			this.c_groupPriority = new DALDARA.Mobile.Controls.GroupContainer();
			this.c_chkPriorityLow = new DALDARA.Mobile.Controls.CheckButton();
			this.c_chkPriorityMedium = new DALDARA.Mobile.Controls.CheckButton();
			this.c_chkPriorityHigh = new DALDARA.Mobile.Controls.CheckButton();
			this.c_txtAssignedTo = new System.Windows.Forms.TextBox();
			this.c_txtMaxCount = new System.Windows.Forms.TextBox();
			this.c_lblMaxCount = new System.Windows.Forms.Label();
			this.c_lblAssignedTo = new System.Windows.Forms.Label();
			this.c_panelPage1.SuspendLayout();
			this.c_groupDate.SuspendLayout();
			this.c_groupOrderNumber.SuspendLayout();
			this.c_panelPage2.SuspendLayout();
			this.c_groupStatus.SuspendLayout();
			this.c_groupPriority.SuspendLayout();
			this.SuspendLayout();
			// 
			// c_mnuMain
			// 
			this.c_mnuMain.MenuItems.Add(this.c_mnuMore);
			this.c_mnuMain.MenuItems.Add(this.c_mnuOk);
			// 
			// c_mnuMore
			// 
			resources.ApplyResources(this.c_mnuMore, "c_mnuMore");
			this.c_mnuMore.Click += new System.EventHandler(this.c_mnuMore_Click);
			// 
			// c_mnuOk
			// 
			resources.ApplyResources(this.c_mnuOk, "c_mnuOk");
			this.c_mnuOk.Click += new System.EventHandler(this.c_mnuOk_Click);
			// 
			// c_panelPage1
			// 
			resources.ApplyResources(this.c_panelPage1, "c_panelPage1");
			this.c_panelPage1.BackColor = System.Drawing.Color.Gainsboro;
			this.c_panelPage1.Controls.Add(this.c_lblNote1);
			this.c_panelPage1.Controls.Add(this.c_groupDate);
			this.c_panelPage1.Controls.Add(this.c_txtSummary);
			this.c_panelPage1.Controls.Add(this.c_groupOrderNumber);
			this.c_panelPage1.Controls.Add(this.c_lblSummary);
			this.c_panelPage1.Name = "c_panelPage1";
			// 
			// c_lblNote1
			// 
			resources.ApplyResources(this.c_lblNote1, "c_lblNote1");
			this.c_lblNote1.Name = "c_lblNote1";
			// 
			// c_groupDate
			// 
			resources.ApplyResources(this.c_groupDate, "c_groupDate");
			this.c_groupDate.Controls.Add(this.c_dateEndDate);
			this.c_groupDate.Controls.Add(this.c_lblDateSeperator);
			this.c_groupDate.Controls.Add(this.c_dateStartDate);
			this.c_groupDate.Controls.Add(this.c_chkDate);
			this.c_groupDate.Name = "c_groupDate";
			this.c_groupDate.TabStop = false;
			// 
			// c_dateEndDate
			// 
			resources.ApplyResources(this.c_dateEndDate, "c_dateEndDate");
			this.c_dateEndDate.CustomFormat = null;
			this.c_dateEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.c_dateEndDate.MaxDate = new System.DateTime(2069, 12, 31, 0, 0, 0, 0);
			this.c_dateEndDate.MinDate = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
			this.c_dateEndDate.Name = "c_dateEndDate";
			// 
			// c_lblDateSeperator
			// 
			resources.ApplyResources(this.c_lblDateSeperator, "c_lblDateSeperator");
			this.c_lblDateSeperator.Name = "c_lblDateSeperator";
			// 
			// c_dateStartDate
			// 
			resources.ApplyResources(this.c_dateStartDate, "c_dateStartDate");
			this.c_dateStartDate.CustomFormat = null;
			this.c_dateStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.c_dateStartDate.MaxDate = new System.DateTime(2069, 12, 31, 0, 0, 0, 0);
			this.c_dateStartDate.MinDate = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
			this.c_dateStartDate.Name = "c_dateStartDate";
			// 
			// c_chkDate
			// 
			resources.ApplyResources(this.c_chkDate, "c_chkDate");
			this.c_chkDate.Checked = false;
			this.c_chkDate.Name = "c_chkDate";
			this.c_chkDate.TabStop = false;
			this.c_chkDate.CheckStateChanged += new System.EventHandler(this.c_chkDate_CheckStateChanged);
			// 
			// c_txtSummary
			// 
			resources.ApplyResources(this.c_txtSummary, "c_txtSummary");
			this.c_txtSummary.Name = "c_txtSummary";
			// 
			// c_groupOrderNumber
			// 
			resources.ApplyResources(this.c_groupOrderNumber, "c_groupOrderNumber");
			this.c_groupOrderNumber.Controls.Add(this.c_lblOrderNumberSeperator);
			this.c_groupOrderNumber.Controls.Add(this.c_txtOrderNumberEnd);
			this.c_groupOrderNumber.Controls.Add(this.c_txtOrderNumberStart);
			this.c_groupOrderNumber.Controls.Add(this.c_chkOrderNumber);
			this.c_groupOrderNumber.Name = "c_groupOrderNumber";
			this.c_groupOrderNumber.TabStop = false;
			// 
			// c_lblOrderNumberSeperator
			// 
			resources.ApplyResources(this.c_lblOrderNumberSeperator, "c_lblOrderNumberSeperator");
			this.c_lblOrderNumberSeperator.Name = "c_lblOrderNumberSeperator";
			// 
			// c_txtOrderNumberEnd
			// 
			resources.ApplyResources(this.c_txtOrderNumberEnd, "c_txtOrderNumberEnd");
			this.c_txtOrderNumberEnd.Name = "c_txtOrderNumberEnd";
			this.c_txtOrderNumberEnd.TextChanged += new System.EventHandler(this.c_txtOrderNumberEnd_TextChanged);
			this.c_txtOrderNumberEnd.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.c_txtOrderNumberEnd_KeyPress);
			// 
			// c_txtOrderNumberStart
			// 
			resources.ApplyResources(this.c_txtOrderNumberStart, "c_txtOrderNumberStart");
			this.c_txtOrderNumberStart.Name = "c_txtOrderNumberStart";
			this.c_txtOrderNumberStart.TextChanged += new System.EventHandler(this.c_txtOrderNumberStart_TextChanged);
			this.c_txtOrderNumberStart.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.c_txtOrderNumberStart_KeyPress);
			// 
			// c_chkOrderNumber
			// 
			resources.ApplyResources(this.c_chkOrderNumber, "c_chkOrderNumber");
			this.c_chkOrderNumber.Checked = false;
			this.c_chkOrderNumber.Name = "c_chkOrderNumber";
			this.c_chkOrderNumber.TabStop = false;
			this.c_chkOrderNumber.CheckStateChanged += new System.EventHandler(this.c_chkOrderNumber_CheckStateChanged);
			// 
			// c_lblSummary
			// 
			resources.ApplyResources(this.c_lblSummary, "c_lblSummary");
			this.c_lblSummary.Name = "c_lblSummary";
			// 
			// c_panelPage2
			// 
			resources.ApplyResources(this.c_panelPage2, "c_panelPage2");
			this.c_panelPage2.BackColor = System.Drawing.Color.Gainsboro;
			this.c_panelPage2.Controls.Add(this.c_lblNote2);
			this.c_panelPage2.Controls.Add(this.c_groupStatus);
			this.c_panelPage2.Controls.Add(this.c_groupPriority);
			this.c_panelPage2.Controls.Add(this.c_txtAssignedTo);
			this.c_panelPage2.Controls.Add(this.c_txtMaxCount);
			this.c_panelPage2.Controls.Add(this.c_lblMaxCount);
			this.c_panelPage2.Controls.Add(this.c_lblAssignedTo);
			this.c_panelPage2.Name = "c_panelPage2";
			// 
			// c_lblNote2
			// 
			resources.ApplyResources(this.c_lblNote2, "c_lblNote2");
			this.c_lblNote2.Name = "c_lblNote2";
			// 
			// c_groupStatus
			// 
			resources.ApplyResources(this.c_groupStatus, "c_groupStatus");
			this.c_groupStatus.Controls.Add(this.c_chkStatusCanceled);
			this.c_groupStatus.Controls.Add(this.c_chkStatusComplete);
			this.c_groupStatus.Controls.Add(this.c_chkStatusInProgress);
			this.c_groupStatus.Controls.Add(this.c_chkStatusNotStarted);
			this.c_groupStatus.Name = "c_groupStatus";
			this.c_groupStatus.TabStop = false;
			// 
			// c_chkStatusCanceled
			// 
			resources.ApplyResources(this.c_chkStatusCanceled, "c_chkStatusCanceled");
			this.c_chkStatusCanceled.Checked = false;
			this.c_chkStatusCanceled.Name = "c_chkStatusCanceled";
			this.c_chkStatusCanceled.TabStop = false;
			this.c_chkStatusCanceled.CheckStateChanged += new System.EventHandler(this.c_chkPriorityAndStatus_CheckStateChanged);
			// 
			// c_chkStatusComplete
			// 
			resources.ApplyResources(this.c_chkStatusComplete, "c_chkStatusComplete");
			this.c_chkStatusComplete.Checked = false;
			this.c_chkStatusComplete.Name = "c_chkStatusComplete";
			this.c_chkStatusComplete.TabStop = false;
			this.c_chkStatusComplete.CheckStateChanged += new System.EventHandler(this.c_chkPriorityAndStatus_CheckStateChanged);
			// 
			// c_chkStatusInProgress
			// 
			resources.ApplyResources(this.c_chkStatusInProgress, "c_chkStatusInProgress");
			this.c_chkStatusInProgress.Checked = false;
			this.c_chkStatusInProgress.Name = "c_chkStatusInProgress";
			this.c_chkStatusInProgress.TabStop = false;
			this.c_chkStatusInProgress.CheckStateChanged += new System.EventHandler(this.c_chkPriorityAndStatus_CheckStateChanged);
			// 
			// c_chkStatusNotStarted
			// 
			resources.ApplyResources(this.c_chkStatusNotStarted, "c_chkStatusNotStarted");
			this.c_chkStatusNotStarted.Checked = false;
			this.c_chkStatusNotStarted.Name = "c_chkStatusNotStarted";
			this.c_chkStatusNotStarted.TabStop = false;
			this.c_chkStatusNotStarted.CheckStateChanged += new System.EventHandler(this.c_chkPriorityAndStatus_CheckStateChanged);
			// 
			// c_groupPriority
			// 
			resources.ApplyResources(this.c_groupPriority, "c_groupPriority");
			this.c_groupPriority.Controls.Add(this.c_chkPriorityLow);
			this.c_groupPriority.Controls.Add(this.c_chkPriorityMedium);
			this.c_groupPriority.Controls.Add(this.c_chkPriorityHigh);
			this.c_groupPriority.Name = "c_groupPriority";
			this.c_groupPriority.TabStop = false;
			// 
			// c_chkPriorityLow
			// 
			resources.ApplyResources(this.c_chkPriorityLow, "c_chkPriorityLow");
			this.c_chkPriorityLow.Checked = false;
			this.c_chkPriorityLow.Name = "c_chkPriorityLow";
			this.c_chkPriorityLow.TabStop = false;
			this.c_chkPriorityLow.CheckStateChanged += new System.EventHandler(this.c_chkPriorityAndStatus_CheckStateChanged);
			// 
			// c_chkPriorityMedium
			// 
			resources.ApplyResources(this.c_chkPriorityMedium, "c_chkPriorityMedium");
			this.c_chkPriorityMedium.Checked = false;
			this.c_chkPriorityMedium.Name = "c_chkPriorityMedium";
			this.c_chkPriorityMedium.TabStop = false;
			this.c_chkPriorityMedium.CheckStateChanged += new System.EventHandler(this.c_chkPriorityAndStatus_CheckStateChanged);
			// 
			// c_chkPriorityHigh
			// 
			resources.ApplyResources(this.c_chkPriorityHigh, "c_chkPriorityHigh");
			this.c_chkPriorityHigh.Checked = false;
			this.c_chkPriorityHigh.Name = "c_chkPriorityHigh";
			this.c_chkPriorityHigh.TabStop = false;
			this.c_chkPriorityHigh.CheckStateChanged += new System.EventHandler(this.c_chkPriorityAndStatus_CheckStateChanged);
			// 
			// c_txtAssignedTo
			// 
			resources.ApplyResources(this.c_txtAssignedTo, "c_txtAssignedTo");
			this.c_txtAssignedTo.Name = "c_txtAssignedTo";
			// 
			// c_txtMaxCount
			// 
			resources.ApplyResources(this.c_txtMaxCount, "c_txtMaxCount");
			this.c_txtMaxCount.Name = "c_txtMaxCount";
			this.c_txtMaxCount.TextChanged += new System.EventHandler(this.c_txtMaxCount_TextChanged);
			this.c_txtMaxCount.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.c_txtMaxCount_KeyPress);
			// 
			// c_lblMaxCount
			// 
			resources.ApplyResources(this.c_lblMaxCount, "c_lblMaxCount");
			this.c_lblMaxCount.Name = "c_lblMaxCount";
			// 
			// c_lblAssignedTo
			// 
			resources.ApplyResources(this.c_lblAssignedTo, "c_lblAssignedTo");
			this.c_lblAssignedTo.Name = "c_lblAssignedTo";
			// 
			// WorkOrderFilterForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.Color.Gainsboro;
			this.Controls.Add(this.c_panelPage2);
			this.Controls.Add(this.c_panelPage1);
			this.Menu = this.c_mnuMain;
			this.Name = "WorkOrderFilterForm";
			this.Controls.SetChildIndex(this.c_panelPage1, 0);
			this.Controls.SetChildIndex(this.c_panelPage2, 0);
			this.c_panelPage1.ResumeLayout(false);
			this.c_groupDate.ResumeLayout(false);
			this.c_groupOrderNumber.ResumeLayout(false);
			this.c_panelPage2.ResumeLayout(false);
			this.c_groupStatus.ResumeLayout(false);
			this.c_groupPriority.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.MainMenu c_mnuMain;
		private System.Windows.Forms.MenuItem c_mnuMore;
		private System.Windows.Forms.MenuItem c_mnuOk;
		private System.Windows.Forms.Panel c_panelPage1;
		private System.Windows.Forms.Label c_lblSummary;
		private DALDARA.Mobile.Controls.GroupContainer c_groupDate;
		private System.Windows.Forms.DateTimePicker c_dateEndDate;
		private System.Windows.Forms.DateTimePicker c_dateStartDate;
		private DALDARA.Mobile.Controls.CheckButton c_chkDate;
		private System.Windows.Forms.TextBox c_txtSummary;
		private DALDARA.Mobile.Controls.GroupContainer c_groupOrderNumber;
		private System.Windows.Forms.TextBox c_txtOrderNumberEnd;
		private System.Windows.Forms.TextBox c_txtOrderNumberStart;
		private DALDARA.Mobile.Controls.CheckButton c_chkOrderNumber;
		private System.Windows.Forms.Panel c_panelPage2;
		private System.Windows.Forms.Label c_lblMaxCount;
		private DALDARA.Mobile.Controls.GroupContainer c_groupStatus;
		private DALDARA.Mobile.Controls.CheckButton c_chkStatusCanceled;
		private DALDARA.Mobile.Controls.CheckButton c_chkStatusComplete;
		private DALDARA.Mobile.Controls.CheckButton c_chkStatusInProgress;
		private DALDARA.Mobile.Controls.CheckButton c_chkStatusNotStarted;
		private DALDARA.Mobile.Controls.GroupContainer c_groupPriority;
		private DALDARA.Mobile.Controls.CheckButton c_chkPriorityLow;
		private DALDARA.Mobile.Controls.CheckButton c_chkPriorityMedium;
		private DALDARA.Mobile.Controls.CheckButton c_chkPriorityHigh;
		private System.Windows.Forms.TextBox c_txtAssignedTo;
		private System.Windows.Forms.TextBox c_txtMaxCount;
		private System.Windows.Forms.Label c_lblAssignedTo;
		private System.Windows.Forms.Label c_lblDateSeperator;
		private System.Windows.Forms.Label c_lblOrderNumberSeperator;
		private System.Windows.Forms.Label c_lblNote1;
		private System.Windows.Forms.Label c_lblNote2;
	}
}
