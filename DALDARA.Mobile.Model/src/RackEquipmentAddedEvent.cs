/*
 * Dispatches the placement of rack equipment into either a room or a piece of floor equipment,
 * chosen by the constructor used. DoAccomplish updates both sides of the relation. Each cached
 * copy of the parent is refreshed and told the rack equipment was added. Each cached copy of the
 * rack equipment is refreshed and told which parent it joined.
 */
using DALDARA.Mobile.Foundation;
using System.Collections.Generic;
using System;

namespace DALDARA.Mobile.Model
{
    public class RackEquipmentAddedEvent : IDispatchable
    {

        public RackEquipmentAddedEvent(Room room, RackEquipment rackEquipment)
        {
            if (room == null)
            {
                throw new ArgumentNullException("room");
            }
            if (rackEquipment == null)
            {
                throw new ArgumentNullException("rackEquipment");
            }
            m_room = room;
            m_rackEquipment = rackEquipment;
        }

        /// <summary>
        /// Leaves m_room null, so DoAccomplish runs only the floor equipment branch; the room
        /// constructor likewise leaves m_floorEquipment null.
        /// </summary>
        public RackEquipmentAddedEvent(FloorEquipment floorEquipment, RackEquipment rackEquipment)
        {
            if (floorEquipment == null)
            {
                throw new ArgumentNullException("floorEquipment");
            }
            if (rackEquipment == null)
            {
                throw new ArgumentNullException("rackEquipment");
            }
            m_floorEquipment = floorEquipment;
            m_rackEquipment = rackEquipment;
        }

        public void DoAccomplish()
        {
            if (m_room != null)
            {
                IList<Room> cachedRooms = IdentifiableRegistryCache.Find<Room>(m_room);
                foreach (Room room in cachedRooms)
                {
                    // Refreshing with the snapshot before RackEquipmentAdded means subscribers to
                    // the addition see the room's current state.
                    room.Updated(m_room);
                    room.RackEquipmentAdded(m_rackEquipment);
                }

                // Runs independently of the room loop, so cached rack equipment copies learn their
                // new room even when no copy of the room is cached.
                IList<RackEquipment> cachedRackEquipments = IdentifiableRegistryCache.Find<RackEquipment>(m_rackEquipment);
                foreach (RackEquipment rackEquipment in cachedRackEquipments)
                {
                    rackEquipment.Updated(m_rackEquipment );
                    rackEquipment.AddedToRoom(m_room);
                }
            }

            if (m_floorEquipment != null)
            {
                IList<FloorEquipment> cachedFloorEquipments = IdentifiableRegistryCache.Find<FloorEquipment>(m_floorEquipment);
                foreach (FloorEquipment floorEquipment in cachedFloorEquipments)
                {
                    floorEquipment.Updated(m_floorEquipment);
                    floorEquipment.RackEquipmentAdded(m_rackEquipment);
                }

                IList<RackEquipment> cachedRackEquipments = IdentifiableRegistryCache.Find<RackEquipment>(m_rackEquipment);
                foreach (RackEquipment rackEquipment in cachedRackEquipments)
                {
                    rackEquipment.Updated(m_rackEquipment);
                    rackEquipment.AddedToFloorEquipment(m_floorEquipment);
                }
            }
        }

        private Room m_room;
        private FloorEquipment m_floorEquipment;
        private RackEquipment m_rackEquipment;
    }
}
