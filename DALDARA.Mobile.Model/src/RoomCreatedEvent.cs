/*
 * Applies the creation of a room when dispatched. The room container is told first, then every
 * cached room matching the event's copy is brought up to date with it. The constructor rejects
 * null.
 */
using System;
using System.Collections.Generic;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
    public class RoomCreatedEvent : IDispatchable
    {
        private Room m_room;

        public RoomCreatedEvent(Room room)
        {
            if (room == null)
                throw new ArgumentNullException("room");

            m_room = room;
        }


        public void DoAccomplish()
        {
            ModelFacade.RoomContainer.RoomCreated(m_room);
            
            IList<Room> rooms = IdentifiableRegistryCache.Find<Room>(m_room);
            foreach (Room room in rooms)
                room.Updated(m_room);
        }
    }
}
