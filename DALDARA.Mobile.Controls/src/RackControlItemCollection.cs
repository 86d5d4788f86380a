/*
 * Keeps each RackControlItem's Parent pointing at the owning RackControl while the item is in the
 * collection, and clears it when the item leaves. An item that leaves while it is the control's
 * HighlightItem also clears the highlight. Every insert, replace, remove or clear ends with a
 * Refresh of the control.
 */
using System.Collections.ObjectModel;

namespace DALDARA.Mobile.Controls {
    /// <summary>
    /// The rack control item collection class.
    /// </summary>
    public class RackControlItemCollection : Collection<RackControlItem> {
        private RackControl m_rackControl;

        internal RackControlItemCollection(RackControl rackControl) {
            m_rackControl = rackControl;
        }

        protected override void InsertItem(int index, RackControlItem item) {
            item.Parent = m_rackControl;
            base.InsertItem(index, item);
            m_rackControl.Refresh();
        }

        protected override void SetItem(int index, RackControlItem item) {
            // The outgoing item is detached, and the highlight cleared if it pointed at that item,
            // before the new item takes its slot.
            this[index].Parent = null;
            if (this[index] == m_rackControl.HighlightItem) {
                m_rackControl.HighlightItem = null;
            }
            item.Parent = m_rackControl;
            base.SetItem(index, item);
            m_rackControl.Refresh();
        }

        protected override void RemoveItem(int index) {
            this[index].Parent = null;
            if (this[index] == m_rackControl.HighlightItem) {
                m_rackControl.HighlightItem = null;
            }
            base.RemoveItem(index);
            m_rackControl.Refresh();
        }

        protected override void ClearItems() {
            // The highlight is cleared without any check, since no item remains that it could
            // refer to.
            m_rackControl.HighlightItem = null;
            foreach (RackControlItem rackControlItem in this) {
                rackControlItem.Parent = null;
            }
            base.ClearItems();
            m_rackControl.Refresh();
        }
    }
}
