/*
 * IDispatchable event that replays the removal of a rack equipment container item from either a
 * room or a rack equipment container. Each constructor rejects nulls and sets one parent field,
 * leaving the other null. DoAccomplish finds the cached parents and items by identifier and tells
 * both sides about the removal.
 */
using System;
using System.Collections.Generic;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
    public class RackEquipmentContainerItemRemovedEvent : IDispatchable
    {
        /// <summary>
        /// Exactly one of m_room and m_rackEquipmentContainer is set, depending on which
        /// constructor was used.
        /// </summary>
        private Room m_room;
        private RackEquipment m_rackEquipmentContainer;
        private RackEquipmentContainerItem m_rackEquipmentContainerItem;

        public RackEquipmentContainerItemRemovedEvent(Room room, RackEquipmentContainerItem rackEquipmentContainerItem)
        {
            if (room == null)
            {
                throw new ArgumentNullException("room");
            }
            if (rackEquipmentContainerItem == null)
            {
                throw new ArgumentNullException("RackEquipmentContainerItem");
            }
            m_room = room;
            m_rackEquipmentContainerItem = rackEquipmentContainerItem;
        }

        public RackEquipmentContainerItemRemovedEvent(RackEquipment rackEquipmentContainer, RackEquipmentContainerItem rackEquipmentContainerItem)
        {
            if (rackEquipmentContainer == null)
            {
                throw new ArgumentNullException("RackEquipment");
            }
            if (rackEquipmentContainerItem == null)
            {
                throw new ArgumentNullException("RackEquipmentContainerItem");
            }
            m_rackEquipmentContainer = rackEquipmentContainer;
            m_rackEquipmentContainerItem = rackEquipmentContainerItem;
        }

        public void DoAccomplish()
        {
            if (m_room != null)
            {
                // In the room case, both sides are first given the event's object through Updated
                // and then told of the removal.
                IList<Room> rooms = IdentifiableRegistryCache.Find<Room>(m_room);
                foreach (Room room in rooms)
                {
                    room.Updated(m_room);
                    room.RackEquipmentContainerItemRemoved(m_rackEquipmentContainerItem);
                }
                IList<RackEquipmentContainerItem> rackEquipmentContainerItems = IdentifiableRegistryCache.Find<RackEquipmentContainerItem>(m_rackEquipmentContainerItem);
                foreach (RackEquipmentContainerItem rackEquipmentContainerItem in rackEquipmentContainerItems)
                {
                    rackEquipmentContainerItem.Updated(m_rackEquipmentContainerItem);
                    rackEquipmentContainerItem.RemovedFromRoom(m_room);
                }
            }
            if (m_rackEquipmentContainer != null)
            {
                // In the container case, the cached objects are only told of the removal; Updated
                // is not called on either side.
                IList<RackEquipment> rackEquipments = IdentifiableRegistryCache.Find<RackEquipment>(m_rackEquipmentContainer);
                foreach (RackEquipment rackEquipment in rackEquipments)
                {
                    rackEquipment.RackEquipmentContainerItemRemoved(m_rackEquipmentContainerItem);
                }
                // The item side is looked up again here because only one of the two branches runs
                // for a given event.
                IList<RackEquipmentContainerItem> rackEquipmentContainerItems = IdentifiableRegistryCache.Find<RackEquipmentContainerItem>(m_rackEquipmentContainerItem);
                foreach (RackEquipmentContainerItem rackEquipmentContainerItem in rackEquipmentContainerItems)
                {
                    rackEquipmentContainerItem.RemovedFromRackEquipmentContainer(m_rackEquipmentContainer);
                }
            }
        }
    }
}
