/*
 * IDispatchable event that replays a tag being unassigned from one piece of equipment: floor
 * equipment, rack equipment or a rack equipment container item. Each constructor rejects nulls and
 * fills exactly one equipment field besides the tag. DoAccomplish looks up every cached equipment
 * object and tag with a matching identifier. It passes the event's objects to Updated on each and
 * removes the link on both sides.
 */
using System;
using System.Collections.Generic;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
    public class TagItemUnassignedEvent : IDispatchable
    {
        /// <summary>
        /// Which of these three fields is non-null depends on the constructor, and it selects the
        /// single branch that DoAccomplish runs.
        /// </summary>
        private FloorEquipment m_floorEquipment;
        private RackEquipment m_rackEquipment;
        private RackEquipmentContainerItem m_rackEquipmentContainerItem;
        private TagItem m_tagItem;

        public TagItemUnassignedEvent(FloorEquipment floorEquipment, TagItem tagItem)
        {
            if (floorEquipment == null)
            {
                throw new ArgumentNullException("floorEquipment");
            }
            if (tagItem == null)
            {
                throw new ArgumentNullException("tagItem");
            }
            m_floorEquipment = floorEquipment;
            m_tagItem = tagItem;
        }

        public TagItemUnassignedEvent(RackEquipment rackEquipment, TagItem tagItem)
        {
            if (rackEquipment == null)
            {
                throw new ArgumentNullException("rackEquipment");
            }
            if (tagItem == null)
            {
                throw new ArgumentNullException("tagItem");
            }
            m_rackEquipment = rackEquipment;
            m_tagItem = tagItem;
        }

        public TagItemUnassignedEvent(RackEquipmentContainerItem blade, TagItem tagItem)
        {
            if (blade == null)
            {
                throw new ArgumentNullException("blade");
            }
            if (tagItem == null)
            {
                throw new ArgumentNullException("tagItem");
            }
            m_rackEquipmentContainerItem = blade;
            m_tagItem = tagItem;
        }

        public void DoAccomplish()
        {            
            if (m_floorEquipment != null)
            {
                // Equipment instances are refreshed and lose the tag first; then the tag instances
                // are refreshed and lose the equipment.
                IList<FloorEquipment> floorEquipments = IdentifiableRegistryCache.Find<FloorEquipment>(m_floorEquipment);
                foreach (FloorEquipment floorEquipment in floorEquipments)
                {
                    floorEquipment.Updated(m_floorEquipment);
                    floorEquipment.TagUnAssigned(m_tagItem);
                }

                // If the tag is not cached, this list is empty and only the equipment side
                // changes.
                IList<TagItem> tagItems = IdentifiableRegistryCache.Find<TagItem>(m_tagItem);
                foreach (TagItem tagItem in tagItems)
                {
                    tagItem.Updated(m_tagItem);
                    tagItem.UnassignedFromFloorEquipment(m_floorEquipment);
                }
            }
            if (m_rackEquipment != null)
            {
                IList<RackEquipment> rackEquipments = IdentifiableRegistryCache.Find<RackEquipment>(m_rackEquipment);
                foreach (RackEquipment rackEquipment in rackEquipments)
                {
                    rackEquipment.Updated(m_rackEquipment);
                    rackEquipment.TagUnAssigned(m_tagItem);
                }

                IList<TagItem> tagItems = IdentifiableRegistryCache.Find<TagItem>(m_tagItem);
                foreach (TagItem tagItem in tagItems)
                {
                    tagItem.Updated(m_tagItem);
                    tagItem.UnassignedFromRackEquipment(m_rackEquipment);
                }
            }
            if (m_rackEquipmentContainerItem != null)
            {
                // The container item case uses the tag's UnassignedFromBlade, matching the blade
                // argument stored by the third constructor.
                IList<RackEquipmentContainerItem> rackEquipmentContainerItems = IdentifiableRegistryCache.Find<RackEquipmentContainerItem>(m_rackEquipmentContainerItem);
                foreach (RackEquipmentContainerItem rackEquipmentContainerItem in rackEquipmentContainerItems)
                {
                    rackEquipmentContainerItem.Updated(m_rackEquipmentContainerItem);
                    rackEquipmentContainerItem.TagUnAssigned(m_tagItem);
                }

                IList<TagItem> tagItems = IdentifiableRegistryCache.Find<TagItem>(m_tagItem);
                foreach (TagItem tagItem in tagItems)
                {
                    tagItem.Updated(m_tagItem);
                    tagItem.UnassignedFromBlade(m_rackEquipmentContainerItem);
                }
            }
        }
    }
}
