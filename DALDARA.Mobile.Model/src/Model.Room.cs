/*
 * Represents one room and lazily loads four kinds of contents from DataSource: floor equipment,
 * rack equipment, rack equipment containers and container items. Each getter fetches its list once
 * and registers every item in IdentifiableRegistryCache. It keeps the list until ClearData drops
 * it, so the next call reloads. The internal methods Updated, Deleted and the Added/Removed pairs
 * apply outside changes to whichever lists are already loaded, then fire the matching Signal.
 * Signals are created only when their property is first read, so a change fires nothing until a
 * caller has asked for that signal.
 */
namespace DALDARA.Mobile.Model {

    using System;
    using System.Collections.Generic;
    using DALDARA.Mobile.Foundation;

    public class Room : Identifiable<Guid> {

        private String m_label;
        private String m_location;
        private RoomType m_roomType;

        /// <summary>
        /// Null means not yet loaded or dropped by ClearData; the getters use this to decide
        /// whether to query DataSource, and the notify methods use it to skip list updates.
        /// </summary>
        private IdentifiableList<FloorEquipment> m_floorEquipment;
        private IdentifiableList<RackEquipment> m_rackEquipment;
        /// <summary>
        /// Holds the items whose type is RackEquipmentContainer; RackEquipmentAdded and
        /// RackEquipmentRemoved keep them apart from m_rackEquipment.
        /// </summary>
        private IdentifiableList<RackEquipment> m_rackEquipmentContainer;
        private IdentifiableList<RackEquipmentContainerItem> m_rackEquipmentContainerItem;

        /// <summary>
        /// Signal fields stay null until the matching property is read; the internal notify methods
        /// test for null and skip firing in that case.
        /// </summary>
        private Signal<Room> m_onUpdated;
        private Signal<Room> m_onDeleted;
        private Signal<FloorEquipment> m_onFloorEquipmentAdded;
        private Signal<FloorEquipment> m_onFloorEquipmentRemoved;
        private Signal<RackEquipment> m_onRackEquipmentAdded;
        private Signal<RackEquipment> m_onRackEquipmentRemoved;
        private Signal<RackEquipmentContainerItem> m_onRackEquipmentContainerItemAdded;
        private Signal<RackEquipmentContainerItem> m_onRackEquipmentContainerItemRemoved;

        public Room(Guid identifier, String label, String location, RoomType roomType)
            : base(identifier) {
            m_label = label;
            m_location = location;
            m_roomType = roomType;
        }

        public String Label {
            get {
                if (m_label != null) {
                    return m_label;
                }
                return String.Empty;
            }
        }

        public String Location {
            get {
                if (m_location != null) {
                    return m_location;
                }
                return String.Empty;
            }
        }

        public RoomType RoomType {
            get {
                return m_roomType;
            }
        }

        /// <summary>
        /// Prefers a non-empty label and otherwise falls back to the location. For example, label
        /// "" with location "B2" gives "B2", and both null gives String.Empty; an empty location is
        /// returned as it is.
        /// </summary>
        public String DisplayName {
            get {
                if (!String.IsNullOrEmpty(m_label)) {
                    return m_label;
                }
                if (m_location != null) {
                    return m_location;
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Created on first read and then reused, so every subscriber gets the same Signal
        /// instance; the other signal properties follow the same pattern.
        /// </summary>
        public Signal<Room> OnUpdated {
            get {
                if (m_onUpdated == null) {
                    m_onUpdated = new Signal<Room>();
                }
                return m_onUpdated;
            }
        }

        public Signal<Room> OnDeleted {
            get {
                if (m_onDeleted == null) {
                    m_onDeleted = new Signal<Room>();
                }
                return m_onDeleted;
            }
        }


        public Signal<FloorEquipment> OnFloorEquipmentAdded {
            get {
                if (m_onFloorEquipmentAdded == null) {
                    m_onFloorEquipmentAdded = new Signal<FloorEquipment>();
                }
                return m_onFloorEquipmentAdded;
            }
        }

        public Signal<FloorEquipment> OnFloorEquipmentRemoved {
            get {
                if (m_onFloorEquipmentRemoved == null) {
                    m_onFloorEquipmentRemoved = new Signal<FloorEquipment>();
                }
                return m_onFloorEquipmentRemoved;
            }
        }

        public Signal<RackEquipment> OnRackEquipmentAdded {
            get {
                if (m_onRackEquipmentAdded == null) {
                    m_onRackEquipmentAdded = new Signal<RackEquipment>();
                }
                return m_onRackEquipmentAdded;
            }
        }

        public Signal<RackEquipment> OnRackEquipmentRemoved {
            get {
                if (m_onRackEquipmentRemoved == null) {
                    m_onRackEquipmentRemoved = new Signal<RackEquipment>();
                }
                return m_onRackEquipmentRemoved;
            }
        }

        public Signal<RackEquipmentContainerItem> OnRackEquipmentContainerItemAdded {
            get {
                if (m_onRackEquipmentContainerItemAdded == null) {
                    m_onRackEquipmentContainerItemAdded = new Signal<RackEquipmentContainerItem>();
                }
                return m_onRackEquipmentContainerItemAdded;
            }
        }

        public Signal<RackEquipmentContainerItem> OnRackEquipmentContainerItemRemoved {
            get {
                if (m_onRackEquipmentContainerItemRemoved == null) {
                    m_onRackEquipmentContainerItemRemoved = new Signal<RackEquipmentContainerItem>();
                }
                return m_onRackEquipmentContainerItemRemoved;
            }
        }


        /// <summary>
        /// Returns a read-only view of the room's floor equipment and loads it from DataSource on
        /// the first call.
        /// </summary>
        public IList<FloorEquipment> GetFloorEquipment(IComparer<FloorEquipment> comparison) {
            if (m_floorEquipment == null) {
                m_floorEquipment = DataSource.GetFloorEquipment(this);
                // When DataSource returns null the field stays null and a new empty list is
                // returned, so the next call queries DataSource again.
                if (m_floorEquipment == null) {
                    IdentifiableList<FloorEquipment> list = new IdentifiableList<FloorEquipment>();
                    return list.AsReadOnly();
                }
                // Items are registered in IdentifiableRegistryCache only here, when the list is
                // first loaded, not on later calls.
                foreach (FloorEquipment floorEquipment in m_floorEquipment) {
                    IdentifiableRegistryCache.Add(floorEquipment);
                }
            }
            // A null comparer skips sorting and leaves the current order; a non-null one is
            // applied to the cached list itself rather than to a copy.
            if (comparison != null) {
                m_floorEquipment.Sort(comparison);
            }
            return m_floorEquipment.AsReadOnly();
        }

        /// <summary>
        /// Same load, register and sort steps as GetFloorEquipment, over the list that
        /// RackEquipmentAdded fills with non-container items.
        /// </summary>
        public IList<RackEquipment> GetRackEquipment(IComparer<RackEquipment> comparison) {
            if (m_rackEquipment == null) {
                m_rackEquipment = DataSource.GetRackEquipment(this);
                if (m_rackEquipment == null) {
                    IdentifiableList<RackEquipment> list = new IdentifiableList<RackEquipment>();
                    return list.AsReadOnly();
                }
                foreach (RackEquipment rackEquipment in m_rackEquipment) {
                    IdentifiableRegistryCache.Add(rackEquipment);
                }
            }
            if (comparison != null) {
                m_rackEquipment.Sort(comparison);
            }
            return m_rackEquipment.AsReadOnly();
        }
        /// <summary>
        /// Same steps again for the container list, which RackEquipmentAdded fills with
        /// RackEquipmentContainer items.
        /// </summary>
        public IList<RackEquipment> GetRackEquipmentContainer(IComparer<RackEquipment> comparison) {
            if (m_rackEquipmentContainer == null) {
                m_rackEquipmentContainer = DataSource.GetRackEquipmentContainer(this);
                if (m_rackEquipmentContainer == null) {
                    IdentifiableList<RackEquipment> list = new IdentifiableList<RackEquipment>();
                    return list.AsReadOnly();
                }
                foreach (RackEquipment rackEquipment in m_rackEquipmentContainer) {
                    IdentifiableRegistryCache.Add(rackEquipment);
                }
            }
            if (comparison != null) {
                m_rackEquipmentContainer.Sort(comparison);
            }
            return m_rackEquipmentContainer.AsReadOnly();
        }


        /// <summary>
        /// Same load, register and sort steps, for the items held in rack equipment containers.
        /// </summary>
        public IList<RackEquipmentContainerItem> GetRackEquipmentContainerItem(IComparer<RackEquipmentContainerItem> comparison) {
            if (m_rackEquipmentContainerItem == null) {
                m_rackEquipmentContainerItem = DataSource.GetRackEquipmentContainerItem(this);
                if (m_rackEquipmentContainerItem == null) {
                    IdentifiableList<RackEquipmentContainerItem> list = new IdentifiableList<RackEquipmentContainerItem>();
                    return list.AsReadOnly();
                }
                foreach (RackEquipmentContainerItem rackEquipmentContainerItem in m_rackEquipmentContainerItem) {
                    IdentifiableRegistryCache.Add(rackEquipmentContainerItem);
                }
            }
            if (comparison != null) {
                m_rackEquipmentContainerItem.Sort(comparison);
            }
            return m_rackEquipmentContainerItem.AsReadOnly();
        }

        /// <summary>
        /// Creates equipment from a catalog item through DataSource only in a StoreRoom; any other
        /// room type, or a null catalog item, returns null without calling DataSource.
        /// </summary>
        public Equipment AddRackEquipment(CatalogItem catalogItem) {
            if ((catalogItem != null) && (m_roomType == RoomType.StoreRoom)) {
                
                // The new equipment is registered in the cache, but none of the loaded lists is
                // changed here.
                Equipment rackEquipment = DataSource.AddRackEquipment(catalogItem, this);
                IdentifiableRegistryCache.Add(rackEquipment);
                return rackEquipment;
            }
            return null;
        }

        /// <summary>
        /// Passes ClearData on to every item in the loaded lists before dropping the lists, since
        /// the items are no longer reachable once the fields are null. Lists that were never loaded
        /// are skipped, and the next getter call reloads from DataSource.
        /// </summary>
        internal void ClearData() {
            if (m_floorEquipment != null) {
                foreach (FloorEquipment floorEquipment in m_floorEquipment) {
                    floorEquipment.ClearData();
                }
            }
            if (m_rackEquipment != null) {
                foreach (RackEquipment rackEquipment in m_rackEquipment) {
                    rackEquipment.ClearData();
                }
            }
            if (m_rackEquipmentContainer != null) {
                foreach (RackEquipment rackEquipment in m_rackEquipmentContainer) {
                    rackEquipment.ClearData();
                }
            }
            if (m_rackEquipmentContainerItem != null) {
                foreach (RackEquipmentContainerItem rackEquipmentContainerItem in m_rackEquipmentContainerItem) {
                    rackEquipmentContainerItem.ClearData();
                }
            }
            m_floorEquipment = null;
            m_rackEquipment = null;
            m_rackEquipmentContainer = null;
            m_rackEquipmentContainerItem = null;
        }

        /// <summary>
        /// Applies a changed copy of a room only when its identifier matches this one; rooms with
        /// other identifiers are ignored.
        /// </summary>
        internal void Updated(Room room) {
            if (Identifier == room.Identifier) {
                // Reads through the other room's getters, so a null label or location arrives here
                // as String.Empty, which DisplayName then treats as missing.
                m_label = room.Label;
                m_location = room.Location;
                m_roomType = room.RoomType;
                if (m_onUpdated != null) {
                    // Fires with this instance, not the passed copy, so handlers receive the
                    // object they already hold, now updated.
                    m_onUpdated.Fire(this);
                }
            }
        }

        internal void Deleted(Room room) {
            // The room is registered before the identifier check, so a room with another
            // identifier is still registered but fires nothing; the signal receives the passed
            // object, not this instance.
            IdentifiableRegistryCache.Add(room);
            if ((Identifier == room.Identifier) && (m_onDeleted != null)) {
                m_onDeleted.Fire(room);
            }
        }

        /// <summary>
        /// Registers the item, then adds it to the floor list only if that list is loaded; the
        /// signal fires whether or not the list was loaded.
        /// </summary>
        internal void FloorEquipmentAdded(FloorEquipment floorEquipment) {
            IdentifiableRegistryCache.Add(floorEquipment);
            // The Contains check keeps a repeated notice for the same item from adding it twice.
            if ((m_floorEquipment != null) && (!m_floorEquipment.Contains(floorEquipment))) {
                m_floorEquipment.Add(floorEquipment);
            }
            if (m_onFloorEquipmentAdded != null) {
                m_onFloorEquipmentAdded.Fire(floorEquipment);
            }
        }

        /// <summary>
        /// Removal from an unloaded list is skipped, and OnFloorEquipmentRemoved still fires either
        /// way.
        /// </summary>
        internal void FloorEquipmentRemoved(FloorEquipment floorEquipment) {
            IdentifiableRegistryCache.Add(floorEquipment);
            if (m_floorEquipment != null) {
                m_floorEquipment.Remove(floorEquipment);
            }
            if (m_onFloorEquipmentRemoved != null) {
                m_onFloorEquipmentRemoved.Fire(floorEquipment);
            }
        }

        internal void RackEquipmentAdded(RackEquipment rackEquipment) {
            IdentifiableRegistryCache.Add(rackEquipment);


            // Sends incoming rack equipment by type: containers go to m_rackEquipmentContainer and
            // every other type to m_rackEquipment, each only when that list is loaded and does not
            // yet hold the item.
            if (rackEquipment.RackEquipmentType != RackEquipmentType.RackEquipmentContainer) {
                if ((m_rackEquipment != null) && (!m_rackEquipment.Contains(rackEquipment))) {
                    m_rackEquipment.Add(rackEquipment);
                }
            }
            else if (rackEquipment.RackEquipmentType == RackEquipmentType.RackEquipmentContainer) {
                if ((m_rackEquipmentContainer != null) && (!m_rackEquipmentContainer.Contains(rackEquipment))) {
                    m_rackEquipmentContainer.Add(rackEquipment);
                }
            }
            // OnRackEquipmentAdded fires for both containers and non-containers.
            if (m_onRackEquipmentAdded != null) {
                m_onRackEquipmentAdded.Fire(rackEquipment);
            }
        }

        internal void RackEquipmentRemoved(RackEquipment rackEquipment) {
            IdentifiableRegistryCache.Add(rackEquipment);
            // Removal touches m_rackEquipment only when the type is exactly RackEquipment, and
            // m_rackEquipmentContainer only when it is RackEquipmentContainer; for any other type
            // no list changes, yet OnRackEquipmentRemoved still fires.
            if (rackEquipment.RackEquipmentType == RackEquipmentType.RackEquipment) {
                if (m_rackEquipment != null) {
                    m_rackEquipment.Remove(rackEquipment);
                }
            }
            else if (rackEquipment.RackEquipmentType == RackEquipmentType.RackEquipmentContainer) {
                if (m_rackEquipmentContainer != null) {
                    m_rackEquipmentContainer.Remove(rackEquipment);
                }
            }
            if (m_onRackEquipmentRemoved != null) {
                m_onRackEquipmentRemoved.Fire(rackEquipment);
            }
        }

        /// <summary>
        /// Same register, de-duplicate and fire steps as FloorEquipmentAdded, for container items.
        /// </summary>
        internal void RackEquipmentContainerItemAdded(RackEquipmentContainerItem rackEquipmentContainerItem) {
            IdentifiableRegistryCache.Add(rackEquipmentContainerItem);
            if ((m_rackEquipmentContainerItem != null) && (!m_rackEquipmentContainerItem.Contains(rackEquipmentContainerItem))) {
                m_rackEquipmentContainerItem.Add(rackEquipmentContainerItem);
            }
            if (m_onRackEquipmentContainerItemAdded != null) {
                m_onRackEquipmentContainerItemAdded.Fire(rackEquipmentContainerItem);
            }
        }

        /// <summary>
        /// Follows FloorEquipmentRemoved for container items: it registers the item, removes it
        /// only from a loaded list, and always checks whether to fire.
        /// </summary>
        internal void RackEquipmentContainerItemRemoved(RackEquipmentContainerItem rackEquipmentContainerItem) {
            IdentifiableRegistryCache.Add(rackEquipmentContainerItem);
            if (m_rackEquipmentContainerItem != null) {
                m_rackEquipmentContainerItem.Remove(rackEquipmentContainerItem);
            }
            if (m_onRackEquipmentContainerItemRemoved != null) {
                m_onRackEquipmentContainerItemRemoved.Fire(rackEquipmentContainerItem);
            }
        }
    }
}
