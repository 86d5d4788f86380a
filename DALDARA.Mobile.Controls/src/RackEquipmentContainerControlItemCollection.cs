/*
 * Item list for a RackEquipmentContainerControl that keeps each item's Parent link and the
 * control's HighlightItem in step with its contents. Added items get the control as parent and
 * removed or replaced ones lose it. A highlighted item that leaves the list clears the highlight,
 * and each change ends with one Refresh of the control.
 */
using System.Collections.ObjectModel;

namespace DALDARA.Mobile.Controls
{
    public class RackEquipmentContainerControlItemCollection : Collection<RackEquipmentContainerControlItem>
    {
        private RackEquipmentContainerControl m_rackEquipmentContainerControl;

        /// <summary>
        /// Only code in this assembly can create the collection; the control passed here receives
        /// every Parent link and Refresh.
        /// </summary>
        internal RackEquipmentContainerControlItemCollection(RackEquipmentContainerControl rackEquipmentContainerControl)
        {
            m_rackEquipmentContainerControl = rackEquipmentContainerControl;
        }

        protected override void InsertItem(int index, RackEquipmentContainerControlItem item)
        {
            item.Parent = m_rackEquipmentContainerControl;
            base.InsertItem(index, item);
            m_rackEquipmentContainerControl.Refresh();
        }

        protected override void SetItem(int index, RackEquipmentContainerControlItem item)
        {
            // The old item is read through this[index] before base.SetItem overwrites that slot.
            this[index].Parent = null;

            if (this[index] == m_rackEquipmentContainerControl.HighlightItem)
            {
                m_rackEquipmentContainerControl.HighlightItem = null;
            }

            item.Parent = m_rackEquipmentContainerControl;
            base.SetItem(index, item);
            m_rackEquipmentContainerControl.Refresh();
        }

        protected override void RemoveItem(int index)
        {
            // Detaching and the highlight check run before base.RemoveItem, because after it the
            // index points at the next item.
            this[index].Parent = null;

            if (this[index] == m_rackEquipmentContainerControl.HighlightItem)
            {
                m_rackEquipmentContainerControl.HighlightItem = null;
            }

            base.RemoveItem(index);
            m_rackEquipmentContainerControl.Refresh();
        }

        protected override void ClearItems()
        {
            // Every item leaves, so the highlight is cleared without checking which item held it.
            m_rackEquipmentContainerControl.HighlightItem = null;

            foreach (RackEquipmentContainerControlItem item in this)
            {
                item.Parent = null;
            }

            base.ClearItems();
            m_rackEquipmentContainerControl.Refresh();
        }
    }
}
