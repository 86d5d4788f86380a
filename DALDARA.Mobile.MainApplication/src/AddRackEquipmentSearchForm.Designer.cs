using DALDARA.Mobile.Controls;
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
 
namespace DALDARA.Mobile.MainApplication
{
    partial class AddRackEquipmentSearchForm
    {
        #region Windows Forms designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddRackEquipmentSearchForm));
            this.c_mnuMain = new System.Windows.Forms.MainMenu();
            this.c_txtSearch = new System.Windows.Forms.TextBox();
            this.c_btnSearch = new ImageButton();
            this.c_listResults = new SelectionList();
            this.c_contextMenu = new ContextMenuEx();
            this.c_mnuSelect = new System.Windows.Forms.MenuItem();
            this.c_scrollResults = new DALDARA.Mobile.Controls.VerticalScrollBar();
            this.SuspendLayout();
            resources.ApplyResources(this.c_txtSearch, "c_txtSearch");
            this.c_txtSearch.Name = "c_txtSearch";
            resources.ApplyResources(this.c_btnSearch, "c_btnSearch");
            this.c_btnSearch.Center = true;
            this.c_btnSearch.Image = null;
            this.c_btnSearch.Name = "c_btnSearch";
            this.c_btnSearch.RoundedCorners = true;
            this.c_btnSearch.Spacing = 0;
            this.c_btnSearch.TabStop = false;
            this.c_btnSearch.TransparentImageColor = System.Drawing.Color.Empty;
            this.c_btnSearch.Click += new System.EventHandler(this.c_btnSearch_Click);
            resources.ApplyResources(this.c_listResults, "c_listResults");
            this.c_listResults.CheckBoxes = false;
            this.c_listResults.ContextMenu = this.c_contextMenu;
            this.c_listResults.Name = "c_listResults";
            this.c_listResults.SelectedIndex = -1;
            this.c_listResults.TabStop = false;
            this.c_listResults.TransparentImageColor = System.Drawing.Color.White;
            this.c_listResults.VerticalScrollBar = this.c_scrollResults;
            this.c_listResults.ItemActivate += new System.EventHandler(this.c_listResults_ItemActivate);
            this.c_contextMenu.HideDisabledMenuItems = true;
            this.c_contextMenu.MenuItems.Add(this.c_mnuSelect);
            this.c_contextMenu.Popup += new System.EventHandler(this.c_contextMenu_Popup);
            resources.ApplyResources(this.c_mnuSelect, "c_mnuSelect");
            this.c_mnuSelect.Click += new System.EventHandler(this.c_listResults_ItemActivate);
            resources.ApplyResources(this.c_scrollResults, "c_scrollResults");
            this.c_scrollResults.Name = "c_scrollResults";
            this.c_scrollResults.TabStop = false;
            this.c_scrollResults.Value = 0;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Gainsboro;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.c_scrollResults);
            this.Controls.Add(this.c_btnSearch);
            this.Controls.Add(this.c_listResults);
            this.Controls.Add(this.c_txtSearch);
            this.Menu = this.c_mnuMain;
            this.Name = "AddRackEquipmentSearchForm";
            this.Controls.SetChildIndex(this.c_txtSearch, 0);
            this.Controls.SetChildIndex(this.c_listResults, 0);
            this.Controls.SetChildIndex(this.c_btnSearch, 0);
            this.Controls.SetChildIndex(this.c_scrollResults, 0);
            this.ResumeLayout(false);
        }
        #endregion
        #region private fields
        private MainMenu c_mnuMain;
        private TextBox c_txtSearch;
        private ImageButton c_btnSearch;
        private SelectionList c_listResults;
        private VerticalScrollBar c_scrollResults;
        private ContextMenuEx c_contextMenu;
        private MenuItem c_mnuSelect;
        #endregion
    }
}
