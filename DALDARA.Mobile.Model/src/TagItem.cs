/*
 * Models a tag or a tag category identified by a Guid. Categories have lazily loaded child tags,
 * and the item has a set of lazily created signals for the changes it can undergo. Dispatched
 * events call the internal notification methods. Each method first registers its argument in
 * IdentifiableRegistryCache so later events can find that object, then fires the matching signal
 * only if something has read it, because an unread signal is still null. TagItemAdded and
 * TagItemRemoved also keep the loaded child list in step, and Updated copies a newer snapshot of
 * the same item.
 */
using System;
using DALDARA.Mobile.Foundation;
using System.Collections.Generic;

namespace DALDARA.Mobile.Model
{
    public class TagItem : Identifiable<Guid>
    {
        /// <summary>
        /// Stores the name and description as given; the Name and Description getters turn null
        /// into an empty string.
        /// </summary>
        public TagItem(Guid identifier, TagType tagType, String name, String description)
            : base(identifier)
        {
            m_tagType = tagType;
            m_name = name ;
            m_description = description;
        }

        public TagType TagType { get { return m_tagType; } }
        public String Name { get { return (m_name != null) ? m_name : ""; } }
        public String Description { get { return (m_description != null) ? m_description : ""; } }

        /// <summary>
        /// Each signal property creates its Signal on first access, so reading it is what lets the
        /// matching internal method fire.
        /// </summary>
        public Signal<FloorEquipment> OnAssignedToFloorEquipment
        {
            get 
            {
                if (m_onAssignedToFloorEquipment == null)
                {
                    m_onAssignedToFloorEquipment = new Signal<FloorEquipment>();
                }
                return m_onAssignedToFloorEquipment;
            }
        }
        public Signal<FloorEquipment> OnUnassignedFromFloorEquipment
        {
            get
            {
                if (m_onUnassignedFromFloorEquipment == null)
                {
                    m_onUnassignedFromFloorEquipment = new Signal<FloorEquipment>();
                }
                return m_onUnassignedFromFloorEquipment;
            }
        }
        public Signal<RackEquipment> OnAssignedToRackEquipment
        {
            get
            {
                if (m_onAssignedToRackEquipment == null)
                {
                    m_onAssignedToRackEquipment = new Signal<RackEquipment>();
                }
                return m_onAssignedToRackEquipment;
            }
        }
        public Signal<RackEquipment> OnUnassignedFromRackEquipment
        {
            get
            {
                if (m_onUnassignedFromRackEquipment == null)
                {
                    m_onUnassignedFromRackEquipment = new Signal<RackEquipment>();
                }
                return m_onUnassignedFromRackEquipment;
            }
        }
        public Signal<RackEquipmentContainerItem> OnAssignedToBlade
        {
            get
            {
                if (m_onAssignedToBlade == null)
                {
                    m_onAssignedToBlade = new Signal<RackEquipmentContainerItem>();
                }
                return m_onAssignedToBlade;
            }
        }
        public Signal<RackEquipmentContainerItem> OnUnassignedFromBlade
        {
            get
            {
                if (m_onUnassignedFromBlade == null)
                {
                    m_onUnassignedFromBlade = new Signal<RackEquipmentContainerItem>();
                }
                return m_onUnassignedFromBlade;
            }
        }

        public Signal<TagItem> OnAddedToTagCategory
        {
            get
            {
                if (m_onAddedToTagCategory == null)
                {
                    m_onAddedToTagCategory = new Signal<TagItem>();
                }
                return m_onAddedToTagCategory;
            }
        }
        public Signal<TagItem> OnRemovedFromTagCategory
        {
            get
            {
                if (m_onRemovedFromTagCategory == null)
                {
                    m_onRemovedFromTagCategory = new Signal<TagItem>();
                }
                return m_onRemovedFromTagCategory;
            }
        }
        public Signal<TagItem> OnDeleted
        {
            get
            {
                if (m_onDeleted == null)
                {
                    m_onDeleted = new Signal<TagItem>();
                }
                return m_onDeleted;
            }
        }
        public Signal<TagItem> OnTagItemAdded
        {
            get
            {
                if (m_onTagItemAdded == null)
                {
                    m_onTagItemAdded = new Signal<TagItem>();
                }
                return m_onTagItemAdded;
            }
        }
        public Signal<TagItem> OnTagItemRemoved
        {
            get
            {
                if (m_onTagItemRemoved == null)
                {
                    m_onTagItemRemoved = new Signal<TagItem>();
                }
                return m_onTagItemRemoved;
            }
        }
        public Signal<TagItem> OnUpdated
        {
            get
            {
                if (m_onUpdated == null)
                {
                    m_onUpdated = new Signal<TagItem>();
                }
                return m_onUpdated;
            }
        }

        /// <summary>
        /// Only a Category loads children from DataSource. For a Tag, or when DataSource returns
        /// null, an empty list is returned and nothing is cached, so each later call checks again.
        /// </summary>
        public IList<TagItem> GetTagsInCategory(IComparer<TagItem> comparison)
        {
            if (m_tagItems == null)
            {
                if (m_tagType  == TagType.Category)
                {
                    m_tagItems = DataSource.GetTagItemsInCatalog(this);
                }
                if (m_tagItems == null)
                {
                    List<TagItem> temp = new List<TagItem>();
                    return temp.AsReadOnly();
                }

                foreach (TagItem item in m_tagItems)
                {
                    // Each loaded child is registered so that events dispatched for it reach the
                    // instance held in this list.
                    IdentifiableRegistryCache.Add(item);
                }
            }

            if (comparison != null)
            {
                // Sorts the cached list in place. The chosen order carries over to later calls and
                // to read-only lists already returned, which wrap the same list.
                m_tagItems.Sort(comparison);
            }
            return m_tagItems.AsReadOnly();
        }

        /// <summary>
        /// Forces the next GetTagsInCategory call to reload the children from DataSource.
        /// </summary>
        internal void ClearData()
        {
            m_tagItems = null;
        }

        internal void AssignedToFloorEquipment(FloorEquipment floorEquipment)
        {
            // The equipment is registered before firing, so handlers and later events can resolve
            // it from the cache.
            IdentifiableRegistryCache.Add(floorEquipment);
            if (m_onAssignedToFloorEquipment != null)
            {
                m_onAssignedToFloorEquipment.Fire(floorEquipment);
            }
        }
        internal void UnassignedFromFloorEquipment(FloorEquipment floorEquipment)
        {
            IdentifiableRegistryCache.Add(floorEquipment);
            if (m_onUnassignedFromFloorEquipment != null)
            {
                m_onUnassignedFromFloorEquipment.Fire(floorEquipment);
            }
        }
        internal void AssignedToRackEquipment(RackEquipment rackEquipment)
        {
            IdentifiableRegistryCache.Add(rackEquipment);
            if (m_onAssignedToRackEquipment != null)
            {
                m_onAssignedToRackEquipment.Fire(rackEquipment);
            }
        }
        internal void UnassignedFromRackEquipment(RackEquipment rackEquipment)
        {
            IdentifiableRegistryCache.Add(rackEquipment);
            if (m_onUnassignedFromRackEquipment != null)
            {
                m_onUnassignedFromRackEquipment.Fire(rackEquipment);
            }
        }
        internal void AssignedToBlade(RackEquipmentContainerItem blade)
        {
            IdentifiableRegistryCache.Add(blade);
            if (m_onAssignedToBlade != null)
            {
                m_onAssignedToBlade.Fire(blade);
            }
        }
        internal void UnassignedFromBlade(RackEquipmentContainerItem blade)
        {
            IdentifiableRegistryCache.Add(blade);
            if (m_onUnassignedFromBlade != null)
            {
                m_onUnassignedFromBlade.Fire(blade);
            }
        }
        internal void AddedToTagCategory(TagItem tagItem)
        {
            IdentifiableRegistryCache.Add(tagItem);
            if (m_onAddedToTagCategory != null)
            {
                m_onAddedToTagCategory.Fire(tagItem);
            }
        }
        internal void RemovedFromTagCategory(TagItem tagItem)
        {
            IdentifiableRegistryCache.Add(tagItem);
            if (m_onRemovedFromTagCategory != null)
            {
                m_onRemovedFromTagCategory.Fire(tagItem);
            }
        }
        internal void Deleted(TagItem tagItem)
        {
            IdentifiableRegistryCache.Add(tagItem);
            // Every deleted item is registered, but OnDeleted fires only when that item is this
            // one.
            if (Identifier == tagItem.Identifier && m_onDeleted != null)
            {
                m_onDeleted.Fire(tagItem);
            }
        }
        internal void TagItemAdded(TagItem tagItem)
        {
            IdentifiableRegistryCache.Add(tagItem);

            // Only an already loaded list is extended, and a child it already contains is not
            // added twice. If nothing is loaded yet, the list stays null and the next
            // GetTagsInCategory call fetches the children fresh.
            if (m_tagItems != null && !m_tagItems.Contains(tagItem))
            {
                m_tagItems.Add(tagItem);
            }
            if (m_onTagItemAdded != null)
            {
                m_onTagItemAdded.Fire(tagItem);
            }
        }
        internal void TagItemRemoved(TagItem tagItem)
        {
            IdentifiableRegistryCache.Add(tagItem);

            // Removal is skipped while the list is not loaded, and the signal fires whether or not
            // the child was in the list.
            if (m_tagItems != null)
            {
                m_tagItems.Remove(tagItem);
            }
            if (m_onTagItemRemoved != null)
            {
                m_onTagItemRemoved.Fire(tagItem);
            }
        }
        /// <summary>
        /// Ignores snapshots of other items. Name and Description are read through the snapshot's
        /// getters, so null values arrive as empty strings.
        /// </summary>
        internal void Updated(TagItem tagItem)
        {
            if (Identifier == tagItem.Identifier)
            {
                m_tagType = tagItem.TagType;
                m_name = tagItem.Name;
                m_description = tagItem.Description;

                if (m_onUpdated != null)
                {
                    // Passes this instance rather than the snapshot, so handlers receive the
                    // object they subscribed on.
                    m_onUpdated.Fire(this);
                }
            }
        }

        private TagType m_tagType;
        private String m_name;
        private String m_description;
        /// <summary>
        /// Null until GetTagsInCategory loads it, and again after ClearData. TagItemAdded and
        /// TagItemRemoved change it only while it is loaded.
        /// </summary>
        private IdentifiableList<TagItem> m_tagItems;
        private Signal<FloorEquipment> m_onAssignedToFloorEquipment;
        private Signal<FloorEquipment> m_onUnassignedFromFloorEquipment;
        private Signal<RackEquipment> m_onAssignedToRackEquipment;
        private Signal<RackEquipment> m_onUnassignedFromRackEquipment;
        private Signal<RackEquipmentContainerItem> m_onAssignedToBlade;
        private Signal<RackEquipmentContainerItem> m_onUnassignedFromBlade;
        private Signal<TagItem> m_onAddedToTagCategory;
        private Signal<TagItem> m_onRemovedFromTagCategory;
        private Signal<TagItem> m_onDeleted;
        private Signal<TagItem> m_onTagItemAdded;
        private Signal<TagItem> m_onTagItemRemoved;
        private Signal<TagItem> m_onUpdated;
    }
}
