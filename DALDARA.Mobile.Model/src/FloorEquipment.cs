/*
 * Models one piece of floor equipment, rack or otherwise. Its scalar fields are set at
 * construction and refreshed by Updated. Its rack equipment, custom properties, tags, device and
 * parent room are loaded lazily from DataSource on first request and kept in fields. Every object
 * loaded or announced is added to IdentifiableRegistryCache, where the event classes look up
 * matching instances to push changes into them. Changes arrive through the internal methods, which
 * patch whichever caches are already loaded and then fire the matching Signal, but only if that
 * signal has been created. ClearData drops the caches so the next getter call reloads them.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
    public class FloorEquipment : Identifiable<Guid>, ICustomPropertyContainer, ITagContainer, IDeviceContainer
    {
        private FloorEquipmentType m_floorEquipmentType;
        /// <summary>
        /// Kept alongside the base identifier and returned by Guid; Updated never changes it.
        /// </summary>
        private Guid m_identifier;
        private string m_label;
        private string m_barcode;
        private string m_deviceId;
        private string m_modelName;
        private string m_logicName;
        private string m_rowLocationName;
        private int m_rowRank;
        private string m_manufacturer;
        private string m_partNumber;
        private int m_uHeight;

        /// <summary>
        /// Cache fields: null means not loaded yet. A getter that receives null from DataSource
        /// leaves the field null, so the next call tries again.
        /// </summary>
        private IdentifiableList<RackEquipment> m_rackEquipment;
        private IdentifiableList<CustomProperty> m_customProperties;
        private Device m_device;
        private IdentifiableList<TagItem> m_tagItems;
        private Room m_parentRoom;

        /// <summary>
        /// Each signal is created only on first read of its property; until then the internal
        /// notifiers skip firing it.
        /// </summary>
        private Signal<Room> m_onAddedToRoom;
        private Signal<Room> m_onRemovedFromRoom;
        private Signal<FloorEquipment> m_onUpdated;
        private Signal<RackEquipment> m_onRackEquipmentAdded;
        private Signal<RackEquipment> m_onRackEquipmentRemoved;
        private Signal<CustomProperty> m_onCustomPropertyAdded;
        private Signal<CustomProperty> m_onCustomPropertyRemoved;
        private Signal<ICustomPropertyContainer> m_onICustomPropertyContainerUpdated;
        private Signal<TagItem> m_onTagAssigned;
        private Signal<TagItem> m_onTagUnAssigned;
        private Signal<ITagContainer> m_onITagContainerUpdated;

        /// <summary>
        /// Stores the values as given, nulls and negatives included; the property getters normalise
        /// them on read.
        /// </summary>
        public FloorEquipment(Guid identifier, FloorEquipmentType floorEquipmentType, string label, string barcode, string deviceId,
                              string modelName, string logicName, string rowLocationName, int rowRank, string manufacturer,
                              string partNumber, int uHeight)
            : base(identifier)
        {
            m_floorEquipmentType = floorEquipmentType;
            m_identifier = identifier;
            m_label = label;
            m_barcode = barcode;
            m_deviceId = deviceId;
            m_modelName = modelName;
            m_logicName = logicName;
            m_rowLocationName = rowLocationName;
            m_rowRank = rowRank;
            m_manufacturer = manufacturer;
            m_partNumber = partNumber;
            m_uHeight = uHeight;
        }

        #region Public Properties

        public FloorEquipmentType FloorEquipmentType
        {
            get { return m_floorEquipmentType; }
        }

        public Guid Guid
        {
            get { return m_identifier; }
        }

        /// <summary>
        /// A null field reads as the empty string; the other string properties below follow the
        /// same rule.
        /// </summary>
        public string Label
        {
            get
            {
                if (m_label != null)
                    return m_label;

                return "";
            }
        }

        public string Barcode
        {
            get
            {
                if (m_barcode != null)
                    return m_barcode;

                return "";
            }
        }

        public string DeviceId
        {
            get
            {
                if (m_deviceId != null)
                    return m_deviceId;

                return "";
            }
        }

        public string ModelName
        {
            get
            {
                if (m_modelName != null)
                    return m_modelName;

                return "";
            }
        }

        public string LogicName
        {
            get
            {
                if (m_logicName != null)
                    return m_logicName;

                return "";
            }
        }

        public string RowLocationName
        {
            get
            {
                if (m_rowLocationName != null)
                    return m_rowLocationName;

                return "";
            }
        }

        /// <summary>
        /// Negative ranks read as 0; UHeight applies the same rule.
        /// </summary>
        public int RowRank
        {
            get
            {
                if (m_rowRank >= 0)
                    return m_rowRank;

                return 0;
            }
        }

        public string Manufacturer
        {
            get
            {
                if (m_manufacturer != null)
                    return m_manufacturer;

                return "";
            }
        }

        public string PartNumber
        {
            get
            {
                if (m_partNumber != null)
                    return m_partNumber;

                return "";
            }
        }

        public int UHeight
        {
            get
            {
                if (m_uHeight >= 0)
                    return m_uHeight;

                return 0;
            }
        }

        /// <summary>
        /// Falls back to the model name only when the label is null or empty. An empty model name
        /// is returned as is, and when both are null the result is the empty string.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (!string.IsNullOrEmpty(m_label))
                    return m_label;

                if ((m_modelName != null))
                    return m_modelName;
                return "";
            }
        }

        /// <summary>
        /// Joins row name and rank with a hyphen, e.g. row "B" with rank 4 gives "B-4"; with no row
        /// name the rank is not shown at all.
        /// </summary>
        public string RowLocationDisplayName
        {
            get
            {
                if (!string.IsNullOrEmpty(RowLocationName))
                    return String.Format("{0}-{1}", RowLocationName, RowRank);
                return "";
            }
        }

        /// <summary>
        /// Each signal property creates its Signal on first access and returns that same instance
        /// afterwards.
        /// </summary>
        public Signal<Room> OnAddedToRoom
        {
            get
            {
                if (m_onAddedToRoom == null)
                    m_onAddedToRoom = new Signal<Room>();
                return m_onAddedToRoom;
            }
        }

        public Signal<Room> OnRemovedFromRoom
        {
            get
            {
                if (m_onRemovedFromRoom == null)
                    m_onRemovedFromRoom = new Signal<Room>();
                return m_onRemovedFromRoom;
            }
        }

        public Signal<FloorEquipment> OnUpdated
        {
            get
            {
                if (m_onUpdated == null)
                    m_onUpdated = new Signal<FloorEquipment>();
                return m_onUpdated;
            }
        }

        public Signal<RackEquipment> OnRackEquipmentAdded
        {
            get
            {
                if (m_onRackEquipmentAdded == null)
                    m_onRackEquipmentAdded = new Signal<RackEquipment>();
                return m_onRackEquipmentAdded;
            }
        }

        public Signal<RackEquipment> OnRackEquipmentRemoved
        {
            get
            {
                if (m_onRackEquipmentRemoved == null)
                    m_onRackEquipmentRemoved = new Signal<RackEquipment>();
                return m_onRackEquipmentRemoved;
            }
        }

        public Signal<ICustomPropertyContainer> OnICustomPropertyContainerUpdated
        {
            get
            {
                if (m_onICustomPropertyContainerUpdated == null)
                    m_onICustomPropertyContainerUpdated = new Signal<ICustomPropertyContainer>();
                return m_onICustomPropertyContainerUpdated;
            }
        }

        public Signal<CustomProperty> OnCustomPropertyAdded
        {
            get
            {
                if (m_onCustomPropertyAdded == null)
                    m_onCustomPropertyAdded = new Signal<CustomProperty>();
                return m_onCustomPropertyAdded;
            }
        }

        public Signal<CustomProperty> OnCustomPropertyRemoved
        {
            get
            {
                if (m_onCustomPropertyRemoved == null)
                    m_onCustomPropertyRemoved = new Signal<CustomProperty>();
                return m_onCustomPropertyRemoved;
            }
        }

        #endregion Public Properties

        #region ITagContainer Members

        public Signal<ITagContainer> OnITagContainerUpdated
        {
            get
            {
                if (m_onITagContainerUpdated == null)
                    m_onITagContainerUpdated = new Signal<ITagContainer>();
                return m_onITagContainerUpdated;
            }
        }

        public Signal<TagItem> OnTagAssigned
        {
            get
            {
                if (m_onTagAssigned == null)
                    m_onTagAssigned = new Signal<TagItem>();
                return m_onTagAssigned;
            }
        }

        public Signal<TagItem> OnTagUnassigned
        {
            get
            {
                if (m_onTagUnAssigned == null)
                    m_onTagUnAssigned = new Signal<TagItem>();
                return m_onTagUnAssigned;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns a read-only list, which is always empty for non-rack equipment. For a rack, the
        /// first call merges plain rack equipment and container equipment from DataSource into one
        /// cache. The cache stays unset when either source returns null, so a later call retries.
        /// When a comparer is given, the cached list itself is sorted, so that order carries over
        /// to later calls made with null.
        /// </summary>
        public IList<RackEquipment> GetRackEquipment(IComparer<RackEquipment> comparison)
        {
            if (m_rackEquipment == null)
            {
                if (m_floorEquipmentType == FloorEquipmentType.Rack)
                {
                    IdentifiableList<RackEquipment> rackEquipmentList = DataSource.GetRackEquipment(this);
                    IdentifiableList<RackEquipment> rackEquipmentContainerList = DataSource.GetRackEquipmentContainer(this);

                    if (null != rackEquipmentList && null != rackEquipmentContainerList)
                    {
                        // Capacity is the sum of both counts; plain equipment is added first and
                        // containers after, until a sort reorders them.
                        m_rackEquipment = new IdentifiableList<RackEquipment>(rackEquipmentList.Count + rackEquipmentContainerList.Count);

                        foreach (RackEquipment rackEquipment in rackEquipmentList)
                        {
                            m_rackEquipment.Add(rackEquipment);
                        }
                        foreach (RackEquipment rackEquipmentContainer in rackEquipmentContainerList)
                        {
                            m_rackEquipment.Add(rackEquipmentContainer);
                        }
                    }
                }

                // Registering each item lets the event classes find this same instance by identity
                // and update it.
                if (m_rackEquipment != null)
                {
                    foreach (RackEquipment rackEquipment in m_rackEquipment)
                    {
                        IdentifiableRegistryCache.Add(rackEquipment);
                    }
                }
                else
                {
                    // Reached for non-racks and when either DataSource list was null; nothing is
                    // cached in that case.
                    return new IdentifiableList<RackEquipment>().AsReadOnly();
                }
            }

            if (comparison != null)
            {
                m_rackEquipment.Sort(comparison);
            }

            return m_rackEquipment.AsReadOnly();
        }

        /// <summary>
        /// Follows the same load, register and optional in-place sort steps as GetRackEquipment,
        /// but from a single DataSource call. A null result is not cached and gives an empty
        /// read-only list.
        /// </summary>
        public IList<CustomProperty> GetCustomProperties(IComparer<CustomProperty> comparison)
        {
            if (m_customProperties == null)
            {
                m_customProperties = DataSource.GetCustomProperties(this);

                if (null != m_customProperties)
                {
                    foreach (CustomProperty customProperty in m_customProperties)
                    {
                        IdentifiableRegistryCache.Add(customProperty);
                    }
                }
                else
                {
                    return new IdentifiableList<CustomProperty>().AsReadOnly();
                }
            }

            if (comparison != null)
            {
                m_customProperties.Sort(comparison);
            }

            return m_customProperties.AsReadOnly();
        }

        /// <summary>
        /// Looks the device up by the stored device id. A null result is not cached, so each call
        /// asks DataSource again until a device is found.
        /// </summary>
        public Device GetDevice()
        {
            if (m_device == null)
            {
                m_device = DataSource.GetDevice(m_deviceId);

                if (m_device != null)
                {
                    IdentifiableRegistryCache.Add(m_device);
                }
            }

            return m_device;
        }

        /// <summary>
        /// Same lazy load, register and in-place sort steps as GetCustomProperties, using the tags
        /// DataSource links to this equipment.
        /// </summary>
        public IList<TagItem> GetTags(IComparer<TagItem> comparison)
        {
            if (m_tagItems == null)
            {
                m_tagItems = DataSource.GetTagsForEquipment(this);

                if (null != m_tagItems)
                {
                    foreach (TagItem tagItem in m_tagItems)
                    {
                        IdentifiableRegistryCache.Add(tagItem);
                    }
                }
                else
                {
                    return new IdentifiableList<TagItem>().AsReadOnly();
                }
            }

            if (comparison != null)
            {
                m_tagItems.Sort(comparison);
            }

            return m_tagItems.AsReadOnly();
        }

        /// <summary>
        /// Loads and registers the room once. AddedToRoom and RemovedFromRoom also set this cache
        /// directly.
        /// </summary>
        public Room GetParentRoom()
        {
            if (m_parentRoom == null)
            {
                m_parentRoom = DataSource.GetParentRoom(this);

                if (m_parentRoom != null)
                {
                    IdentifiableRegistryCache.Add(m_parentRoom);
                }
            }

            return m_parentRoom;
        }

        /// <summary>
        /// Forwards the new label and barcode to DataSource and always returns true. The local
        /// fields change only when Updated is called later.
        /// </summary>
        public bool UpdateFloorEquipment(string label, string barcode)
        {
            DataSource.UpdateFloorEquipment(this, label, barcode);
            return true;
        }

        /// <summary>
        /// Returns null for non-rack equipment or a null catalog item; otherwise it registers
        /// whatever DataSource creates. The local rack list is not touched here; RackEquipmentAdded
        /// adds to it when notified.
        /// </summary>
        public RackEquipment AddRackEquipment(CatalogItem catalogItem, RackMountPosition rackMountPosition, int bottomUPosition)
        {
            if (m_floorEquipmentType == FloorEquipmentType.Rack && catalogItem != null)
            {
                RackEquipment rackEquipment = DataSource.AddRackEquipment(catalogItem, this, rackMountPosition, bottomUPosition);
                IdentifiableRegistryCache.Add(rackEquipment);
                return rackEquipment;
            }
            return null;
        }

        /// <summary>
        /// Null or empty names fail. Otherwise the result is true when no existing property has the
        /// name (exact, case-sensitive match), or when the property that has it is the one passed
        /// in, so keeping a property's own name passes. Loads the property cache if needed.
        /// </summary>
        public bool ValidateCustomPropertyName(string name, CustomProperty customProperty)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            var customPropertyList = GetCustomProperties(null);
            var customPropertyToValidate = customPropertyList.FirstOrDefault(cp => cp.Name == name);
            return (customPropertyToValidate == null || customPropertyToValidate == customProperty);
        }

        /// <summary>
        /// Nothing happens unless both arguments are non-null. The local cache is updated later
        /// through CustomPropertyAdded, not here.
        /// </summary>
        public void AddCustomProperty(string name, string value)
        {
            if (name != null && value != null)
            {
                DataSource.AddCustomProperty(this, name, value);
            }
        }

        /// <summary>
        /// Null and Category tags are never assignable. Any other tag passes only if no loaded tag
        /// has the same Identifier, which loads the tag cache if needed.
        /// </summary>
        public bool ValidateTagAssignability(TagItem tagItem)
        {
            if (tagItem == null || tagItem.TagType == TagType.Category)
            {
                return false;
            }
            var tagItemList = GetTags(null);
            var tagItemToValidate = tagItemList.FirstOrDefault(t => t.Identifier == tagItem.Identifier);
            return tagItemToValidate == null;
        }

        /// <summary>
        /// Only forwards to DataSource; the tag cache changes through TagAssigned and
        /// TagUnAssigned, as with unassigning below.
        /// </summary>
        public void AssignTagToEquipment(TagItem tagItem)
        {
            DataSource.AssignTagToEquipment(this, tagItem);
        }

        public void UnassignTagFromEquipment(TagItem tagItem)
        {
            DataSource.UnassignTagFromEquipment(this, tagItem);
        }

        /// <summary>
        /// Null or empty barcodes are accepted. A barcode held by floor equipment is valid only
        /// when that equipment has this Identifier. A barcode held by no floor equipment is valid
        /// only if no rack equipment holds it either.
        /// </summary>
        public bool IsValidBarcode(string barcode)
        {
            if(!string.IsNullOrEmpty(barcode))
            {
                FloorEquipment floorEquipment = DataSource.GetFloorEquipmentByBarcode(barcode);
                if (floorEquipment != null)
                {
                    return (floorEquipment.Identifier == Identifier);
                }
                else
                {
                    RackEquipment rackEquipment = DataSource.GetRackEquipmentByBarcode(barcode);
                    return rackEquipment == null;
                }
            }
            
            return true;
        }

        /// <summary>
        /// Passes Guid.Empty as the identifier of the item to skip.
        /// </summary>
        public ICollection<int> FindAvailableUPositions(int uHeight)
        {
            return FindAvailableUPositions(Guid.Empty, uHeight);
        }

        /// <summary>
        /// Returns the 1-based bottom U positions where a block of uHeight free units fits. Only
        /// front-mounted equipment counts, and the item with the given identifier is ignored, so
        /// its own span counts as free. Non-rack equipment gives an empty list. Example: a 10U rack
        /// with one front item at bottom U3, height 2, marks indices 2 and 3; asking for 2U then
        /// yields 1, 5, 6, 7, 8 and 9.
        /// </summary>
        public ICollection<int> FindAvailableUPositions(Guid identifier, int uHeight)
        {
            List<int> availableUPositions = new List<int>();

            if (m_floorEquipmentType == FloorEquipmentType.Rack)
            {
                // determine which U positions are unavailable
                bool[] unavailableUPositions = new bool[UHeight];
                // Loads the rack list if needed and sorts the cached list in place with
                // RackEquipmentSortByUPos.
                IList<RackEquipment> rackEquipmentList = GetRackEquipment(new RackEquipmentSortByUPos());

                foreach (RackEquipment rackEquipment in rackEquipmentList)
                {
                    if (identifier != rackEquipment.Identifier && (rackEquipment.RackMountPosition == RackMountPosition.Front))
                    {
                        // Bottom positions are 1-based, so U n sits at index n-1, and the span
                        // covers UHeight indices from there; bottom 3 with height 2 marks indices
                        // 2 and 3.
                        int startUPosition = rackEquipment.BottomUPosition - 1;
                        int endUPosition = rackEquipment.BottomUPosition + rackEquipment.UHeight - 1;

                        for (int uPos = startUPosition; uPos < endUPosition; ++uPos)
                        {
                            unavailableUPositions[uPos] = true;
                        }
                    }
                }

                // find all sequential positions big enough
                for (int uPos = 0; uPos < UHeight; ++uPos)
                {
                    // Each free index starts a fresh count that stops at the first taken index. A
                    // start is reported as soon as its run reaches uHeight, so overlapping starts
                    // such as 5 and 6 are both listed. A requested height of zero or less makes
                    // every free index qualify.
                    if (unavailableUPositions[uPos] == false)
                    {
                        int availableUHeight = 0;

                        for (int uPosTest = uPos; uPosTest < UHeight; ++uPosTest)
                        {
                            if (unavailableUPositions[uPosTest] == true)
                            {
                                break;
                            }

                            ++availableUHeight;

                            if (availableUHeight >= uHeight)
                            {
                                availableUPositions.Add(uPos + 1); // + 1 as uPos is array index
                                break;
                            }
                        }
                    }
                }
            }

            return availableUPositions.AsReadOnly();
        }

        /// <summary>
        /// Sorts the shared cache with the comparer, then copies distributors with non-zero
        /// PowerPhaseVoltageBits into a new read-only list. FindAllPowerConsumers applies the same
        /// rule to consumers.
        /// </summary>
        public IList<RackEquipment> FindAllPowerDistributors(IComparer<RackEquipment> comparison)
        {
            var rackEquipmentList = GetRackEquipment(comparison);
            var powerDistributorsList = rackEquipmentList.Where(powerDistributor => powerDistributor.RackEquipmentPowerType == RackEquipmentPowerType.PowerDistributor && powerDistributor.PowerPhaseVoltageBits != 0);

            return powerDistributorsList.ToList().AsReadOnly();
        }

        public IList<RackEquipment> FindAllPowerConsumers(IComparer<RackEquipment> comparison)
        {
            var rackEquipmentList = GetRackEquipment(comparison);
            var powerConsumerList = rackEquipmentList.Where(powerConsumer => powerConsumer.RackEquipmentPowerType == RackEquipmentPowerType.PowerConsumer && powerConsumer.PowerPhaseVoltageBits != 0);

            return powerConsumerList.ToList().AsReadOnly();
        }
        #endregion

        #region internal Methods

        /// <summary>
        /// Calls ClearData on loaded rack equipment and the parent room first, because those
        /// references are dropped right after. Scalar fields and signals are kept, and the next
        /// getter call reloads from DataSource.
        /// </summary>
        internal void ClearData()
        {
            if (m_rackEquipment != null)
            {
                foreach (RackEquipment rackEquipment in m_rackEquipment)
                {
                    rackEquipment.ClearData();
                }
            }
            if (m_parentRoom != null)
            {
                m_parentRoom.ClearData();
            }

            m_rackEquipment = null;
            m_customProperties = null;
            m_device = null;
            m_tagItems = null;
            m_parentRoom = null;
        }

        /// <summary>
        /// Caches and registers the room before firing, so a handler calling GetParentRoom gets it
        /// without a DataSource call.
        /// </summary>
        internal void AddedToRoom(Room room)
        {
            m_parentRoom = room;
            IdentifiableRegistryCache.Add(room);

            if (m_onAddedToRoom != null)
            {
                m_onAddedToRoom.Fire(room);
            }
        }

        /// <summary>
        /// Clears the cached parent, so a later GetParentRoom asks DataSource again; the room is
        /// still added to the registry.
        /// </summary>
        internal void RemovedFromRoom(Room room)
        {
            m_parentRoom = null;
            IdentifiableRegistryCache.Add(room);

            if (m_onRemovedFromRoom != null)
            {
                m_onRemovedFromRoom.Fire(room);
            }
        }

        /// <summary>
        /// Does nothing unless the identifiers match. Values are copied through the other object's
        /// getters, so nulls arrive as empty strings and negatives as 0. Loaded child caches are
        /// left as they are. The three update signals fire in this order, each only if it has been
        /// created.
        /// </summary>
        internal void Updated(FloorEquipment floorEquipment)
        {
            if (Identifier == floorEquipment.Identifier)
            {
                m_floorEquipmentType = floorEquipment.FloorEquipmentType;
                m_label = floorEquipment.Label;
                m_barcode = floorEquipment.Barcode;
                m_deviceId = floorEquipment.DeviceId;
                m_modelName = floorEquipment.ModelName;
                m_logicName = floorEquipment.LogicName;
                m_rowLocationName = floorEquipment.RowLocationName;
                m_rowRank = floorEquipment.RowRank;
                m_manufacturer = floorEquipment.Manufacturer;
                m_partNumber = floorEquipment.PartNumber;
                m_uHeight = floorEquipment.UHeight;

                if (m_onUpdated != null)
                {
                    m_onUpdated.Fire(this);
                }
                if (m_onICustomPropertyContainerUpdated != null)
                {
                    m_onICustomPropertyContainerUpdated.Fire(this);
                }
                if (m_onITagContainerUpdated != null)
                {
                    m_onITagContainerUpdated.Fire(this);
                }
            }
        }

        /// <summary>
        /// Only RackEquipment and RackEquipmentContainer types join the cache, and only when the
        /// cache is already loaded and lacks the item. The signal fires for every type.
        /// </summary>
        internal void RackEquipmentAdded(RackEquipment rackEquipment)
        {
            if (rackEquipment.RackEquipmentType == RackEquipmentType.RackEquipment || rackEquipment.RackEquipmentType == RackEquipmentType.RackEquipmentContainer)
            {
                IdentifiableRegistryCache.Add(rackEquipment);

                if (m_rackEquipment != null && !m_rackEquipment.Contains(rackEquipment))
                {
                    m_rackEquipment.Add(rackEquipment);
                }
            }

            if (m_onRackEquipmentAdded != null)
            {
                m_onRackEquipmentAdded.Fire(rackEquipment);
            }
        }

        /// <summary>
        /// Mirrors RackEquipmentAdded: only the two rack types are removed from a loaded cache,
        /// while the signal fires for any type.
        /// </summary>
        internal void RackEquipmentRemoved(RackEquipment rackEquipment)
        {
            if (rackEquipment.RackEquipmentType == RackEquipmentType.RackEquipment || rackEquipment.RackEquipmentType == RackEquipmentType.RackEquipmentContainer)
            {
                IdentifiableRegistryCache.Add(rackEquipment);

                if (m_rackEquipment != null && m_rackEquipment.Contains(rackEquipment))
                {
                    m_rackEquipment.Remove(rackEquipment);
                }
            }

            if (m_onRackEquipmentRemoved != null)
            {
                m_onRackEquipmentRemoved.Fire(rackEquipment);
            }
        }

        /// <summary>
        /// When the cache is not loaded yet nothing is added, since the next GetCustomProperties
        /// call fetches the full set; duplicates are skipped.
        /// </summary>
        internal void CustomPropertyAdded(CustomProperty customProperty)
        {
            IdentifiableRegistryCache.Add(customProperty);

            if ((m_customProperties != null) && !m_customProperties.Contains(customProperty))
            {
                m_customProperties.Add(customProperty);
            }

            if (m_onCustomPropertyAdded != null)
            {
                m_onCustomPropertyAdded.Fire(customProperty);
            }
        }

        /// <summary>
        /// Drops the property from the cache only when the cache is loaded, then fires the signal
        /// if it has been created.
        /// </summary>
        internal void CustomPropertyRemoved(CustomProperty customProperty)
        {
            IdentifiableRegistryCache.Add(customProperty);

            if (m_customProperties != null)
            {
                m_customProperties.Remove(customProperty);
            }

            if (m_onCustomPropertyRemoved != null)
            {
                m_onCustomPropertyRemoved.Fire(customProperty);
            }
        }

        /// <summary>
        /// Same steps as CustomPropertyAdded, applied to the tag cache.
        /// </summary>
        internal void TagAssigned(TagItem tagItem)
        {
            IdentifiableRegistryCache.Add(tagItem);

            if ((m_tagItems != null) && !m_tagItems.Contains(tagItem))
            {
                m_tagItems.Add(tagItem);
            }

            if (m_onTagAssigned != null)
            {
                m_onTagAssigned.Fire(tagItem);
            }
        }

        /// <summary>
        /// Same steps as CustomPropertyRemoved, applied to the tag cache.
        /// </summary>
        internal void TagUnAssigned(TagItem tagItem)
        {
            IdentifiableRegistryCache.Add(tagItem);

            if (m_tagItems != null)
            {
                m_tagItems.Remove(tagItem);
            }

            if (m_onTagUnAssigned != null)
            {
                m_onTagUnAssigned.Fire(tagItem);
            }
        }

        internal void DeviceAdded(Device device)
        {
            if (m_device != null)
            {
                m_device = device;
            }
        }

        /// <summary>
        /// Clears the cache so the next GetDevice call asks DataSource again.
        /// </summary>
        internal void DeviceRemoved(Device device)
        {
            m_device = null;
        }
        #endregion
    }
}
