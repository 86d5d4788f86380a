using System.Collections.Generic;
using DALDARA.Mobile.Model;

namespace DALDARA.Mobile.MainApplication
{
    /// <summary>
    /// This is a class for add/move on the rack grid
    /// </summary>
    public class AddMoveRackEquipmentRecord
    {
        /// <summary>
        /// Constructor; currently a default
        /// </summary>
        public AddMoveRackEquipmentRecord()
        {
        }

        /// <summary>
        /// Constructor that takes an equipment item
        /// </summary>
        public AddMoveRackEquipmentRecord(Equipment equipment, Room room, FloorEquipment floorEquipment,
            RackEquipment bladeEnclosure, RackEquipmentContainerItem blade)
        {            
            m_equipmentToMove = equipment;
            m_floorEquipment = floorEquipment;
            m_room = room;
            m_label = equipment.Label;
            m_barcode = equipment.Barcode;

            m_bladeEnclosure = bladeEnclosure;
            m_blade = blade;
        }

        #region private variables

        /// <summary>
        /// The room of the item being added or moved
        /// </summary>
        private Room m_room;

        /// <summary>
        /// The defined position on the floor
        /// </summary>
        private FloorEquipment m_floorEquipment;

        /// <summary>
        /// The catalog item being added
        /// </summary>
        private CatalogItem m_catalogItemToAdd;

        /// <summary>
        /// The equipment that is being moved
        /// </summary>
        private Equipment m_equipmentToMove;

        /// <summary>
        /// The blade enlosure containg this blade
        /// </summary>
        private RackEquipment m_bladeEnclosure;

        /// <summary>
        /// The blade containing devices
        /// </summary>
        private RackEquipmentContainerItem m_blade;

        /// <summary>
        /// The label of the built-in
        /// </summary>
        private string m_label;

        /// <summary>
        /// The barcode of the built-in
        /// </summary>
        private string m_barcode;

        /// <summary>
        /// The catalog properties
        /// </summary>
        private ICollection<CatalogProperty> m_catalogProperties;

        #endregion private variables

        #region public properties

        /// <summary>
        /// Returns true if this record is adding an item
        /// </summary>
        public bool IsAdding
        {
            get
            {
                // Return true if not null
                return (m_catalogItemToAdd != null);
            }
        }

        /// <summary>
        /// Returns true if this record is moving an item
        /// </summary>
        public bool IsMoving
        {
            get
            {
                // Return true if not null
                return (m_equipmentToMove != null);
            }
        }

        /// <summary>
        /// Catalog item to add
        /// </summary>
        public CatalogItem CatalogItemToAdd
        {
            get
            {
                return m_catalogItemToAdd;
            }
            set
            {
                m_catalogItemToAdd = value;
            }
        }

        /// <summary>
        /// Equipment item to move
        /// </summary>
        public Equipment EquipmentToMove
        {
            get
            {
                return m_equipmentToMove;
            }
            set
            {
                m_equipmentToMove = value;
            }
        }

        /// <summary>
        /// The room the item is being added or moved to
        /// </summary>
        public Room Room
        {
            get
            {
                return m_room;
            }
            set
            {
                m_room = value;
            }
        }

        /// <summary>
        /// The floor equipment the item is being added or moved to
        /// </summary>
        public FloorEquipment FloorEquipment
        {
            get
            {
                return m_floorEquipment;
            }
            set
            {
                m_floorEquipment = value;
            }
        }

        /// <summary>
        /// The label of the item being added or moved
        /// </summary>
        public string Label
        {
            get
            {
                return m_label;
            }
            set
            {
                m_label = value;
            }
        }

        /// <summary>
        /// The barcode of the item being added or moved
        /// </summary>
        public string Barcode
        {
            get
            {
                return m_barcode;
            }
            set
            {
                m_barcode = value;
            }
        }

        /// <summary>
        /// The catalog properties
        /// </summary>
        public ICollection<CatalogProperty> CatalogProperties
        {
            get
            {
                return m_catalogProperties;
            }
            set
            {
                m_catalogProperties = value;
            }
        }

        /// <summary>
        /// The enclosure if adding or moving to a blade
        /// </summary>
        public RackEquipment BladeEnclosure
        {
            get
            {
                return m_bladeEnclosure;
            }
            set
            {
                m_bladeEnclosure = value;
            }
        }

        /// <summary>
        /// The blade if moving to a blade
        /// </summary>
        public RackEquipmentContainerItem Blade
        {
            get
            {
                return m_blade;
            }
            set
            {
                m_blade = value;
            }
        }
        #endregion public properties
    }
}
