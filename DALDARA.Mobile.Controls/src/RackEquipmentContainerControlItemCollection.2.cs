/*
 * Keeps the enclosure control's units in insertion order and tells the control to repaint whenever
 * one is added. Both Add overloads end in the single-item Add, which appends the unit and
 * invalidates the control. Enumeration yields units in list order, and that order sets the
 * control's drawing order and hit-test priority. Units are held by reference, so later changes to
 * them show at the next repaint.
 */
namespace DALDARA.Mobile.Controls {
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// A wrapper around the List(T) for maintenance reasons.
    /// </summary>
    public class RackEquipmentContainerControlItemCollection : IEnumerable<RackEquipmentContainerControlItem>, IEnumerable {
        /// <summary>
        /// The collection constructor.
        /// </summary>
        /// <param name="rackEquipmentContainerControl">the control</param>
        public RackEquipmentContainerControlItemCollection(RackEquipmentContainerControl rackEquipmentContainerControl) {
            // The control passes itself in, so every add can invalidate the control that owns the
            // collection.
            m_rackEquipmentContainerControl = rackEquipmentContainerControl;
            m_items = new List<RackEquipmentContainerControlItem>();
        }

        /// <summary>
        /// Gets the number of RackEquipmentContainerControl Items in the collection.
        /// </summary>
        public int Count {
            get {
                return m_items.Count;
            }
        }

        /// <summary>
        /// accesses the RackEquipmentContainerControlItems in the collection.
        /// </summary>
        /// <param name="index">the index of the RackEquipmentContainerItem</param>
        /// <returns>the RackEquipmentcontainerControlItem</returns>
        public RackEquipmentContainerControlItem this[int index] {
            get {
                // An index outside 0..Count - 1 throws from the underlying List.
                return m_items[index];
            }
        }

        /// <summary>
        /// Adds a new Item to the control.
        /// </summary>
        /// <param name="location">The bay location to start the item.</param>
        /// <param name="width">The number of Bays to be taken up.</param>
        /// <param name="height">the number of U's to be taken up.</param>
        /// <param name="slot">the u value to start the item.</param>
        /// <param name="frontMounted">is the item front mounted.</param>
        /// <param name="reservation">is the item a reservation.</param>
        /// <returns>the RackEquipmentContainerControlItem added.</returns>
        public RackEquipmentContainerControlItem Add(int location, int width, int height, int slot, bool frontMounted, bool reservation) {
            // Every property is set from the arguments, so none of the unit's defaults survive.
            RackEquipmentContainerControlItem item = new RackEquipmentContainerControlItem();
            item.RackEquipmentContainerItemPosition = location;
            item.RackEquipmentContainerItemWidth = width;
            item.RackEquipmentContainerItemHeight = height;
            item.RackEquipmentContainerItemSlot = slot;
            item.FrontMounted = frontMounted;
            item.Reservation = reservation;

            return Add(item);
        }

        /// <summary>
        /// Adds a new Item to the control.
        /// </summary>
        /// <param name="item">the item to be added.</param>
        /// <returns>the RackEquipmentContainerControlItem added.</returns>
        public RackEquipmentContainerControlItem Add(RackEquipmentContainerControlItem item) {
            // Nothing is checked: the same instance can be added twice and then appears twice in
            // enumeration and drawing.
            m_items.Add(item);
            // Invalidate only queues a repaint, so several adds in a row lead to one paint, and
            // between BeginUpdate and EndUpdate that paint is skipped.
            m_rackEquipmentContainerControl.Invalidate();

            return item;
        }

        /// <summary>
        /// Gets the enumerator of this collection.
        /// </summary>
        /// <returns>the enumerator of this collection.</returns>
        public IEnumerator<RackEquipmentContainerControlItem> GetEnumerator() {
            // The iterator walks the live list, so adding a unit during a foreach over this
            // collection makes the enumeration throw.
            foreach (RackEquipmentContainerControlItem item in m_items) {
                yield return (item);
            }
        }

        /// <summary>
        /// The non-generic enumerator forwards to the typed one so both walk the same list.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator() {
            return this.GetEnumerator();
        }

        private RackEquipmentContainerControl m_rackEquipmentContainerControl;
        private List<RackEquipmentContainerControlItem> m_items;
    }
}
