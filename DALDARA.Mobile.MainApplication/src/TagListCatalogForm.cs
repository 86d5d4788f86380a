/*
 * Lets the user browse the tag catalog and assign one tag to the given tag container. The list
 * shows either the contents of one category or, when no category is given, the catalog's top-level
 * items. Categories are always listed, but tags are listed only when the container accepts them.
 * Opening a category shows a nested instance of this form modally, and when that returns OK this
 * form also closes with OK. HandleTagListChanged rebuilds the list whenever the category, the
 * catalog or any listed item signals a change. Each list item owns its own update subscription, so
 * items are disposed before the list is cleared and when the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DALDARA.Mobile.Controls;
using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.Model;

namespace DALDARA.Mobile.MainApplication {
  public class TagListCatalogForm : BaseForm {
    private TagItem m_parentTagCategory;
    private ITagContainer m_tagContainer;
    private Connection<TagItem> m_tagItemCreatedConnection;
    private Connection<TagItem> m_tagItemDeletedConnection;
    private Connection<TagItem> m_tagItemAddedToCategory;
    private Connection<TagItem> m_tagItemRemovedFromCategory;

    /// <summary>
    /// A null parentTagCategory selects catalog mode, which listens for tags created or deleted.
    /// Otherwise the form listens for tags added to or removed from that category. Only one of
    /// these pairs of connections is ever set, which is why OnClosed null-checks all four.
    /// </summary>
    public TagListCatalogForm(TagItem parentTagCategory, ITagContainer tagContainer) {
      InitializeComponent();

      m_parentTagCategory = parentTagCategory;
      m_tagContainer = tagContainer;

      if (m_parentTagCategory != null) {
        m_tagItemAddedToCategory = m_parentTagCategory.OnTagItemAdded.Connect(HandleTagListChanged);
        m_tagItemRemovedFromCategory = m_parentTagCategory.OnTagItemRemoved.Connect(HandleTagListChanged);        
      }
      else {
        m_tagItemCreatedConnection = ModelFacade.TagCatalog.OnTagItemCreated.Connect(HandleTagListChanged);
        m_tagItemDeletedConnection = ModelFacade.TagCatalog.OnTagItemDeleted.Connect(HandleTagListChanged);
      }
      // Fills the list once at startup; HandleTagListChanged ignores its argument, so any value
      // works here.
      HandleTagListChanged(parentTagCategory);
    }

    /// <summary>
    /// Override to perform custom close actions.
    /// </summary>
    /// <param name="e">Event arguments.</param>
    protected override void OnClosed(EventArgs e) {
      base.OnClosed(e);

      // Each item's subscription to its tag's OnUpdated is released here, otherwise a later tag
      // update would still call back into the closed form.
      foreach (TagItemSelectionListItem tagItemSelectionListItem in c_listTagItems.Items) {
        tagItemSelectionListItem.Dispose();
      }

      if (m_tagItemCreatedConnection != null) {
        m_tagItemCreatedConnection.Dispose();
      }
      if (m_tagItemDeletedConnection != null) {
        m_tagItemDeletedConnection.Dispose();
      }
      if (m_tagItemAddedToCategory != null) {
        m_tagItemAddedToCategory.Dispose();
      }
      if (m_tagItemRemovedFromCategory != null) {
        m_tagItemRemovedFromCategory.Dispose();
      }
    }

    /// <summary>
    /// Override to perform custom help actions.
    /// </summary>
    /// <param name="e">Event arguments.</param>
    protected override void OnOpenHelp(OpenHelpEventArgs e) {
      e.Handled = HelpManager.OpenHelp(HelpTopic.AssetManagement);
      base.OnOpenHelp(e);
    }

    #region | Internal Classes |
    /// <summary>
    /// List row bound to one tag item; it forwards the tag's OnUpdated to the callback, which is
    /// the form's full list rebuild. Its Dispose must be called explicitly to drop that
    /// subscription.
    /// </summary>
    class TagItemSelectionListItem : SelectionListItem {

      /// <summary>
      /// Initializes a new instance of the <see cref="TagItemSelectionListItem"/> class.
      /// </summary>
      /// <param name="tagItem">The tag.</param>
      /// <param name="tagUpdatedCallback">The tag updated callback.</param>
      public TagItemSelectionListItem(TagItem tagItem, Action<TagItem> tagUpdatedCallback)
        : base(tagItem.Name, tagItem.Description) {
        m_tagItem = tagItem;
        m_tagItemUpdateCallback = tagUpdatedCallback;
        m_tagUpdatedConnection = m_tagItem.OnUpdated.Connect(HandleTagsUpdated);

        Header = m_tagItem.Name;
        Footer = m_tagItem.Description;
        Image = (tagItem.TagType == TagType.Category) ? Properties.Resources.ImgFolder : Properties.Resources.ImgTag;
      }

      /// <summary>
      /// Dispose this.
      /// </summary>
      public void Dispose() {
        m_tagUpdatedConnection.Dispose();
      }

      /// <summary>
      /// Handles the tags updated.
      /// </summary>
      /// <param name="tags">The tags.</param>
      private void HandleTagsUpdated(TagItem tags) {
        m_tagItemUpdateCallback(tags);
      }

      /// <summary>
      /// Gets the tag item.
      /// </summary>
      /// <value>The tag item.</value>
      public TagItem TagItem {
        get { return m_tagItem; }
      }

      #region | Field Members |

      private TagItem m_tagItem;
      private Action<TagItem> m_tagItemUpdateCallback;
      private Connection<TagItem> m_tagUpdatedConnection;
      #endregion
    }

    #endregion

    #region | Windows Form Designer generated code |
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">
    /// Flag indicating whether or not disposing was initiated by the user.  If false, disposing has been initiated by the
    /// garbage collector.
    /// </param>
    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Handles the tag list changed event.
    /// </summary>
    private void HandleTagListChanged(TagItem tagItem) {
      // Rebuilds the whole list from the model instead of patching it, so any add, remove or
      // update leads to the same result.
      using (WaitCursor waitCursor = new WaitCursor()) {
        // Clear the entry list.
        foreach (TagItemSelectionListItem tagItemSelectionListItem in c_listTagItems.Items) {
          // Old items are disposed before Items.Clear so that their subscriptions do not outlive
          // them and trigger further rebuilds.
          tagItemSelectionListItem.Dispose();
        }
        // Get the tag items.
        IList<TagItem> tagItemList = (m_parentTagCategory != null) ?
          m_parentTagCategory.GetTagsInCategory(new TagItemSortByTypeAndName()) :
          ModelFacade.TagCatalog.GetTagItems(new TagItemSortByTypeAndName());

        c_listTagItems.BeginUpdate();
        c_listTagItems.Items.Clear();
        // Items arrive already ordered by TagItemSortByTypeAndName, and the list keeps that order.
        foreach (TagItem item in tagItemList) {
          if (item.TagType == TagType.Category) {
            c_listTagItems.Items.Add(new TagItemSelectionListItem(item, HandleTagListChanged));
          }
          else {
            Debug.Assert(item.TagType == TagType.Tag);
            // Tags that the container rejects are left out, so every tag shown can be assigned.
            // Categories stay even if nothing inside them is assignable.
            if (m_tagContainer.ValidateTagAssignability(item)) {
              c_listTagItems.Items.Add(new TagItemSelectionListItem(item, HandleTagListChanged));
            }
          }
        }
        c_listTagItems.EndUpdate();

        // Clear the description in preparation for a new selection.
        c_txtDescription.Text = String.Empty;
      }
    }      

    /// <summary>
    /// Required method for Designer support.
    /// </summary>
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TagListCatalogForm));
      this.c_mnuMain = new System.Windows.Forms.MainMenu();
      this.c_listTagItems = new DALDARA.Mobile.Controls.SelectionList();
      this.c_contextTags = new DALDARA.Mobile.Controls.ContextMenuEx();
      this.c_mnuOpen = new System.Windows.Forms.MenuItem();
      this.c_mnuAssign = new System.Windows.Forms.MenuItem();
      this.c_scrollBrowse = new DALDARA.Mobile.Controls.VerticalScrollBar();
      this.c_scrollStatus = new DALDARA.Mobile.Controls.VerticalScrollBar();
      this.c_txtDescription = new DALDARA.Mobile.Controls.TextBoxEx();
      this.SuspendLayout();
      // 
      // c_listTagItems
      // 
      resources.ApplyResources(this.c_listTagItems, "c_listTagItems");
      this.c_listTagItems.CheckBoxes = false;
      this.c_listTagItems.ContextMenu = this.c_contextTags;
      this.c_listTagItems.Name = "c_listTagItems";
      this.c_listTagItems.SelectedIndex = -1;
      this.c_listTagItems.TabStop = false;
      this.c_listTagItems.TransparentImageColor = System.Drawing.Color.White;
      this.c_listTagItems.VerticalScrollBar = this.c_scrollBrowse;
      this.c_listTagItems.ItemActivate += new System.EventHandler(this.c_listTagItems_ItemActivate);
      this.c_listTagItems.SelectedIndexChanged += new System.EventHandler(this.c_listTagItems_SelectedIndexChanged);
      // 
      // c_contextTags
      // 
      this.c_contextTags.HideDisabledMenuItems = true;
      this.c_contextTags.MenuItems.Add(this.c_mnuOpen);
      this.c_contextTags.MenuItems.Add(this.c_mnuAssign);
      this.c_contextTags.Popup += new System.EventHandler(this.c_contextTags_Popup);
      // 
      // c_mnuOpen
      // 
      resources.ApplyResources(this.c_mnuOpen, "c_mnuOpen");
      this.c_mnuOpen.Click += new System.EventHandler(this.c_listTagItems_ItemActivate);
      // 
      // c_mnuAssign
      // 
      resources.ApplyResources(this.c_mnuAssign, "c_mnuAssign");
      this.c_mnuAssign.Click += new System.EventHandler(this.c_listTagItems_ItemActivate);
      // 
      // c_scrollBrowse
      // 
      resources.ApplyResources(this.c_scrollBrowse, "c_scrollBrowse");
      this.c_scrollBrowse.Name = "c_scrollBrowse";
      this.c_scrollBrowse.TabStop = false;
      this.c_scrollBrowse.Value = 0;
      // 
      // c_scrollStatus
      // 
      resources.ApplyResources(this.c_scrollStatus, "c_scrollStatus");
      this.c_scrollStatus.Name = "c_scrollStatus";
      this.c_scrollStatus.TabStop = false;
      this.c_scrollStatus.Value = 0;
      // 
      // c_txtDescription
      // 
      resources.ApplyResources(this.c_txtDescription, "c_txtDescription");
      this.c_txtDescription.Name = "c_txtDescription";
      this.c_txtDescription.ReadOnly = true;
      this.c_txtDescription.TabStop = false;
      this.c_txtDescription.VerticalScrollBar = this.c_scrollStatus;
      // 
      // TagListCatalogForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      resources.ApplyResources(this, "$this");
      this.BackColor = System.Drawing.Color.Gainsboro;
      this.Controls.Add(this.c_scrollStatus);
      this.Controls.Add(this.c_txtDescription);
      this.Controls.Add(this.c_listTagItems);
      this.Controls.Add(this.c_scrollBrowse);
      this.Menu = this.c_mnuMain;
      this.Name = "TagListCatalogForm";
      this.Controls.SetChildIndex(this.c_scrollBrowse, 0);
      this.Controls.SetChildIndex(this.c_listTagItems, 0);
      this.Controls.SetChildIndex(this.c_txtDescription, 0);
      this.Controls.SetChildIndex(this.c_scrollStatus, 0);
      this.ResumeLayout(false);
    }

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.MainMenu c_mnuMain;
    private DALDARA.Mobile.Controls.SelectionList c_listTagItems;
    private DALDARA.Mobile.Controls.VerticalScrollBar c_scrollBrowse;
    private DALDARA.Mobile.Controls.ContextMenuEx c_contextTags;
    private System.Windows.Forms.MenuItem c_mnuAssign;
    private System.Windows.Forms.MenuItem c_mnuOpen;
    private DALDARA.Mobile.Controls.VerticalScrollBar c_scrollStatus;
    private DALDARA.Mobile.Controls.TextBoxEx c_txtDescription;
    #endregion

    /// <summary>
    /// Shared by item activation and by both context menu items. The action depends on the focused
    /// item's type, not on which menu item was clicked.
    /// </summary>
    private void c_listTagItems_ItemActivate(object sender, EventArgs e) {
      TagItemSelectionListItem selectionListItem = c_listTagItems.FocusedItem as TagItemSelectionListItem;
      if (selectionListItem != null) {
        if (selectionListItem.TagItem.TagType == TagType.Category) {
          // Passes the same container down, so an assignment made at any depth applies to it. The
          // nested form is disposed when the using block ends.
          using (TagListCatalogForm form = new TagListCatalogForm(selectionListItem.TagItem, m_tagContainer)) {
            if (ShowDialogForm(form) == DialogResult.OK) {
              DialogResult = DialogResult.OK;
            }
          }
        }
        else if (selectionListItem.TagItem.TagType == TagType.Tag) {
          using (new WaitCursor()) {            
            // Assignment runs under a wait cursor; DialogResult is set only after it returns, and
            // setting it closes this modal form.
            m_tagContainer.AssignTagToEquipment(selectionListItem.TagItem);
          }
          DialogResult = DialogResult.OK;
        }
      }
    }

    /// <summary>
    /// HideDisabledMenuItems is set on this menu, so at most the one action matching the focused
    /// item's type is shown. With no focused item, neither action is shown.
    /// </summary>
    private void c_contextTags_Popup(object sender, EventArgs e) {
      TagItemSelectionListItem selectionListItem = c_listTagItems.FocusedItem as TagItemSelectionListItem;
      if (selectionListItem != null) {
        c_mnuOpen.Enabled = (selectionListItem.TagItem.TagType == TagType.Category);
        c_mnuAssign.Enabled = (selectionListItem.TagItem.TagType == TagType.Tag);
      }
      else {
        c_mnuOpen.Enabled = false;
        c_mnuAssign.Enabled = false;
      }
    }

    /// <summary>
    /// Reads FocusedItem rather than the selected index, matching the activation and popup
    /// handlers.
    /// </summary>
    private void c_listTagItems_SelectedIndexChanged(object sender, EventArgs e) {
      TagItemSelectionListItem selectedItem = c_listTagItems.FocusedItem as TagItemSelectionListItem;
      if (selectedItem != null) {
        c_txtDescription.Text = selectedItem.TagItem.Description;
      }
      else {
        c_txtDescription.Text = String.Empty;
      }
    }
  }
}
