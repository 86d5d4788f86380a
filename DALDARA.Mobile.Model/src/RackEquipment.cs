/*
 * Models one rack-mounted unit that can also hold container items, act as a power distributor or
 * consumer, and carry tags. Related data (container items, tags, power cables, parent room or
 * floor equipment) is loaded from DataSource on first request, cached in fields, and each loaded
 * object is added to IdentifiableRegistryCache. The public update, move, delete, tag and connect
 * methods forward to DataSource without changing local fields. Local state changes through the
 * internal notifiers (Updated, AddedToRoom, ConnectedToPowerCable and so on), which patch the
 * caches and fire lazily created signals. ClearData drops the cached relations so the next getters
 * reload them.
 */
using System;
using System.Collections.Generic;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
    public class RackEquipment : Equipment, IDeviceContainer
    {
        #region Private members

        private RackEquipmentPowerType m_rackEquipmentPowerType;
        private RackEquipmentType m_rackEquipmentType;
        private string m_manufacturer;
        private string m_partNumber;
        private RackMountPosition m_rackMountPosition;
        private int m_bottomUPosition;
        private int m_uHeight;
        private PowerRedundancy m_powerRedundancy;
        /// <summary>
        /// Bit mask tested by CanConnect: two units can connect only when their masks share a set
        /// bit, e.g. 0b0110 &amp; 0b0100 = 0b0100 allows it, 0b0001 &amp; 0b0100 = 0 forbids it.
        /// </summary>
        private long m_powerPhaseVoltageBits;

        /// <summary>
        /// Private copies of the constructor or Updated input; the getters return AsReadOnly views
        /// over them.
        /// </summary>
        private List<RackMountPosition> m_availableRackMountPositions;
        private List<PowerPhase> m_powerPhases;

        /// <summary>
        /// Lazily loaded container items. Null means not loaded yet or cleared by ClearData; a null
        /// result from DataSource leaves it null, so the next getter call asks again.
        /// </summary>
        private IdentifiableList<RackEquipmentContainerItem> m_rackEquipmentContainerItem;

        /// <summary>
        /// Lazily loaded power cables, with the same null meaning as the container items; units of
        /// other power types get an empty list instead.
        /// </summary>
        private IdentifiableList<PowerCable> m_powerCables;

        /// <summary>
        /// Cached parent. AddedToRoom and AddedToFloorEquipment set one and null the other, and the
        /// Removed notifiers null both, but the two getters load each one independently.
        /// </summary>
        private Room m_parentRoom;
        private FloorEquipment m_parentFloorEquipment;

        private Signal<Room> m_onAddedToRoom;
        private Signal<Room> m_onRemovedFromRoom;
        private Signal<FloorEquipment> m_onAddedToFloorEquipment;
        private Signal<FloorEquipment> m_onRemovedFromFloorEquipment;

        private Signal<PowerCable> m_onConnectedToPowerCable;
        private Signal<PowerCable> m_onDisconnectedFromPowerCable;

        private Signal<RackEquipmentContainerItem> m_onAddToRackEquipmentContainer;
        private Signal<RackEquipmentContainerItem> m_onRemovedFromRackEquipmentContainer;

        private int m_bayCount;
        private BladeEnclosureHeight m_bladeEnclosureHeight;

        #endregion

        #region Constructor

        /// <summary>
        /// Forwards to the full constructor with 0 bays, BladeEnclosureHeight.Unspecified and an
        /// empty family.
        /// </summary>
        public RackEquipment(Guid identifier, RackEquipmentPowerType rackEquipmentPowerType, RackEquipmentType rackEquipmentType, string label, string manufacturer, string partNumber, string barcode, string deviceId, string modelName, string linkedEquipmentLocation, Guid linkedEquipmentIdentifier, EquipmentStage stage, RackMountPosition rackMountPosition, int bottomUPosition, int uHeight, PowerRedundancy powerRedundancy, long powerPhaseVoltageBits, ICollection<RackMountPosition> availableRackMountPositions, ICollection<PowerPhase> powerPhases)
            : this(identifier, rackEquipmentPowerType, rackEquipmentType, label, manufacturer, partNumber, barcode, deviceId,
                 modelName, linkedEquipmentLocation, linkedEquipmentIdentifier, stage, rackMountPosition, bottomUPosition, uHeight,
                 powerRedundancy, powerPhaseVoltageBits, availableRackMountPositions, powerPhases, 0, BladeEnclosureHeight.Unspecified, "")
        {
        }

        /// <summary>
        /// Starts as the empty string, but the full constructor overwrites it with the family
        /// argument as given, null included.
        /// </summary>
        String m_family = string.Empty;
        /// <summary>
        /// Label, model name, linked identifier and device id go to the base Equipment constructor;
        /// barcode, linked location and stage are set on inherited members here.
        /// </summary>
        public RackEquipment(Guid identifier, RackEquipmentPowerType rackEquipmentPowerType, 
            RackEquipmentType rackEquipmentType, string label, string manufacturer,
            string partNumber, string barcode, string deviceId, string modelName, 
            string linkedEquipmentLocation, Guid linkedEquipmentIdentifier, EquipmentStage stage,
            RackMountPosition rackMountPosition, int bottomUPosition, int uHeight, PowerRedundancy powerRedundancy,
            long powerPhaseVoltageBits, ICollection<RackMountPosition> availableRackMountPositions, 
            ICollection<PowerPhase> powerPhases, int bayCount, BladeEnclosureHeight bladeEnclosureHeight, string family) : 
            base(identifier, label, modelName, linkedEquipmentIdentifier, deviceId)
        {
            this.m_rackEquipmentPowerType = rackEquipmentPowerType;
            this.m_rackEquipmentType = rackEquipmentType;
            this.m_manufacturer = manufacturer;
            this.m_partNumber = partNumber;
            this.m_barcode = barcode;
            this.LinkedEquipmentLocation = linkedEquipmentLocation;
            this.Stage = stage;
            this.m_rackMountPosition = rackMountPosition;
            this.m_bottomUPosition = bottomUPosition;
            this.m_uHeight = uHeight;
            this.m_powerRedundancy = powerRedundancy;
            this.m_powerPhaseVoltageBits = powerPhaseVoltageBits;
            // Copies the caller's collections so later changes on their side don't reach this
            // object; a null argument becomes an empty list, so these fields are never null.
            this.m_availableRackMountPositions = (availableRackMountPositions != null) ? new List<RackMountPosition>(availableRackMountPositions) : new List<RackMountPosition>();
            this.m_powerPhases = (powerPhases != null) ? new List<PowerPhase>(powerPhases) : new List<PowerPhase>();
            m_bayCount = bayCount;
            m_bladeEnclosureHeight = bladeEnclosureHeight;
            m_family = family;
        }

        #endregion

        #region Public properties

        public RackEquipmentPowerType RackEquipmentPowerType
        {
            get
            {
                return m_rackEquipmentPowerType;
            }
        }

        public RackEquipmentType RackEquipmentType
        {
            get
            {
                return m_rackEquipmentType;
            }
        }

        /// <summary>
        /// Returns the inherited m_identifier field under a Guid-named property.
        /// </summary>
        public Guid Guid
        {
            get
            {
                return this.m_identifier;
            }
        }

        /// <summary>
        /// A null manufacturer reads as the empty string; Updated copies through this getter, so
        /// null is stored as "" after an update.
        /// </summary>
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

        public RackMountPosition RackMountPosition
        {
            get
            {
                return m_rackMountPosition;
            }
        }

        /// <summary>
        /// Negative stored positions read as 0, e.g. -2 gives 0 and 5 gives 5; Updated copies
        /// through this getter, so a negative value becomes 0 after an update.
        /// </summary>
        public int BottomUPosition
        {
            get
            {
                if (m_bottomUPosition >= 0)
                    return m_bottomUPosition;
                return 0;
            }
        }

        /// <summary>
        /// Clamped like BottomUPosition, but the UpdateEquipment and UpdateRackEquipmentContainer
        /// overloads send the raw m_uHeight field, so a negative height is passed on unchanged.
        /// </summary>
        public int UHeight
        {
            get
            {
                if (m_uHeight >= 0)
                    return m_uHeight;
                return 0;
            }
        }

        public PowerRedundancy PowerRedundancy
        {
            get
            {
                return m_powerRedundancy;
            }
        }

        public long PowerPhaseVoltageBits
        {
            get
            {
                return m_powerPhaseVoltageBits;
            }
        }

        /// <summary>
        /// Returns a read-only view over the current list. Updated replaces the list object rather
        /// than editing it, so a view taken before an update keeps showing the old positions.
        /// </summary>
        public IList<RackMountPosition> AvailableRackMountPositions
        {
            get
            {
                return m_availableRackMountPositions.AsReadOnly();
            }
        }

        public IList<PowerPhase> PowerPhases
        {
            get
            {
                return m_powerPhases.AsReadOnly();
            }
        }

        public int BayCount
        {
            get { return m_bayCount; }
        }

        public BladeEnclosureHeight BladeEnclosureHeight
        {
            get { return m_bladeEnclosureHeight; }
        }

        public String Family
        {
            get { return m_family; }
        }

        #endregion

        #region Events

        /// <summary>
        /// Each signal below is created on first access; the internal notifiers fire only signals
        /// that already exist, so nothing is raised until a caller has asked for it.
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

        public Signal<FloorEquipment> OnAddedToFloorEquipment
        {
            get
            {
                if (m_onAddedToFloorEquipment == null)
                    m_onAddedToFloorEquipment = new Signal<FloorEquipment>();
                return m_onAddedToFloorEquipment;
            }
        }

        public Signal<FloorEquipment> OnRemovedFromFloorEquipment
        {
            get
            {
                if (m_onRemovedFromFloorEquipment == null)
                    m_onRemovedFromFloorEquipment = new Signal<FloorEquipment>();
                return m_onRemovedFromFloorEquipment;
            }
        }

        public Signal<PowerCable> OnConnectedToPowerCable
        {
            get
            {
                if (m_onConnectedToPowerCable == null)
                    m_onConnectedToPowerCable = new Signal<PowerCable>();
                return m_onConnectedToPowerCable;
            }
        }

        public Signal<PowerCable> OnDisconnectedFromPowerCable
        {
            get
            {
                if (m_onDisconnectedFromPowerCable == null)
                    m_onDisconnectedFromPowerCable = new Signal<PowerCable>();
                return m_onDisconnectedFromPowerCable;
            }
        }

        public Signal<RackEquipmentContainerItem> OnAddedToRackEquipmentContainer
        {
            get
            {
                if(m_onAddToRackEquipmentContainer==null)
                    m_onAddToRackEquipmentContainer=new Signal<RackEquipmentContainerItem>();
                return m_onAddToRackEquipmentContainer;
            }
        }

        public Signal<RackEquipmentContainerItem> OnRemovedFromRackEquipmentContainer
        {
            get
            {
                if(m_onRemovedFromRackEquipmentContainer == null)
                    m_onRemovedFromRackEquipmentContainer=new Signal<RackEquipmentContainerItem>();
                return m_onRemovedFromRackEquipmentContainer;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Loads items from DataSource once, adds each to IdentifiableRegistryCache and keeps the
        /// list; a null load returns an empty read-only list without caching, so the next call
        /// loads again. A non-null comparer sorts the cached list in place, so that order persists
        /// for later calls that pass null.
        /// </summary>
        public IList<RackEquipmentContainerItem> GetRackEquipmentContainerItems(IComparer<RackEquipmentContainerItem> comparison)
        {
            if (m_rackEquipmentContainerItem == null)
            {
                m_rackEquipmentContainerItem = DataSource.GetRackEquipmentContainerItems(this);

                if (m_rackEquipmentContainerItem == null)
                {
                    IdentifiableList<RackEquipmentContainerItem> empty = new IdentifiableList<RackEquipmentContainerItem>();
                    return empty.AsReadOnly();
                }
                else
                {
                    foreach (RackEquipmentContainerItem bladeEquipment in m_rackEquipmentContainerItem)
                    {
                        IdentifiableRegistryCache.Add(bladeEquipment);
                    }
                }
            }

            if (comparison != null)
                m_rackEquipmentContainerItem.Sort(comparison);

            return m_rackEquipmentContainerItem.AsReadOnly();
        }

        /// <summary>
        /// Same load, register, sort-in-place and null-retry pattern as
        /// GetRackEquipmentContainerItems, applied to the inherited m_tagItems through
        /// DataSource.GetTagsForEquipment.
        /// </summary>
        public override IList<TagItem> GetTags(IComparer<TagItem> comparison)
        {
            if (m_tagItems == null)
            {
                m_tagItems = DataSource.GetTagsForEquipment(this);

                if (m_tagItems == null)
                {
                    IdentifiableList<TagItem> empty = new IdentifiableList<TagItem>();
                    return empty.AsReadOnly();
                }
                else
                {
                    foreach (TagItem tagItem in m_tagItems)
                    {
                        IdentifiableRegistryCache.Add(tagItem);
                    }
                }
            }

            if (comparison != null)
                m_tagItems.Sort(comparison);

            return m_tagItems.AsReadOnly();
        }

        /// <summary>
        /// Only PowerConsumer and PowerDistributor units query DataSource; any other power type
        /// gets an empty list that is cached at once, so DataSource is never asked for it. A null
        /// load is not cached and returns an empty view.
        /// </summary>
        public IList<PowerCable> GetPowerCables()
        {
            if (m_powerCables == null)
            {
                if (m_rackEquipmentPowerType == RackEquipmentPowerType.PowerConsumer || m_rackEquipmentPowerType == RackEquipmentPowerType.PowerDistributor)
                {
                    m_powerCables = DataSource.GetPowerCables(this);

                    if (m_powerCables == null)
                    {
                        IdentifiableList<PowerCable> empty = new IdentifiableList<PowerCable>();
                        return empty.AsReadOnly();
                    }
                }
                else
                {
                    m_powerCables = new IdentifiableList<PowerCable>();
                }

                foreach (PowerCable powerCable in m_powerCables)
                {
                    IdentifiableRegistryCache.Add(powerCable);
                }
            }

            return m_powerCables.AsReadOnly();
        }

        /// <summary>
        /// Caches the parent floor equipment once found; a null result is not cached, so each call
        /// asks DataSource again until one exists.
        /// </summary>
        public FloorEquipment GetParentFloorEquipment()
        {
            if (m_parentFloorEquipment == null)
            {
                m_parentFloorEquipment = DataSource.GetParentFloorEquipment(this);

                if (m_parentFloorEquipment != null)
                {
                    IdentifiableRegistryCache.Add(m_parentFloorEquipment);
                }
            }
            return m_parentFloorEquipment;
        }

        /// <summary>
        /// Same caching as GetParentFloorEquipment, for the parent room.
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
        /// Changes only power redundancy, resending the current label, the barcode field and the
        /// raw m_uHeight.
        /// </summary>
        public bool UpdateEquipment(PowerRedundancy powerRedundancy)
        {
            return UpdateEquipment(Label, m_barcode, powerRedundancy, m_uHeight);
        }

        /// <summary>
        /// Picks the DataSource call by equipment type: RackEquipment goes through UpdateEquipment,
        /// RackEquipmentContainer through UpdateRackEquipmentContainer, each keeping current
        /// redundancy and raw height; any other type returns false and sends nothing.
        /// </summary>
        public override bool UpdateEquipment(string label, string barcode)
        {
            if (RackEquipmentType == RackEquipmentType.RackEquipment)
                return UpdateEquipment(label, barcode, m_powerRedundancy, m_uHeight);
            else if (RackEquipmentType == RackEquipmentType.RackEquipmentContainer)
                return UpdateRackEquipmentContainer(label, barcode, m_powerRedundancy, m_uHeight);

            return false;
        }

        public bool UpdateRackEquipmentContainer(PowerRedundancy powerRedundancy)
        {
            return UpdateRackEquipmentContainer(Label, m_barcode, powerRedundancy, m_uHeight);
        }

        /// <summary>
        /// Returns true once DataSource has been called, whatever it does; this object's fields
        /// stay as they are until Updated copies fresh values in.
        /// </summary>
        public bool UpdateRackEquipmentContainer(string label, string barcode , PowerRedundancy powerRedundancy , int uHeight)
        {
            DataSource.UpdateRackEquipmentContainer(this, label, barcode, powerRedundancy, uHeight);
            return true;
        }

        public bool UpdateEquipment(string label, string barcode, PowerRedundancy powerRedundancy, int uHeight)
        {
            DataSource.UpdateRackEquipment(this, label, barcode, powerRedundancy, uHeight);
            return true;
        }

        /// <summary>
        /// Allowed only with a non-null destination while the stage is Existing or New; for any
        /// pending stage, such as PendingMoveSource, it returns false and DataSource is not called.
        /// </summary>
        public override bool MoveEquipment(FloorEquipment destinationFloorEquipment, RackMountPosition rackMountPosition, int bottomUPosition)
        {
            if ((destinationFloorEquipment != null))
            {
                if (Stage == EquipmentStage.Existing || Stage == EquipmentStage.New)
                {
                    DataSource.MoveRackEquipment(this, destinationFloorEquipment, rackMountPosition, bottomUPosition);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Uses the same stage rule as MoveEquipment: only Existing or New equipment is sent for
        /// deletion.
        /// </summary>
        public override bool DeleteEquipment()
        {
            if (Stage == EquipmentStage.Existing || Stage == EquipmentStage.New)
            {
                DataSource.DeleteRackEquipment(this);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Works only in the PendingMoveSource and PendingMoveDestination stages. It first looks
        /// for a RackEquipment with LinkedEquipmentIdentifier in IdentifiableRegistryCache and
        /// returns the first match; on a miss it loads it from DataSource and registers it. Any
        /// other stage returns null without a lookup.
        /// </summary>
        public RackEquipment GetLinkedEquipment()
        {
            if (Stage == EquipmentStage.PendingMoveSource || Stage == EquipmentStage.PendingMoveDestination)
            {
                IList<RackEquipment> linkedRackEquipments = IdentifiableRegistryCache.Find<RackEquipment>(new Identifiable<Guid>(LinkedEquipmentIdentifier));
                if (linkedRackEquipments.Count==0)
                {
                    RackEquipment rackEquipment = DataSource.GetRackEquipment(LinkedEquipmentIdentifier);

                    if (rackEquipment != null)
                    {
                        IdentifiableRegistryCache.Add(rackEquipment);
                    }
                    else
                    {
                        // A missing linked unit is traced and null is returned.
                        TraceEx.WriteLine("Linked equipment is null");
                    }

                    return rackEquipment;
                }
                return linkedRackEquipments[0];
            }

            return null;
        }

        public override void AssignTagToEquipment(TagItem tagItem)
        {
            DataSource.AssignTagToEquipment(this, tagItem);
        }

        public override void UnassignTagFromEquipment(TagItem tagItem)
        {
            DataSource.UnassignTagFromEquipment(this, tagItem);
        }

        /// <summary>
        /// Null or empty barcodes are always valid. If a rack unit already holds the barcode, it is
        /// valid only when that unit is this object, or, during a pending move, when its
        /// LinkedEquipmentIdentifier equals this Identifier. If no rack unit holds it, it is valid
        /// only when no floor equipment holds it either. Example: stage Existing, barcode held by
        /// another unit, result false.
        /// </summary>
        public override bool IsValidBarcode(string barcode)
        {
            if (!String.IsNullOrEmpty(barcode))
            {
                RackEquipment existingRackEquipment = DataSource.GetRackEquipmentByBarcode(barcode);

                if (existingRackEquipment != null)
                {
                    if (Stage == EquipmentStage.PendingMoveDestination || Stage == EquipmentStage.PendingMoveSource)
                        return ((existingRackEquipment.Identifier == this.Identifier) || (existingRackEquipment.LinkedEquipmentIdentifier == this.Identifier));

                    return (existingRackEquipment.Identifier == this.Identifier);
                }
                else
                {
                    FloorEquipment existingFloorEquipment = DataSource.GetFloorEquipmentByBarcode(barcode);
                    return existingFloorEquipment == null;
                }
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Requires two different, specified power types, then tests the voltage masks. Example:
        /// consumer bits 0b0110 and distributor bits 0b0100 give 0b0100, so true; 0b0001 with
        /// 0b0100 gives 0, so false. Because &amp; is symmetric, which side is labelled consumer
        /// does not change the result.
        /// </summary>
        public bool CanConnect(RackEquipment rackEquipment)
        {
            if (rackEquipment == null)
                return false;

            if (RackEquipmentPowerType == rackEquipment.RackEquipmentPowerType || RackEquipmentPowerType == RackEquipmentPowerType.Unspecified ||
                rackEquipment.RackEquipmentPowerType == RackEquipmentPowerType.Unspecified)
                return false;

            RackEquipment powerConsumer = (rackEquipment.RackEquipmentPowerType == RackEquipmentPowerType.PowerConsumer) ? rackEquipment : this;
            RackEquipment powerDistributor = (rackEquipment.RackEquipmentPowerType == RackEquipmentPowerType.PowerConsumer) ? this : rackEquipment;

            return ((powerConsumer.PowerPhaseVoltageBits & powerDistributor.PowerPhaseVoltageBits) != 0);
        }

        /// <summary>
        /// Connects a rack power distributor to a rack consumer
        /// </summary>
        public PowerCable ConnectPowerConnection(RackEquipment rackEquipment , PowerPhase powerPhase)
        {
            if (rackEquipment == null)
                return null;

            if (powerPhase == PowerPhase.None)
                return null;

            if (RackEquipmentPowerType == rackEquipment.RackEquipmentPowerType || RackEquipmentPowerType == RackEquipmentPowerType.Unspecified ||
                rackEquipment.RackEquipmentPowerType == RackEquipmentPowerType.Unspecified)
                return null;

            // Roles come from the argument: if it is the PowerConsumer, this object is the
            // distributor; otherwise this object is taken as the consumer. DataSource gets the
            // distributor first.
            RackEquipment powerConsumer = (rackEquipment.RackEquipmentPowerType == RackEquipmentPowerType.PowerConsumer) ? rackEquipment : this;
            RackEquipment powerDistributor = (rackEquipment.RackEquipmentPowerType == RackEquipmentPowerType.PowerConsumer) ? this : rackEquipment;

            // Returns DataSource's cable as is; the cached m_powerCables list changes only when
            // ConnectedToPowerCable is called. This path does not test voltage masks as CanConnect
            // does.
            return DataSource.ConnectPowerConnection(powerDistributor, powerConsumer, powerPhase);

        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Cascades ClearData to cached container items and parents before dropping the references,
        /// so the next getter calls reload them from DataSource. Cached tags, cables and the device
        /// are dropped without cascading.
        /// </summary>
        internal void ClearData()
        {
            if (m_rackEquipmentContainerItem != null)
            {
                foreach (RackEquipmentContainerItem bladeEquipment in m_rackEquipmentContainerItem)
                {
                    bladeEquipment.ClearData();
                }
            }

            if (m_parentRoom != null)
            {
                m_parentRoom.ClearData();
            }

            if (m_parentFloorEquipment != null)
            {
                m_parentFloorEquipment.ClearData();
            }

            m_powerCables = null;
            m_device = null;
            m_tagItems = null;
            m_parentFloorEquipment = null;
            m_parentRoom = null;
            m_rackEquipmentContainerItem = null;
        }

        /// <summary>
        /// Makes the room the only cached parent, registers it, and fires OnAddedToRoom if that
        /// signal exists.
        /// </summary>
        internal void AddedToRoom(Room room)
        {
            m_parentRoom = room;
            m_parentFloorEquipment = null;

            IdentifiableRegistryCache.Add(room);

            if (m_onAddedToRoom != null)
                m_onAddedToRoom.Fire(room);
        }

        /// <summary>
        /// Clears both parent caches, so the next GetParentRoom or GetParentFloorEquipment call
        /// reloads; the room is still added, not removed, in the registry.
        /// </summary>
        internal void RemovedFromRoom(Room room)
        {
            m_parentRoom = null;
            m_parentFloorEquipment = null;

            IdentifiableRegistryCache.Add(room);

            if (m_onRemovedFromRoom != null)
                m_onRemovedFromRoom.Fire(room);
        }

        /// <summary>
        /// Mirror of AddedToRoom: the floor equipment becomes the only cached parent.
        /// </summary>
        internal void AddedToFloorEquipment(FloorEquipment floorEquipment)
        {
            m_parentRoom = null;
            m_parentFloorEquipment = floorEquipment;

            IdentifiableRegistryCache.Add(floorEquipment);

            if (m_onAddedToFloorEquipment != null)
                m_onAddedToFloorEquipment.Fire(floorEquipment);
        }

        /// <summary>
        /// Mirror of RemovedFromRoom, for floor equipment.
        /// </summary>
        internal void RemovedFromFloorEquipment(FloorEquipment floorEquipment)
        {
            m_parentRoom = null;
            m_parentFloorEquipment = null;

            IdentifiableRegistryCache.Add(floorEquipment);

            if (m_onRemovedFromFloorEquipment != null)
                m_onRemovedFromFloorEquipment.Fire(floorEquipment);
        }

        /// <summary>
        /// Copies every value field from an instance with the same Identifier; a mismatch does
        /// nothing. Values are read through the public getters, so a null manufacturer or part
        /// number becomes "" and a negative BottomUPosition or UHeight becomes 0. Cached relations
        /// are left alone. Up to three signals fire: OnUpdated, the custom-property container
        /// signal and the tag container signal.
        /// </summary>
        internal void Updated(RackEquipment rackEquipment)
        {
            if (this.Identifier == rackEquipment.Identifier)
            {
                m_rackEquipmentPowerType = rackEquipment.RackEquipmentPowerType;
                m_rackEquipmentType = rackEquipment.RackEquipmentType;
                this.Label = rackEquipment.Label;
                m_manufacturer = rackEquipment.Manufacturer;
                m_partNumber = rackEquipment.PartNumber;
                m_barcode = rackEquipment.Barcode;
                this.DeviceId = rackEquipment.DeviceId;
                this.ModelName = rackEquipment.ModelName;
                this.LinkedEquipmentLocation = rackEquipment.LinkedEquipmentLocation;
                this.LinkedEquipmentIdentifier = rackEquipment.LinkedEquipmentIdentifier;
                this.Stage = rackEquipment.Stage;
                m_bottomUPosition = rackEquipment.BottomUPosition;
                m_rackMountPosition = rackEquipment.RackMountPosition;
                m_uHeight = rackEquipment.UHeight;
                m_powerRedundancy = rackEquipment.PowerRedundancy;
                m_powerPhaseVoltageBits = rackEquipment.PowerPhaseVoltageBits;
                // New list objects are built, so read-only views handed out earlier keep the old
                // contents.
                m_availableRackMountPositions = (rackEquipment.AvailableRackMountPositions != null) ? 
                    new List<RackMountPosition>(rackEquipment.AvailableRackMountPositions) : new List<RackMountPosition>();
                m_powerPhases = (rackEquipment.PowerPhases != null) ?
                    new List<PowerPhase>(rackEquipment.PowerPhases) : new List<PowerPhase>();
                m_bladeEnclosureHeight = rackEquipment.BladeEnclosureHeight;
                m_bayCount = rackEquipment.BayCount;
                m_family = rackEquipment.Family;

                if (m_onUpdated != null)
                    m_onUpdated.Fire(this);

                if (m_onICustomPropertyContainerUpdated != null)
                    m_onICustomPropertyContainerUpdated.Fire(this);

                if (m_onITagContainerUpdated != null)
                    m_onITagContainerUpdated.Fire(this);
            }
        }

        /// <summary>
        /// Appends the cable only when the list is already loaded and lacks it; when the list isn't
        /// loaded nothing is stored, and the next GetPowerCables loads from DataSource instead.
        /// </summary>
        internal void ConnectedToPowerCable(PowerCable powerCable)
        {
            IdentifiableRegistryCache.Add(powerCable);

            if (m_powerCables != null && !m_powerCables.Contains(powerCable))
            {
                m_powerCables.Add(powerCable);
            }

            if (m_onConnectedToPowerCable != null)
            {
                m_onConnectedToPowerCable.Fire(powerCable);
            }
        }

        /// <summary>
        /// Removes the cable from the loaded list only; an unloaded list stays null.
        /// </summary>
        internal void DisconnectedFromPowerCable(PowerCable powerCable)
        {
            IdentifiableRegistryCache.Add(powerCable);

            if (m_powerCables != null)
            {
                m_powerCables.Remove(powerCable);
            }

            if (m_onDisconnectedFromPowerCable != null)
            {
                m_onDisconnectedFromPowerCable.Fire(powerCable);
            }
        }

        /// <summary>
        /// Stores the new device only when one is already cached; while m_device is null the
        /// argument is not kept.
        /// </summary>
        internal void DeviceAdded(Device device)
        {
            if (m_device != null)
            {
                m_device = device;
            }
        }

        /// <summary>
        /// Clears the cached device whatever argument is passed.
        /// </summary>
        internal void DeviceRemoved(Device device)
        {
            m_device = null;
        }

        /// <summary>
        /// Same pattern as ConnectedToPowerCable for container items: register, append if loaded
        /// and absent, then fire.
        /// </summary>
        internal void RackEquipmentContainerItemAdded(RackEquipmentContainerItem bladeEquipment)
        {
            IdentifiableRegistryCache.Add(bladeEquipment);
            if (m_rackEquipmentContainerItem != null && !m_rackEquipmentContainerItem.Contains(bladeEquipment))
            {
                m_rackEquipmentContainerItem.Add(bladeEquipment);
            }

            if(m_onAddToRackEquipmentContainer!=null)
            {
                m_onAddToRackEquipmentContainer.Fire(bladeEquipment);
            }
        }

        /// <summary>
        /// Counterpart of RackEquipmentContainerItemAdded, for removals.
        /// </summary>
        internal void RackEquipmentContainerItemRemoved(RackEquipmentContainerItem bladeEquipment)
        {
            IdentifiableRegistryCache.Add(bladeEquipment);
            if (m_rackEquipmentContainerItem != null)
            {
                m_rackEquipmentContainerItem.Remove(bladeEquipment);
            }

            if(m_onRemovedFromRackEquipmentContainer!=null)
            {
                m_onRemovedFromRackEquipmentContainer.Fire(bladeEquipment);
            }
        }

        #endregion

        #region RackEquipmentContainer methods

        /// <summary>
        /// A null catalog item returns null without calling DataSource. Otherwise the item
        /// DataSource creates is registered and appended to the loaded list if absent, so a later
        /// GetRackEquipmentContainerItems includes it without reloading.
        /// </summary>
        public RackEquipmentContainerItem AddRackEquipmentContainerItem(CatalogItem catalogItem, BladePosition bladePosition)
        {
            if (catalogItem != null)
            {
                RackEquipmentContainerItem bladeEquipment = DataSource.AddRackEquipmentContainerItem(catalogItem, this, bladePosition);

                IdentifiableRegistryCache.Add(bladeEquipment);

                if (m_rackEquipmentContainerItem != null && !m_rackEquipmentContainerItem.Contains(bladeEquipment))
                {
                    m_rackEquipmentContainerItem.Add(bladeEquipment);
                }

                return bladeEquipment;
            }
            return null;
        }

        /// <summary>
        /// Forwards the item, this container's Identifier and the position to DataSource; no cached
        /// list is changed here.
        /// </summary>
        public void MoveRackEquipmentContainerItem(Equipment equipment, BladePosition position)
        {
            DataSource.MoveRackEquipmentCointainerItem(equipment, this.Identifier, position);
        }

        #endregion
    }
}
