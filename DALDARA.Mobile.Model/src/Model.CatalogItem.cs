/*
 * Describes entries of an equipment catalog: a base item holds identity, naming and type data plus
 * a sorted private copy of its properties, and three subclasses add blade, rack-mount and
 * blade-enclosure details. Each constructor passes its shared arguments up the chain, so a blade
 * enclosure runs the CatalogItemRackEquipment and CatalogItem constructors before it sets its own
 * bay count, family and supported height. Collections handed in are copied into new lists, so
 * later changes to the caller's collection do not reach the item. The copies are exposed only as
 * read-only views.
 */
namespace DALDARA.Mobile.Model {

    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Base catalog entry whose Guid identifier is handed to Identifiable; its own fields are set
    /// once in the constructor and have no setters.
    /// </summary>
    public class CatalogItem : Identifiable<Guid> {

        private String m_itemId;
        private String m_modelName;
        private String m_partNumber;
        private String m_manufacturer;
        private RackEquipmentPowerType m_rackEquipmentPowerType;
        private RackEquipmentType m_rackEquipmentType;

        private List<CatalogProperty> m_catalogProperties;

        public CatalogItem(Guid identifier, String itemId, String modelName, String partNumber, String manufacturer, RackEquipmentPowerType rackEquipmentPowerType, RackEquipmentType rackEquipmentType, ICollection<CatalogProperty> catalogProperties)
            : base(identifier) {

            m_itemId = itemId;
            m_modelName = modelName;
            m_partNumber = partNumber;
            m_manufacturer = manufacturer;
            m_rackEquipmentPowerType = rackEquipmentPowerType;
            m_rackEquipmentType = rackEquipmentType;

            // A null collection becomes an empty list, so CatalogProperties never returns null;
            // otherwise the items are copied into a new list that the caller does not hold.
            m_catalogProperties = (catalogProperties == null) ? new List<CatalogProperty>() : new List<CatalogProperty>(catalogProperties);
            // Sorting once here, with the default ordering of CatalogProperty, means every read of
            // CatalogProperties sees the same order without sorting again.
            m_catalogProperties.Sort();
        }

        /// <summary>
        /// A null item id reads as String.Empty; ModelName and PartNumber follow the same rule, so
        /// callers can use the result without a null check.
        /// </summary>
        public String ItemId {
            get {
                if (m_itemId != null) {
                    return m_itemId;
                }
                return String.Empty;
            }
        }

        public String ModelName {
            get {
                if (m_modelName != null) {
                    return m_modelName;
                }
                return String.Empty;
            }
        }

        public String PartNumber {
            get {
                if (m_partNumber != null) {
                    return m_partNumber;
                }
                return String.Empty;
            }
        }


        /// <summary>
        /// Returned as stored, so unlike ItemId, ModelName and PartNumber this is null when the
        /// constructor received null.
        /// </summary>
        public String Manufacturer {
            get {
                return m_manufacturer;
            }
        }

        public RackEquipmentPowerType RackEquipmentPowerType {
            get {
                return m_rackEquipmentPowerType;
            }
        }

        public RackEquipmentType RackEquipmentType {
            get {
                return m_rackEquipmentType;
            }
        }

        /// <summary>
        /// AsReadOnly wraps the private list, so callers cannot add or remove properties and the
        /// order set in the constructor is kept.
        /// </summary>
        public IList<CatalogProperty> CatalogProperties {
            get {
                return m_catalogProperties.AsReadOnly();
            }
        }
    }

    /// <summary>
    /// Catalog entry for a blade; unlike the base fields, Width, Height and Family have public
    /// setters and can change after construction.
    /// </summary>
    public class CatalogItemBlade : CatalogItem {
        public BladeWidth Width { get; set; }
        public BladeHeight Height { get; set; }
        public string Family { get; set; }

        /// <summary>
        /// Takes height before width, the reverse of the property order, so positional callers must
        /// pass them in this order.
        /// </summary>
        public CatalogItemBlade(
            Guid identifier,
            String itemId,
            String modelName,
            String partNumber,
            String manufacturer,
            RackEquipmentPowerType rackEquipmentPowerType,
            RackEquipmentType rackEquipmentType,
            ICollection<CatalogProperty> catalogProperties,
            BladeHeight height,
            BladeWidth width,
            string family)
            : base(identifier, itemId, modelName, partNumber, manufacturer, rackEquipmentPowerType, rackEquipmentType, catalogProperties) {

            Width = width;
            Height = height;
            Family = family;
        }
    }


    /// <summary>
    /// Catalog entry for equipment mounted in a rack, adding a height in units, a 64-bit value
    /// returned exactly as given, and the mount positions it may use.
    /// </summary>
    public class CatalogItemRackEquipment : CatalogItem {

        private Int32 m_uHeight;
        private Int64 m_phaseVoltageBits;
        private List<RackMountPosition> m_availableRackMountPositions;

        public CatalogItemRackEquipment(
            Guid identifier,
            String itemId,
            String modelName,
            String partNumber,
            String manufacturer,
            RackEquipmentPowerType rackEquipmentPowerType,
            RackEquipmentType rackEquipmentType,
            Int32 uHeight,
            Int64 phaseVoltageBits,
            ICollection<RackMountPosition> availableRackMountPositions,
            ICollection<CatalogProperty> catalogProperties)
            : base(identifier, itemId, modelName, partNumber, manufacturer, rackEquipmentPowerType, rackEquipmentType, catalogProperties) {

            m_uHeight = uHeight;
            m_phaseVoltageBits = phaseVoltageBits;

            // Same null-to-empty and copy rule as the catalog properties, but the positions keep
            // the order they were given in and are not sorted.
            m_availableRackMountPositions = (availableRackMountPositions == null) ? new List<RackMountPosition>() : new List<RackMountPosition>(availableRackMountPositions);
        }

        /// <summary>
        /// A negative stored height reads as 0, for example -1 gives 0 while 2 gives 2; the field
        /// itself keeps the raw value.
        /// </summary>
        public Int32 UHeight {
            get {
                if (m_uHeight >= 0) {
                    return m_uHeight;
                }
                return 0;
            }
        }

        public Int64 PhaseVoltageBits {
            get {
                return m_phaseVoltageBits;
            }
        }

        /// <summary>
        /// Read-only view over the copied list, so callers cannot change which positions are
        /// available.
        /// </summary>
        public IList<RackMountPosition> AvailableRackMountPositions {
            get {
                return m_availableRackMountPositions.AsReadOnly();
            }
        }
    }


    /// <summary>
    /// Blade enclosure: rack-mounted equipment that also records a bay count, a family and a
    /// supported blade height, all settable after construction.
    /// </summary>
    public class CatalogItemBladeEnclosure : CatalogItemRackEquipment {
        public Int32 BayCount { get; set; }
        public string Family { get; set; }
        public BladeEnclosureHeight SupportBladeHeight { get; set; }

        /// <summary>
        /// The bladeFamily and supportedBladeHeights arguments are stored in Family and
        /// SupportBladeHeight.
        /// </summary>
        public CatalogItemBladeEnclosure(
            Guid identifier,
            String itemId,
            String modelName,
            String partNumber,
            String manufacturer,
            RackEquipmentPowerType rackEquipmentPowerType,
            RackEquipmentType rackEquipmentType,
            Int32 uHeight,
            Int64 phaseVoltageBits,
            ICollection<RackMountPosition> availableRackMountPositions,
            ICollection<CatalogProperty> catalogProperties,
            Int32 bayCount,
            string bladeFamily,
            BladeEnclosureHeight supportedBladeHeights)
            : base(identifier, itemId, modelName, partNumber, manufacturer, rackEquipmentPowerType, rackEquipmentType, uHeight, phaseVoltageBits, availableRackMountPositions, catalogProperties) {

            BayCount = bayCount;
            Family = bladeFamily;
            SupportBladeHeight = supportedBladeHeights;
        }
    }
}
