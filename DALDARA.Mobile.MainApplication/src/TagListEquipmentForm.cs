namespace DALDARA.Mobile.MainApplication
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Windows.Forms;
    using DALDARA.Mobile.Controls;
    using DALDARA.Mobile.Foundation;
    using DALDARA.Mobile.Model;

    /// <summary>
    /// A form that displays the tags assigned to a tag container.
    /// </summary>
    public class TagListEquipmentForm : BaseForm
    {
        /// <summary>
        /// Container of the designer components.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The main menu of the form.
        /// </summary>
        private MainMenu c_mnuMenu;

        /// <summary>
        /// The list of the tags.
        /// </summary>
        private SelectionList c_listTags;

        /// <summary>
        /// The scroll bar of the tag list.
        /// </summary>
        private VerticalScrollBar c_scrollCustomProperties;

        /// <summary>
        /// The menu item that adds a tag.
        /// </summary>
        private MenuItem c_mnuAdd;

        /// <summary>
        /// The scroll bar of the description.
        /// </summary>
        private VerticalScrollBar c_scrollStatus;

        /// <summary>
        /// The description of the focused tag.
        /// </summary>
        private TextBoxEx c_txtDescription;

        /// <summary>
        /// The context menu of the tag list.
        /// </summary>
        private ContextMenuEx c_mnuContextTag;

        /// <summary>
        /// The menu item that unassigns a tag.
        /// </summary>
        private MenuItem c_mnuUnassign;

        /// <summary>
        /// The blank left menu item.
        /// </summary>
        private MenuItem c_mnuLeftBlank;

        /// <summary>
        /// Tag container of the tags being shown.
        /// </summary>
        private ITagContainer m_tagContainer;

        /// <summary>
        /// Connection called when tag container is updated.
        /// </summary>
        private Connection<ITagContainer> m_tagContainerUpdatedConnection;

        /// <summary>
        /// Connection called when a new tag has been added to the tag container.
        /// </summary>
        private Connection<TagItem> m_tagAssignedConnection;

        /// <summary>
        /// Connection called when a current tag is removed from the tag container.
        /// </summary>
        private Connection<TagItem> m_tagRemovedConnection;

        /// <summary>
        /// Initializes a new instance of the <see cref="TagListEquipmentForm"/> class.
        /// </summary>
        /// <param name="tagContainer">The object that contain the tags to show.</param>
        public TagListEquipmentForm(ITagContainer tagContainer)
        {
            this.InitializeComponent();

            m_tagContainer = tagContainer;
            m_tagContainerUpdatedConnection = m_tagContainer.OnITagContainerUpdated.Connect(this.HandleTagContainerUpdated);
            m_tagAssignedConnection = m_tagContainer.OnTagAssigned.Connect(this.HandleTagListChanged);
            m_tagRemovedConnection = m_tagContainer.OnTagUnassigned.Connect(this.HandleTagListChanged);

            this.HandleTagContainerUpdated(m_tagContainer);
            this.HandleTagListChanged(null);
        }

        /// <summary>
        /// Releases the resources used by the form.
        /// </summary>
        /// <param name="disposing">true to release managed resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (null != components))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Raises the form closed event.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            foreach (TagSelectionListItem tagListItem in c_listTags.Items)
            {
                tagListItem.Dispose();
            }

            if (null != m_tagContainerUpdatedConnection)
            {
                m_tagContainerUpdatedConnection.Dispose();
            }

            if (null != m_tagAssignedConnection)
            {
                m_tagAssignedConnection.Dispose();
            }

            if (null != m_tagRemovedConnection)
            {
                m_tagRemovedConnection.Dispose();
            }
        }

        /// <summary>
        /// Handles a request to explain how to use a form.
        /// </summary>
        /// <param name="e">The event data.</param>
        /// <remarks>
        /// If the event is not handled by the event subscriber, then the help event is displayed by
        /// the parent form.
        /// </remarks>
        protected override void OnOpenHelp(BaseForm.OpenHelpEventArgs e)
        {
            e.Handled = HelpManager.OpenHelp(HelpTopic.AssetManagement);

            base.OnOpenHelp(e);
        }

        /// <summary>
        /// Creates and lays out the controls of the form.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TagListEquipmentForm));
            this.c_mnuMenu = new MainMenu();
            this.c_mnuLeftBlank = new MenuItem();
            this.c_mnuAdd = new MenuItem();
            this.c_listTags = new SelectionList();
            this.c_mnuContextTag = new ContextMenuEx();
            this.c_mnuUnassign = new MenuItem();
            this.c_scrollCustomProperties = new VerticalScrollBar();
            this.c_scrollStatus = new VerticalScrollBar();
            this.c_txtDescription = new TextBoxEx();
            this.SuspendLayout();

            // c_mnuMenu
            this.c_mnuMenu.MenuItems.Add(this.c_mnuLeftBlank);
            this.c_mnuMenu.MenuItems.Add(this.c_mnuAdd);

            // c_mnuLeftBlank
            resources.ApplyResources(this.c_mnuLeftBlank, "c_mnuLeftBlank");

            // c_mnuAdd
            resources.ApplyResources(this.c_mnuAdd, "c_mnuAdd");
            this.c_mnuAdd.Click += new EventHandler(this.c_mnuAdd_Click);

            // c_listTags
            resources.ApplyResources(this.c_listTags, "c_listTags");
            this.c_listTags.CheckBoxes = false;
            this.c_listTags.ContextMenu = this.c_mnuContextTag;
            this.c_listTags.Name = "c_listTags";
            this.c_listTags.SelectedIndex = -1;
            this.c_listTags.TabStop = false;
            this.c_listTags.TransparentImageColor = System.Drawing.Color.White;
            this.c_listTags.VerticalScrollBar = this.c_scrollCustomProperties;
            this.c_listTags.DoubleClick += new EventHandler(this.c_mnuUnassign_Click);
            this.c_listTags.SelectedIndexChanged += new EventHandler(this.c_listTags_SelectedIndexChanged);

            // c_mnuContextTag
            this.c_mnuContextTag.HideDisabledMenuItems = true;
            this.c_mnuContextTag.MenuItems.Add(this.c_mnuUnassign);
            this.c_mnuContextTag.Popup += new EventHandler(this.c_mnuContextTag_Popup);

            // c_mnuUnassign
            resources.ApplyResources(this.c_mnuUnassign, "c_mnuUnassign");
            this.c_mnuUnassign.Click += new EventHandler(this.c_mnuUnassign_Click);

            // c_scrollCustomProperties
            resources.ApplyResources(this.c_scrollCustomProperties, "c_scrollCustomProperties");
            this.c_scrollCustomProperties.Name = "c_scrollCustomProperties";
            this.c_scrollCustomProperties.TabStop = false;
            this.c_scrollCustomProperties.Value = 0;

            // c_scrollStatus
            resources.ApplyResources(this.c_scrollStatus, "c_scrollStatus");
            this.c_scrollStatus.Name = "c_scrollStatus";
            this.c_scrollStatus.TabStop = false;
            this.c_scrollStatus.Value = 0;

            // c_txtDescription
            resources.ApplyResources(this.c_txtDescription, "c_txtDescription");
            this.c_txtDescription.Name = "c_txtDescription";
            this.c_txtDescription.ReadOnly = true;
            this.c_txtDescription.TabStop = false;
            this.c_txtDescription.VerticalScrollBar = this.c_scrollStatus;

            // TagListEquipmentForm
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.Controls.Add(this.c_scrollStatus);
            this.Controls.Add(this.c_txtDescription);
            this.Controls.Add(this.c_listTags);
            this.Controls.Add(this.c_scrollCustomProperties);
            this.Menu = this.c_mnuMenu;
            this.Name = "TagListEquipmentForm";
            this.Controls.SetChildIndex(this.c_scrollCustomProperties, 0);
            this.Controls.SetChildIndex(this.c_listTags, 0);
            this.Controls.SetChildIndex(this.c_txtDescription, 0);
            this.Controls.SetChildIndex(this.c_scrollStatus, 0);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Handles the Tag Container Updated event
        /// </summary>
        /// <param name="tagContainer">Tag container of tags being shown</param>
        private void HandleTagContainerUpdated(ITagContainer tagContainer)
        {
            this.Text = string.Format(CultureInfo.CurrentCulture, MainApplication.Properties.Resources.StrTagsFormat, m_tagContainer.DisplayName);
        }

        /// <summary>
        /// Handles when the tag list is updated.
        /// </summary>
        /// <param name="tags">Tags of the updated tag.</param>
        private void HandleTagListChanged(TagItem tags)
        {
            // Change the cursor to show something is happening.
            using (WaitCursor cursor = new WaitCursor())
            {
                // Dispose of old objects.
                foreach (TagSelectionListItem tagItem in c_listTags.Items)
                {
                    tagItem.Dispose();
                }

                // Get a list of all the tags.
                IList<TagItem> tagCollection = m_tagContainer.GetTags(new TagItemSortByTypeAndName());

                // Clear the list because its going to add all the tags.
                c_listTags.BeginUpdate();
                c_listTags.Items.Clear();

                // Add all the tags from the tag item.
                foreach (TagItem tag in tagCollection)
                {
                    TagSelectionListItem tagItem = new TagSelectionListItem(tag, this.HandleTagListChanged);
                    c_listTags.Items.Add(tagItem);
                }

                // Indicate the tag list updated.
                c_listTags.EndUpdate();

                // Clear the description because there is no focused item.
                c_txtDescription.Text = string.Empty;
            }
        }

        /// <summary>
        /// The selected item is changed so change the description.
        /// </summary>
        /// <param name="sender">object sending this event.</param>
        /// <param name="e">data for this event.</param>
        private void c_listTags_SelectedIndexChanged(object sender, EventArgs e)
        {
            TagSelectionListItem tagItem = c_listTags.FocusedItem as TagSelectionListItem;
            c_txtDescription.Text = (null != tagItem) ? tagItem.Tag.Description : string.Empty;
        }

        /// <summary>
        /// Show the available tags that can be added.
        /// </summary>
        /// <param name="sender">object sending this event.</param>
        /// <param name="e">data for this event.</param>
        private void c_mnuAdd_Click(object sender, EventArgs e)
        {
            using (TagListCatalogForm formTag = new TagListCatalogForm(null, m_tagContainer))
            {
                this.ShowDialogForm(formTag);
            }
        }

        /// <summary>
        /// Before the context menu for the tag is displayed determine the what options to show.
        /// </summary>
        /// <param name="sender">object sending this event.</param>
        /// <param name="e">data for this event.</param>
        private void c_mnuContextTag_Popup(object sender, EventArgs e)
        {
            // Only show the unassign if there is a list item.
            TagSelectionListItem tagItem = c_listTags.FocusedItem as TagSelectionListItem;
            c_mnuUnassign.Enabled = null != tagItem;
        }

        /// <summary>
        /// Prompt the user and if the user wants to remove the tag then remove the tag.
        /// </summary>
        /// <param name="sender">object sending this event.</param>
        /// <param name="e">data for this event.</param>
        private void c_mnuUnassign_Click(object sender, EventArgs e)
        {
            // Only do something if there is a tag.
            TagSelectionListItem tagItem = c_listTags.FocusedItem as TagSelectionListItem;
            if (null != tagItem)
            {
                string tagMessage = string.Format(CultureInfo.CurrentCulture, MainApplication.Properties.Resources.StrRemoveTagFormat, tagItem.Tag.Name);

                DialogResult tabMessageBoxAnswer = MessageBox.Show(tagMessage, MainApplication.Properties.Resources.StrMessageBoxHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (DialogResult.Yes == tabMessageBoxAnswer)
                {
                    // Show a busy cursor while the tag is unassigned.
                    using (new WaitCursor())
                    {
                        m_tagContainer.UnassignTagFromEquipment(tagItem.Tag);
                    }
                }
            }
        }

        /// <summary>
        /// Represents a tag in the selection list.
        /// </summary>
        private class TagSelectionListItem : SelectionListItem, IDisposable
        {
            /// <summary>
            /// The tag that this item represents. 
            /// </summary>
            private TagItem m_tag;

            /// <summary>
            /// The callback that is invoked to whenever a tag is updated.
            /// </summary>
            private Action<TagItem> m_tagsUpdateCallback;

            /// <summary>
            /// The connection used to listen when the tag item is updated.
            /// </summary>
            private Connection<TagItem> m_tagsUpdatedConnection;

            /// <summary>
            /// Initializes a new instance of the <see cref="TagSelectionListItem"/> class.
            /// </summary>
            /// <param name="tag">The tag that this item represents.</param>
            /// <param name="tagsUpdateCallback">The callback that is invoked to whenever a tag is updated.</param>
            public TagSelectionListItem(TagItem tag, Action<TagItem> tagsUpdateCallback)
                : base(tag.Name, tag.Description)
            {
                m_tag = tag;
                m_tagsUpdateCallback = tagsUpdateCallback;
                m_tagsUpdatedConnection = m_tag.OnUpdated.Connect(this.HandleTagUpdated);
                
                base.Header = tag.Name;
                base.Footer = tag.Description;
                base.Image = MainApplication.Properties.Resources.ImgTag;
            }

            /// <summary>
            /// Gets the tag that this item represents. 
            /// </summary>
            public TagItem Tag
            {
                get { return m_tag; }
            }

            /// <summary>
            /// Release all the memory held up by the tag selection list item.
            /// </summary>
            public void Dispose()
            {
                m_tagsUpdatedConnection.Dispose();
            }

            /// <summary>
            /// Handles when the tag object is updated.
            /// </summary>
            /// <param name="tag">The tag that is updated.</param>
            private void HandleTagUpdated(TagItem tag)
            {
                m_tagsUpdateCallback.Invoke(tag);
            }
        }
    }
}
