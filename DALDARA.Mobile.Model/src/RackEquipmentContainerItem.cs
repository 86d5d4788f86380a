/*
 * Models a blade, an Equipment that sits in a rack equipment container, with its power type, size,
 * slot and bay data. Parent links to the container and the room are set only by the internal Added
 * and Removed notifiers, which also register the parent in the registry cache and fire lazily
 * created signals. Updated copies every field from another instance with the same identifier,
 * while the public delete, update and tag methods forward to DataSource. RackEquipmentSortByUPos
 * orders RackEquipment for display by mount side and U position.
 */
namespace DALDARA.Mobile.Model {

    using System;
    using System.Collections.Generic;
    using DALDARA.Mobile.Foundation;

    public class RackEquipmentContainerItem : Equipment {

        private RackEquipmentPowerType m_bladeEquipmentType;
        private String m_manufacturer;
        private String m_partNumber;
        private BladeHeight m_bladeHeight;
        private BladeWidth m_bladeWidth;
        private RackEquipmentContainerItemSlot m_slot;
        private Int32 m_bayPositionNumber;
        private RackEquipment m_parentRackEquipmentContainer;
        private int m_positionInBladeEnclosure;

        private Signal<RackEquipment> m_onRackEquipmentContainerItemAdded;
        private Signal<RackEquipment> m_onRackEquipmentContainerItemRemoved;

        private Signal<Room> m_onAddedToRoom;
        private Signal<Room> m_onRemovedFromRoom;

        private Room m_parentRoom;

        private string m_bladeFamily;

        /// <summary>
        /// Passes identifier, label, model name, linked identifier and device id to Equipment and
        /// sets the remaining fields itself, including the protected stage, linked location and
        /// barcode.
        /// </summary>
        public RackEquipmentContainerItem(Guid identifier, RackEquipmentPowerType bladeEquipmentType, String label, String barcode, String manufacturer, String modelName, String partNumber, EquipmentStage stage, BladeHeight bladeHeight, BladeWidth bladeWidth, RackEquipmentContainerItemSlot slot, Int32 bayPositionNumber, int positionInBladeEnclosure, string family, Guid linkedEquipmentIdentifier, string linkedLocation, string deviceId)
            : base(identifier, label, modelName, linkedEquipmentIdentifier, deviceId) {

            m_bladeEquipmentType = bladeEquipmentType;
            m_partNumber = partNumber;
            Stage = stage;
            LinkedEquipmentLocation = linkedLocation;
            m_barcode = barcode;
            m_manufacturer = manufacturer;
            m_bladeHeight = bladeHeight;
            m_bladeWidth = bladeWidth;
            m_slot = slot;
            m_bayPositionNumber = bayPositionNumber;
            m_positionInBladeEnclosure = positionInBladeEnclosure;
            m_bladeFamily = family;
        }


        public RackEquipmentPowerType BladeEquipmentPowerType {
            get {
                return m_bladeEquipmentType;
            }
        }

        /// <summary>
        /// Returns the same Guid as Identifier, read from the protected copy kept by Equipment.
        /// </summary>
        public Guid Guid {
            get {
                return m_identifier;
            }
        }

        public String Manufacturer {
            get {
                if (m_manufacturer != null) {
                    return m_manufacturer;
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

        public BladeHeight BladeHeight {
            get {
                return m_bladeHeight;
            }
        }

        public BladeWidth BladeWidth {
            get {
                return m_bladeWidth;
            }
        }

        /// <summary>
        /// Unlike Manufacturer and PartNumber, this may return null.
        /// </summary>
        public string BladeFamily {
            get {
                return m_bladeFamily;
            }
        }

        public Int32 BayPositionNumber {
            get {
                return m_bayPositionNumber;
            }
        }

        public int PositionInBladeEnclosure {
            get {
                return m_positionInBladeEnclosure;
            }
        }

        public RackEquipmentContainerItemSlot Slot {
            get {
                // Any negative stored value is reported as Unspecified; zero and above are
                // returned as stored.
                if ((Int32)m_slot >= 0) {
                    return m_slot;
                }
                return RackEquipmentContainerItemSlot.Unspecified;
            }
        }


        public Signal<Room> OnAddedToRoom {
            get {
                // Signals are created on first read, so the internal notifiers fire only once a
                // listener has asked for them.
                if (m_onAddedToRoom == null) {
                    m_onAddedToRoom = new Signal<Room>();
                }
                return m_onAddedToRoom;
            }
        }

        public Signal<Room> OnRemovedFromRoom {
            get {
                if (m_onRemovedFromRoom == null) {
                    m_onRemovedFromRoom = new Signal<Room>();
                }
                return m_onRemovedFromRoom;
            }
        }


        public Signal<RackEquipment> OnAddedToRackEquipmentContainer {
            get {
                if (m_onRackEquipmentContainerItemAdded == null) {
                    m_onRackEquipmentContainerItemAdded = new Signal<RackEquipment>();
                }
                return m_onRackEquipmentContainerItemAdded;
            }
        }

        public Signal<RackEquipment> OnRemovedFromRackEquipmentContainer {
            get {
                if (m_onRackEquipmentContainerItemRemoved == null) {
                    m_onRackEquipmentContainerItemRemoved = new Signal<RackEquipment>();
                }
                return m_onRackEquipmentContainerItemRemoved;
            }
        }


        internal void AddedToRoom(Room room) {
            // Stores the room for ClearData and registers it in the registry cache before the
            // signal fires.
            m_parentRoom = room;
            IdentifiableRegistryCache.Add(room);
            if (m_onAddedToRoom != null) {
                m_onAddedToRoom.Fire(room);
            }
        }

        internal void RemovedFromRoom(Room room) {
            // Clears the parent link but still registers the room argument in the registry cache.
            m_parentRoom = null;
            IdentifiableRegistryCache.Add(room);
            if (m_onRemovedFromRoom != null) {
                m_onRemovedFromRoom.Fire(room);
            }
        }

        internal void AddedToRackEquipmentContainer(RackEquipment rackEquipment) {
            // Stored so ClearData can reach the container; registered before the signal fires.
            m_parentRackEquipmentContainer = rackEquipment;
            IdentifiableRegistryCache.Add(rackEquipment);
            if (m_onRackEquipmentContainerItemAdded != null) {
                m_onRackEquipmentContainerItemAdded.Fire(rackEquipment);
            }
        }

        internal void RemovedFromRackEquipmentContainer(RackEquipment rackEquipment) {
            m_parentRackEquipmentContainer = null;
            IdentifiableRegistryCache.Add(rackEquipment);
            if (m_onRackEquipmentContainerItemRemoved != null) {
                m_onRackEquipmentContainerItemRemoved.Fire(rackEquipment);
            }
        }


        internal void DeviceAdded(Device device) {
            // Replaces the device only when one is already cached; with none cached, GetDevice
            // loads it on its next call.
            if (m_device != null) {
                m_device = device;
            }
        }

        internal void DeviceRemoved(Device device) {
            // Drops the cached device whatever is passed, so the next GetDevice asks DataSource
            // again.
            m_device = null;
        }


        internal void Updated(RackEquipmentContainerItem rackEquipmentContainerItem) {

            // Copies only when the identifiers match; an instance with a different identifier is
            // ignored and no signal fires.
            if (this.Identifier == rackEquipmentContainerItem.Identifier) {

                m_bladeEquipmentType = rackEquipmentContainerItem.BladeEquipmentPowerType;
                this.Label = rackEquipmentContainerItem.Label;
                // Values are read through the public getters. A null manufacturer, part number,
                // barcode, label or model name is therefore stored as an empty string, and a
                // negative slot as Unspecified.
                m_manufacturer = rackEquipmentContainerItem.Manufacturer;
                m_partNumber = rackEquipmentContainerItem.PartNumber;
                m_barcode = rackEquipmentContainerItem.Barcode;
                this.ModelName = rackEquipmentContainerItem.ModelName;
                Stage = rackEquipmentContainerItem.Stage;
                m_slot = rackEquipmentContainerItem.Slot;

                m_bladeHeight = rackEquipmentContainerItem.BladeHeight;

                m_bladeWidth = rackEquipmentContainerItem.BladeWidth;
                m_bayPositionNumber = rackEquipmentContainerItem.BayPositionNumber;
                m_positionInBladeEnclosure = rackEquipmentContainerItem.PositionInBladeEnclosure;
                m_bladeFamily = rackEquipmentContainerItem.BladeFamily;
                // Only the device id is copied; a device already cached by GetDevice is kept.
                this.DeviceId = rackEquipmentContainerItem.DeviceId;

                // Only OnUpdated fires; parent links, tags and custom properties are left as they
                // were.
                if (m_onUpdated != null) {
                    m_onUpdated.Fire(this);
                }
            }
        }

        public bool DeleteRackEquipmentContainerItem() {
            // Only Existing or New items are deleted; pending-change stages return false without
            // calling DataSource. DeleteEquipment applies the same rule.
            if (Stage == EquipmentStage.Existing || Stage == EquipmentStage.New) {
                DataSource.DeleteRackEquipmentContainerItem(this);
                return true;
            }
            return false;
        }

        public RackEquipmentContainerItem GetLinkedEquipment() {
            // Only items in a pending move stage look up a linked item; any other stage returns
            // null.
            if (Stage == EquipmentStage.PendingMoveSource || Stage == EquipmentStage.PendingMoveDestination) {

                // A plain Identifiable<Guid> serves as the search key, carrying only the linked
                // identifier.
                IList<RackEquipmentContainerItem> list = IdentifiableRegistryCache.Find<RackEquipmentContainerItem>(new Identifiable<Guid>(LinkedEquipmentIdentifier));
                if (list.Count == 0) {

                    // On a registry miss the item is loaded from DataSource and registered, so
                    // later calls find it in the registry; a null load is traced and returned as
                    // null.
                    RackEquipmentContainerItem rackEquipment = DataSource.GetRackEquipmentContainerItem(LinkedEquipmentIdentifier);
                    if (rackEquipment != null) {
                        IdentifiableRegistryCache.Add(rackEquipment);
                    }
                    else {
                        TraceEx.WriteLine("Linked equipment is null");
                    }
                    return rackEquipment;
                }
                // With several matches, the first one the registry returns is used.
                return list[0];
            }
            return null;
        }

        public void ClearData() {
            // Clears the cached data of the parent container and the parent room, if this item has
            // been told of either.
            if (m_parentRackEquipmentContainer != null) {
                m_parentRackEquipmentContainer.ClearData();
            }
            if (m_parentRoom != null) {
                m_parentRoom.ClearData();
            }
        }

        public override void AssignTagToEquipment(TagItem tagItem) {
            DataSource.AssignTagToEquipment(this, tagItem);
        }

        public override void UnassignTagFromEquipment(TagItem tagItem) {
            DataSource.UnassignTagFromEquipment(this, tagItem);
        }
        public override IList<TagItem> GetTags(IComparer<TagItem> comparison) {
            // Tags are loaded once. A null load returns an empty read-only list and leaves the
            // field null, so the next call retries.
            if (m_tagItems == null) {
                m_tagItems = DataSource.GetTagsForEquipment(this);
                if (m_tagItems == null) {
                    IdentifiableList<TagItem> list = new IdentifiableList<TagItem>();
                    return list.AsReadOnly();
                }
                foreach (TagItem tagItem in m_tagItems) {
                    // Each loaded tag is registered in the registry cache.
                    IdentifiableRegistryCache.Add(tagItem);
                }
            }
            if (comparison != null) {
                // Sorting changes the cached list itself, so the order persists for later calls.
                m_tagItems.Sort(comparison);
            }
            return m_tagItems.AsReadOnly();
        }

        public override bool UpdateEquipment(string label, string barcode) {
            return DataSource.UpdateRackEquipmentContainerItem(this, label, barcode);
        }

        public override bool DeleteEquipment() {
            if (Stage == EquipmentStage.Existing || Stage == EquipmentStage.New) {
                DataSource.DeleteRackEquipmentContainerItem(this);
                return true;
            }
            return false;
        }

        public override bool IsValidBarcode(string barcode) {
            // A null or empty barcode is accepted without any look-up.
            if (!string.IsNullOrEmpty(barcode)) {
                // A barcode already held by rack equipment is valid only for the owner itself, or
                // during a pending move also for the item linked to it. Example: in
                // PendingMoveSource, a barcode owned by rack equipment whose
                // LinkedEquipmentIdentifier equals this blade's identifier is accepted.
                RackEquipment rackEquipment = DataSource.GetRackEquipmentByBarcode(barcode);
                if (rackEquipment != null) {
                    switch (Stage) {
                        case EquipmentStage.PendingMoveDestination:
                        case EquipmentStage.PendingMoveSource:
                            return (rackEquipment.Identifier == Identifier || rackEquipment.LinkedEquipmentIdentifier == Identifier);
                        default: //Stage.PendingAdd, Stage.Existing, Stage.PendingDelete, Stage.Unspecified:
                            return rackEquipment.Identifier == Identifier;
                    }
                }
                // Otherwise the barcode is valid only if no floor equipment uses it.
                FloorEquipment floorEquipment = DataSource.GetFloorEquipmentByBarcode(barcode);
                return floorEquipment == null;
            }
            return true;
        }

        public RackEquipment GetEnclosure() {
            // Not cached: each call asks DataSource for the enclosure, unlike the parent stored by
            // AddedToRackEquipmentContainer.
            return DataSource.GetParentBladeEnclosure(this);
        }

        public FloorEquipment GetParentFloorEquipment() {
            return DataSource.GetParentFloorEquipment(this);
        }

        public Room GetParentRoom() {
            return DataSource.GetParentRoom(this);
        }
    }

    /// <summary>
    /// Orders rack equipment for display: two front-mounted items by U position from the top down,
    /// otherwise by mount side, then by name.
    /// </summary>
    public class RackEquipmentSortByUPos : IComparer<RackEquipment> {
        public Int32 Compare(RackEquipment x, RackEquipment y) {
            if ((x.RackMountPosition == RackMountPosition.Front) && (y.RackMountPosition == RackMountPosition.Front)) {
                // Descending: for bottom U positions 10 and 5, y - x = 5 - 10 = -5, so the item at
                // U 10 comes first.
                return y.BottomUPosition - x.BottomUPosition;
            }
            else {
                if (x.RackMountPosition != y.RackMountPosition) {
                    // Different sides sort by the enum's numeric value; this branch also decides
                    // any pair of a front and a non-front item.
                    return (Int32)x.RackMountPosition - (Int32)y.RackMountPosition;
                }
                // Two non-front items on the same side fall back to DisplayName compared in the
                // current culture.
                return String.Compare(x.DisplayName, y.DisplayName, StringComparison.CurrentCulture);
            }
        }
    }
}
