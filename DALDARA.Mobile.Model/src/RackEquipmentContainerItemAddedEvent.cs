/*
 * Announces that a container item was added either to a room or to rack equipment acting as its
 * container. The constructor used decides which, and the other target stays null. DoAccomplish
 * pushes the change into every registered instance of the objects involved, found through
 * IdentifiableRegistryCache.
 */
using System;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
    public class RackEquipmentContainerItemAddedEvent : IDispatchable
    {
        private Room m_room;
        private RackEquipment m_rackEquipmentContainer;
        private RackEquipmentContainerItem m_rackEquipmentContainerItem;

        /// <summary>
        /// Both arguments must be non-null. This form leaves the container unset, so only the room
        /// branch runs.
        /// </summary>
        public RackEquipmentContainerItemAddedEvent(Room room, RackEquipmentContainerItem rackEquipmentContainerItem)
        {
            if (room == null)
                throw new ArgumentNullException("room");

            if (rackEquipmentContainerItem == null)
                throw new ArgumentNullException("rackEquipment");

            m_room = room;
            m_rackEquipmentContainerItem = rackEquipmentContainerItem;
        }

        /// <summary>
        /// Mirrors the room form but sets only the container, so only the container branch runs.
        /// </summary>
        public RackEquipmentContainerItemAddedEvent(RackEquipment rackEquipmentContainer, RackEquipmentContainerItem rackEquipmentContainerItem)
        {
            if (rackEquipmentContainer == null)
                throw new ArgumentNullException("RackEquipment");

            if (rackEquipmentContainerItem == null)
                throw new ArgumentNullException("BladeEquipment");

            m_rackEquipmentContainer = rackEquipmentContainer;
            m_rackEquipmentContainerItem = rackEquipmentContainerItem;
        }

        public void DoAccomplish()
        {
            // Room case: each matching room is refreshed with Updated before being told of the
            // item, and each matching item is refreshed and then told of the room.
            if (m_room != null)
            {
                var roomList = IdentifiableRegistryCache.Find<Room>(m_room);
                foreach (var item in roomList)
                {
                    item.Updated(m_room);
                    item.RackEquipmentContainerItemAdded(m_rackEquipmentContainerItem);
                }

                var rackEquipmentContainerItemList = IdentifiableRegistryCache.Find<RackEquipmentContainerItem>(m_rackEquipmentContainerItem);
                foreach (var item in rackEquipmentContainerItemList)
                {
                    item.Updated(m_rackEquipmentContainerItem);
                    item.AddedToRoom(m_room);
                }
            }

            // Container case: no Updated call is made on either side. Containers are told of the
            // item first, and then items are told of their container.
            if (m_rackEquipmentContainer != null)
            {
                var rackEquipmentList = IdentifiableRegistryCache.Find<RackEquipment>(m_rackEquipmentContainer);
                foreach (var item in rackEquipmentList)
                {
                    item.RackEquipmentContainerItemAdded(m_rackEquipmentContainerItem);
                }

                var bladeEquipmentList = IdentifiableRegistryCache.Find<RackEquipmentContainerItem>(m_rackEquipmentContainerItem);
                foreach (var item in bladeEquipmentList)
                {
                    item.AddedToRackEquipmentContainer(m_rackEquipmentContainer);
                }
            }
        }
    }
}
