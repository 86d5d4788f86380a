/*
 * Tells the model that floor equipment was placed in a room. When dispatched, the cached instances
 * found for the room and for the equipment first copy the carried state, then record the addition,
 * so listeners on either side see current data.
 */
using System;
using System.Collections.Generic;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
    public class FloorEquipmentAddedEvent : IDispatchable
    {
        private Room m_room;
        private FloorEquipment m_floorEquipment;

        public FloorEquipmentAddedEvent(Room room, FloorEquipment floorEquipment)
        {
            if (room == null)
            {
                throw new ArgumentNullException("room");
            }
            if (floorEquipment == null)
            {
                throw new ArgumentNullException("floorEquipment");
            }
            m_room = room;
            m_floorEquipment = floorEquipment;
        }

        public void DoAccomplish()
        {
            IList<Room> rooms = IdentifiableRegistryCache.Find<Room>(m_room);
            foreach (Room room in rooms)
            {
                room.Updated(m_room);
                // Runs after Updated so handlers of the addition read the room's refreshed state;
                // the same order is kept for the equipment below.
                room.FloorEquipmentAdded(m_floorEquipment);
            }

            IList<FloorEquipment> floorEquipments = IdentifiableRegistryCache.Find<FloorEquipment>(m_floorEquipment);
            foreach (FloorEquipment floorEquipment in floorEquipments)
            {
                floorEquipment.Updated(m_floorEquipment);
                floorEquipment.AddedToRoom(m_room);
            }
        }
    }
}
