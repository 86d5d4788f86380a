/*
 * Describes one item inside a RackEquipmentContainerControl: mounting side, a reservation flag,
 * and a position, height, width and slot. While Parent is set, every setter except the position
 * setter calls the owning control's Refresh; the position setter only stores its value.
 * RackEquipmentContainerControlItemCollection sets Parent when an item is inserted or put in place
 * of another, and clears it when the item leaves.
 */
namespace DALDARA.Mobile.Controls
{
    public class RackEquipmentContainerControlItem
    {
        private bool m_frontMounted;
        private bool m_reservation;
        private int m_rackEquipmentContainerItemPosition;
        private int m_rackEquipmentContainerItemWidth;
        private int m_rackEquipmentContainerItemSlot;
        private int m_rackEquipmentContainerItemHeight;
        private RackEquipmentContainerControl m_parent;

        /// <summary>
        /// Leaves both flags false, every number 0 and no parent until a collection attaches the
        /// item.
        /// </summary>
        public RackEquipmentContainerControlItem()
        {
        }

        /// <summary>
        /// The arguments come in the order position, height, width, slot, which differs from the
        /// order of the fields. Because all four are ints, swapping height and width at a call site
        /// still compiles.
        /// </summary>
        public RackEquipmentContainerControlItem(
            bool frontMounted,
            bool reservation,
            int rackEquipmentContainerItemPosition,
            int rackEquipmentContainerItemHeight,
            int rackEquipmentContainerItemWidth,
            int rackEquipmentContainerItemSlot)
        {
            m_frontMounted = frontMounted;
            m_reservation = reservation;
            m_rackEquipmentContainerItemPosition = rackEquipmentContainerItemPosition;
            m_rackEquipmentContainerItemWidth = rackEquipmentContainerItemWidth;
            m_rackEquipmentContainerItemSlot = rackEquipmentContainerItemSlot;
            m_rackEquipmentContainerItemHeight = rackEquipmentContainerItemHeight;

        }

        public bool FrontMounted
        {
            get
            {
                return m_frontMounted;
            }
            set
            {
                m_frontMounted = value;
                if (m_parent != null)
                {
                    m_parent.Refresh();
                }
            }
        }

        public bool Reservation
        {
            get
            {
                return m_reservation;
            }
            set
            {
                m_reservation = value;
                if (m_parent != null)
                {
                    m_parent.Refresh();
                }
            }
        }

        /// <summary>
        /// Unlike the other setters, this one stores the value without calling Refresh, so the
        /// parent is not notified.
        /// </summary>
        public int RackEquipmentContainerItemPosition
        {
            get { return m_rackEquipmentContainerItemPosition; }
            set { m_rackEquipmentContainerItemPosition = value; }
        }

        public int RackEquipmentContainerItemWidth
        {
            get { return m_rackEquipmentContainerItemWidth; }
            set
            {
                m_rackEquipmentContainerItemWidth = value;
                if (m_parent != null)
                {
                    m_parent.Refresh();
                }
            }
        }
        public int RackEquipmentContainerItemSlot
        {
            get { return m_rackEquipmentContainerItemSlot; }
            set
            {
                m_rackEquipmentContainerItemSlot = value;
                if (m_parent != null)
                {
                    m_parent.Refresh();
                }
            }
        }
        public int RackEquipmentContainerItemHeight
        {
            get { return m_rackEquipmentContainerItemHeight; }
            set
            {
                m_rackEquipmentContainerItemHeight = value;
                if (m_parent != null)
                {
                    m_parent.Refresh();
                }
            }
        }

        /// <summary>
        /// Written only by code in this assembly, such as the item collection, which sets it on
        /// insert or replacement and clears it on removal.
        /// </summary>
        public RackEquipmentContainerControl Parent
        {
            get
            {
                return m_parent;
            }
            internal set
            {
                m_parent = value;
            }
        }
    }
}
