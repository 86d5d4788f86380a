namespace DALDARA.Mobile.MainApplication
{
    partial class WorkOrderForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkOrderForm));
            this.c_mnuMain = new System.Windows.Forms.MainMenu();
            this.c_mnuMore = new System.Windows.Forms.MenuItem();
            this.c_mnuApply = new System.Windows.Forms.MenuItem();
            this.c_contextTasks = new DALDARA.Mobile.Controls.ContextMenuEx();
            this.c_mnuNotStarted = new System.Windows.Forms.MenuItem();
            this.c_mnuInProgress = new System.Windows.Forms.MenuItem();
            this.c_mnuCompleted = new System.Windows.Forms.MenuItem();
            this.c_mnuCanceled = new System.Windows.Forms.MenuItem();
            this.c_mnuSeperator1 = new System.Windows.Forms.MenuItem();
            this.c_mnuEquipmentDetails = new System.Windows.Forms.MenuItem();
            this.c_contextForm = new DALDARA.Mobile.Controls.ContextMenuEx();
            this.c_mnuDetails = new System.Windows.Forms.MenuItem();
            this.c_mnuComment = new System.Windows.Forms.MenuItem();
            this.c_panelPage1 = new System.Windows.Forms.Panel();
            this.c_boxStatus = new DALDARA.Mobile.Controls.BoxMenu();
            this.c_txtDescription = new DALDARA.Mobile.Controls.TextBoxEx();
            this.c_scrollDescription = new DALDARA.Mobile.Controls.VerticalScrollBar();
            this.c_listTasks = new DALDARA.Mobile.Controls.SelectionList();
            this.c_scrollTasks = new DALDARA.Mobile.Controls.VerticalScrollBar();
            this.c_lblTasks = new System.Windows.Forms.Label();
            this.c_lblStatus = new System.Windows.Forms.Label();
            this.c_panelPage2 = new System.Windows.Forms.Panel();
            this.c_txtComment = new DALDARA.Mobile.Controls.TextBoxEx();
            this.c_scrollComment = new DALDARA.Mobile.Controls.VerticalScrollBar();
            this.c_lblComment = new System.Windows.Forms.Label();
            this.c_panelPage3 = new System.Windows.Forms.Panel();
            this.c_txtPriority = new System.Windows.Forms.TextBox();
            this.c_txtAssignedTo = new System.Windows.Forms.TextBox();
            this.c_txtNeededBy = new System.Windows.Forms.TextBox();
            this.c_scrollSummary = new DALDARA.Mobile.Controls.VerticalScrollBar();
            this.c_txtSummary = new DALDARA.Mobile.Controls.TextBoxEx();
            this.c_lblPriority = new System.Windows.Forms.Label();
            this.c_lblAssignedTo = new System.Windows.Forms.Label();
            this.c_lblNeededBy = new System.Windows.Forms.Label();
            this.c_lblSummary = new System.Windows.Forms.Label();
            this.c_panelPage1.SuspendLayout();
            this.c_panelPage2.SuspendLayout();
            this.c_panelPage3.SuspendLayout();
            this.SuspendLayout();
            // 
            // c_mnuMain
            // 
            this.c_mnuMain.MenuItems.Add(this.c_mnuMore);
            this.c_mnuMain.MenuItems.Add(this.c_mnuApply);
            // 
            // c_mnuMore
            // 
            resources.ApplyResources(this.c_mnuMore, "c_mnuMore");
            this.c_mnuMore.Click += new System.EventHandler(this.c_mnuMore_Click);
            // 
            // c_mnuApply
            // 
            resources.ApplyResources(this.c_mnuApply, "c_mnuApply");
            this.c_mnuApply.Click += new System.EventHandler(this.c_mnuApply_Click);
            // 
            // c_contextTasks
            // 
            this.c_contextTasks.HideDisabledMenuItems = false;
            this.c_contextTasks.MenuItems.Add(this.c_mnuNotStarted);
            this.c_contextTasks.MenuItems.Add(this.c_mnuInProgress);
            this.c_contextTasks.MenuItems.Add(this.c_mnuCompleted);
            this.c_contextTasks.MenuItems.Add(this.c_mnuCanceled);
            this.c_contextTasks.MenuItems.Add(this.c_mnuSeperator1);
            this.c_contextTasks.MenuItems.Add(this.c_mnuEquipmentDetails);
            this.c_contextTasks.Popup += new System.EventHandler(this.c_contextTasks_Popup);
            // 
            // c_mnuNotStarted
            // 
            resources.ApplyResources(this.c_mnuNotStarted, "c_mnuNotStarted");
            this.c_mnuNotStarted.Click += new System.EventHandler(this.c_mnuNotStarted_Click);
            // 
            // c_mnuInProgress
            // 
            resources.ApplyResources(this.c_mnuInProgress, "c_mnuInProgress");
            this.c_mnuInProgress.Click += new System.EventHandler(this.c_mnuInProgress_Click);
            // 
            // c_mnuCompleted
            // 
            resources.ApplyResources(this.c_mnuCompleted, "c_mnuCompleted");
            this.c_mnuCompleted.Click += new System.EventHandler(this.c_mnuCompleted_Click);
            // 
            // c_mnuCanceled
            // 
            resources.ApplyResources(this.c_mnuCanceled, "c_mnuCanceled");
            this.c_mnuCanceled.Click += new System.EventHandler(this.c_mnuCanceled_Click);
            // 
            // c_mnuSeperator1
            // 
            resources.ApplyResources(this.c_mnuSeperator1, "c_mnuSeperator1");
            // 
            // c_mnuEquipmentDetails
            // 
            resources.ApplyResources(this.c_mnuEquipmentDetails, "c_mnuEquipmentDetails");
            this.c_mnuEquipmentDetails.Click += new System.EventHandler(this.c_mnuEdit_Click);
            // 
            // c_contextForm
            // 
            this.c_contextForm.HideDisabledMenuItems = false;
            this.c_contextForm.MenuItems.Add(this.c_mnuDetails);
            this.c_contextForm.MenuItems.Add(this.c_mnuComment);
            // 
            // c_mnuDetails
            // 
            resources.ApplyResources(this.c_mnuDetails, "c_mnuDetails");
            // 
            // c_mnuComment
            // 
            resources.ApplyResources(this.c_mnuComment, "c_mnuComment");
            // 
            // c_panelPage1
            // 
            resources.ApplyResources(this.c_panelPage1, "c_panelPage1");
            this.c_panelPage1.BackColor = System.Drawing.Color.Gainsboro;
            this.c_panelPage1.Controls.Add(this.c_boxStatus);
            this.c_panelPage1.Controls.Add(this.c_txtDescription);
            this.c_panelPage1.Controls.Add(this.c_scrollDescription);
            this.c_panelPage1.Controls.Add(this.c_listTasks);
            this.c_panelPage1.Controls.Add(this.c_scrollTasks);
            this.c_panelPage1.Controls.Add(this.c_lblTasks);
            this.c_panelPage1.Controls.Add(this.c_lblStatus);
            this.c_panelPage1.Name = "c_panelPage1";
            // 
            // c_boxStatus
            // 
            resources.ApplyResources(this.c_boxStatus, "c_boxStatus");
            this.c_boxStatus.Name = "c_boxStatus";
            this.c_boxStatus.SelectedIndex = -1;
            this.c_boxStatus.SelectedItem = null;
            this.c_boxStatus.TabStop = false;
            this.c_boxStatus.SelectedIndexChanged += new System.EventHandler(this.c_boxStatus_SelectedIndexChanged);
            // 
            // c_txtDescription
            // 
            resources.ApplyResources(this.c_txtDescription, "c_txtDescription");
            this.c_txtDescription.Name = "c_txtDescription";
            this.c_txtDescription.ReadOnly = true;
            this.c_txtDescription.TabStop = false;
            this.c_txtDescription.VerticalScrollBar = this.c_scrollDescription;
            // 
            // c_scrollDescription
            // 
            resources.ApplyResources(this.c_scrollDescription, "c_scrollDescription");
            this.c_scrollDescription.Name = "c_scrollDescription";
            this.c_scrollDescription.TabStop = false;
            this.c_scrollDescription.Value = 0;
            // 
            // c_listTasks
            // 
            resources.ApplyResources(this.c_listTasks, "c_listTasks");
            this.c_listTasks.CheckBoxes = false;
            this.c_listTasks.ContextMenu = this.c_contextTasks;
            this.c_listTasks.Name = "c_listTasks";
            this.c_listTasks.SelectedIndex = -1;
            this.c_listTasks.TabStop = false;
            this.c_listTasks.TransparentImageColor = System.Drawing.Color.White;
            this.c_listTasks.VerticalScrollBar = this.c_scrollTasks;
            this.c_listTasks.SelectedIndexChanged += new System.EventHandler(this.c_listTasks_SelectedIndexChanged);
            // 
            // c_scrollTasks
            // 
            resources.ApplyResources(this.c_scrollTasks, "c_scrollTasks");
            this.c_scrollTasks.Name = "c_scrollTasks";
            this.c_scrollTasks.TabStop = false;
            this.c_scrollTasks.Value = 0;
            // 
            // c_lblTasks
            // 
            resources.ApplyResources(this.c_lblTasks, "c_lblTasks");
            this.c_lblTasks.Name = "c_lblTasks";
            // 
            // c_lblStatus
            // 
            resources.ApplyResources(this.c_lblStatus, "c_lblStatus");
            this.c_lblStatus.Name = "c_lblStatus";
            // 
            // c_panelPage2
            // 
            resources.ApplyResources(this.c_panelPage2, "c_panelPage2");
            this.c_panelPage2.BackColor = System.Drawing.Color.Gainsboro;
            this.c_panelPage2.Controls.Add(this.c_txtComment);
            this.c_panelPage2.Controls.Add(this.c_scrollComment);
            this.c_panelPage2.Controls.Add(this.c_lblComment);
            this.c_panelPage2.Name = "c_panelPage2";
            // 
            // c_txtComment
            // 
            resources.ApplyResources(this.c_txtComment, "c_txtComment");
            this.c_txtComment.Name = "c_txtComment";
            this.c_txtComment.VerticalScrollBar = this.c_scrollComment;
            this.c_txtComment.TextChanged += new System.EventHandler(this.c_txtComment_TextChanged);
            // 
            // c_scrollComment
            // 
            resources.ApplyResources(this.c_scrollComment, "c_scrollComment");
            this.c_scrollComment.Name = "c_scrollComment";
            this.c_scrollComment.TabStop = false;
            this.c_scrollComment.Value = 0;
            // 
            // c_lblComment
            // 
            resources.ApplyResources(this.c_lblComment, "c_lblComment");
            this.c_lblComment.Name = "c_lblComment";
            // 
            // c_panelPage3
            // 
            resources.ApplyResources(this.c_panelPage3, "c_panelPage3");
            this.c_panelPage3.BackColor = System.Drawing.Color.Gainsboro;
            this.c_panelPage3.Controls.Add(this.c_txtPriority);
            this.c_panelPage3.Controls.Add(this.c_txtAssignedTo);
            this.c_panelPage3.Controls.Add(this.c_txtNeededBy);
            this.c_panelPage3.Controls.Add(this.c_scrollSummary);
            this.c_panelPage3.Controls.Add(this.c_txtSummary);
            this.c_panelPage3.Controls.Add(this.c_lblPriority);
            this.c_panelPage3.Controls.Add(this.c_lblAssignedTo);
            this.c_panelPage3.Controls.Add(this.c_lblNeededBy);
            this.c_panelPage3.Controls.Add(this.c_lblSummary);
            this.c_panelPage3.Name = "c_panelPage3";
            // 
            // c_txtPriority
            // 
            resources.ApplyResources(this.c_txtPriority, "c_txtPriority");
            this.c_txtPriority.BackColor = System.Drawing.Color.Silver;
            this.c_txtPriority.Name = "c_txtPriority";
            this.c_txtPriority.ReadOnly = true;
            // 
            // c_txtAssignedTo
            // 
            resources.ApplyResources(this.c_txtAssignedTo, "c_txtAssignedTo");
            this.c_txtAssignedTo.BackColor = System.Drawing.Color.Silver;
            this.c_txtAssignedTo.Name = "c_txtAssignedTo";
            this.c_txtAssignedTo.ReadOnly = true;
            // 
            // c_txtNeededBy
            // 
            resources.ApplyResources(this.c_txtNeededBy, "c_txtNeededBy");
            this.c_txtNeededBy.BackColor = System.Drawing.Color.Silver;
            this.c_txtNeededBy.Name = "c_txtNeededBy";
            this.c_txtNeededBy.ReadOnly = true;
            // 
            // c_scrollSummary
            // 
            resources.ApplyResources(this.c_scrollSummary, "c_scrollSummary");
            this.c_scrollSummary.Name = "c_scrollSummary";
            this.c_scrollSummary.TabStop = false;
            this.c_scrollSummary.Value = 0;
            // 
            // c_txtSummary
            // 
            resources.ApplyResources(this.c_txtSummary, "c_txtSummary");
            this.c_txtSummary.Name = "c_txtSummary";
            this.c_txtSummary.ReadOnly = true;
            this.c_txtSummary.VerticalScrollBar = this.c_scrollSummary;
            // 
            // c_lblPriority
            // 
            resources.ApplyResources(this.c_lblPriority, "c_lblPriority");
            this.c_lblPriority.Name = "c_lblPriority";
            // 
            // c_lblAssignedTo
            // 
            resources.ApplyResources(this.c_lblAssignedTo, "c_lblAssignedTo");
            this.c_lblAssignedTo.Name = "c_lblAssignedTo";
            // 
            // c_lblNeededBy
            // 
            resources.ApplyResources(this.c_lblNeededBy, "c_lblNeededBy");
            this.c_lblNeededBy.Name = "c_lblNeededBy";
            // 
            // c_lblSummary
            // 
            resources.ApplyResources(this.c_lblSummary, "c_lblSummary");
            this.c_lblSummary.Name = "c_lblSummary";
            // 
            // WorkOrderForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Gainsboro;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.c_panelPage1);
            this.Controls.Add(this.c_panelPage3);
            this.Controls.Add(this.c_panelPage2);
            this.Menu = this.c_mnuMain;
            this.Name = "WorkOrderForm";
            this.Controls.SetChildIndex(this.c_panelPage2, 0);
            this.Controls.SetChildIndex(this.c_panelPage3, 0);
            this.Controls.SetChildIndex(this.c_panelPage1, 0);
            this.c_panelPage1.ResumeLayout(false);
            this.c_panelPage2.ResumeLayout(false);
            this.c_panelPage3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.MainMenu c_mnuMain;
        private System.Windows.Forms.MenuItem c_mnuApply;
        private System.Windows.Forms.MenuItem c_mnuMore;
        private Controls.ContextMenuEx c_contextTasks;
        private System.Windows.Forms.MenuItem c_mnuNotStarted;
        private System.Windows.Forms.MenuItem c_mnuInProgress;
        private System.Windows.Forms.MenuItem c_mnuCompleted;
        private System.Windows.Forms.MenuItem c_mnuCanceled;
        private Controls.ContextMenuEx c_contextForm;
        private System.Windows.Forms.MenuItem c_mnuDetails;
        private System.Windows.Forms.MenuItem c_mnuComment;
        private System.Windows.Forms.Panel c_panelPage1;
        private Controls.BoxMenu c_boxStatus;
        private Controls.TextBoxEx c_txtDescription;
        private Controls.VerticalScrollBar c_scrollDescription;
        private Controls.SelectionList c_listTasks;
        private Controls.VerticalScrollBar c_scrollTasks;
        private System.Windows.Forms.Label c_lblTasks;
        private System.Windows.Forms.Label c_lblStatus;
        private System.Windows.Forms.Panel c_panelPage2;
        private System.Windows.Forms.Panel c_panelPage3;
        private Controls.TextBoxEx c_txtComment;
        private Controls.VerticalScrollBar c_scrollComment;
        private System.Windows.Forms.TextBox c_txtPriority;
        private System.Windows.Forms.TextBox c_txtAssignedTo;
        private System.Windows.Forms.TextBox c_txtNeededBy;
        private Controls.VerticalScrollBar c_scrollSummary;
        private Controls.TextBoxEx c_txtSummary;
        private System.Windows.Forms.Label c_lblPriority;
        private System.Windows.Forms.Label c_lblAssignedTo;
        private System.Windows.Forms.Label c_lblNeededBy;
        private System.Windows.Forms.Label c_lblSummary;
        private System.Windows.Forms.Label c_lblComment;
        private System.Windows.Forms.MenuItem c_mnuSeperator1;
        private System.Windows.Forms.MenuItem c_mnuEquipmentDetails;
    }
}
