/*
 * Holds one unit's placement for the enclosure control: its 1-based starting bay, width in bays,
 * height code, slot, mounting side and reservation flag. The properties are plain get and set with
 * no validation, and the control reads them when painting and hit-testing. The setters do not
 * repaint, so a change to a unit already added shows at the control's next repaint.
 */
namespace DALDARA.Mobile.Controls {
    /// <summary>
    /// Represents an item inside of a RackEquipmentContainerControl
    /// </summary>
    public class RackEquipmentContainerControlItem {
        /// <summary>
        /// creates a RackEquipmentContainerControl Item
        /// </summary>
        public RackEquipmentContainerControlItem() {
            // With these defaults a new unit is drawn: bay 1, one bay wide, full height, top slot,
            // front mounted, and not a reservation.
            m_position = 1;
            m_width = 1;
            m_height = 1;
            m_slot = 1;
            m_frontMounted = true;
            m_reservation = false;
        }

        /// <summary>
        /// Gets or Sets a value indicating if this RackEquipmentContainerControlItem is reservation.
        /// </summary>
        public bool Reservation {
            get {
                return m_reservation;
            }
            set {
                m_reservation = value;
            }
        }

        /// <summary>
        /// Gets or Sets a value indicating if this RackEquipmentContainerControlItem is front mounted.
        /// </summary>
        public bool FrontMounted {
            get {
                return m_frontMounted;
            }
            set {
                m_frontMounted = value;
            }
        }

        /// <summary>
        /// Gets or Sets the bay position of this RackEquipmentContainerControlItem.
        /// </summary>
        public int RackEquipmentContainerItemPosition {
            get {
                return m_position;
            }
            set {
                m_position = value;
            }
        }

        /// <summary>
        /// Gets or sets the width of this RackEquipmentControlItem.
        /// </summary>
        public int RackEquipmentContainerItemWidth {
            get {
                return m_width;
            }
            set {
                m_width = value;
            }
        }

        /// <summary>
        /// Gets or sets the height of this RackEquipmentControlItem.
        /// </summary>
        public int RackEquipmentContainerItemHeight {
            get {
                return m_height;
            }
            set {
                m_height = value;
            }
        }

        /// <summary>
        /// Gets or sets the starting height of this RackEquipmentControlItem.
        /// </summary>
        public int RackEquipmentContainerItemSlot {
            get {
                return m_slot;
            }
            set {
                m_slot = value;
            }
        }

        /// <summary>
        /// This is the first bay covered; a unit covers bays m_position through m_position +
        /// m_width - 1.
        /// </summary>
        private int m_position;
        /// <summary>
        /// This is a code, not a count: the control draws 1 as full height and 2 as half height,
        /// and draws any other value not at all.
        /// </summary>
        private int m_height;
        private int m_width;
        /// <summary>
        /// This only matters for half-height units: 1 is the top half and 2 is the bottom half.
        /// </summary>
        private int m_slot;
        private bool m_frontMounted;
        private bool m_reservation;
    }
}
