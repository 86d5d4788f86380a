/*
 * Two IDispatchable room events. One passes a room to Updated on every cached Room with the same
 * identifier, and the other also reports that room as deleted. Both constructors reject a null
 * room.
 */
using System;
using System.Collections.Generic;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
    #region Data Structures

    public class RoomUpdatedEvent : IDispatchable
    {
        private Room m_room;

        public RoomUpdatedEvent(Room room)
        {
            if (room == null)
            {
                throw new ArgumentNullException("room");
            }
            m_room = room;
        }

        public void DoAccomplish()
        {
            IList<Room> rooms = IdentifiableRegistryCache.Find<Room>(m_room);
            foreach (Room room in rooms)
            {
                room.Updated(m_room);
            }
        }
    }

    public class RoomDeletedEvent : IDispatchable
    {
        private Room m_room;

        public RoomDeletedEvent(Room room)
        {
            if (room == null)
            {
                throw new ArgumentNullException("room");
            }
            m_room = room;
        }

        public void DoAccomplish()
        {
            // The room container is told of the deletion before the cached room instances are
            // refreshed and marked deleted.
            ModelFacade.RoomContainer.RoomDeleted(m_room);

            IList<Room> rooms = IdentifiableRegistryCache.Find<Room>(m_room);
            foreach (Room room in rooms)
            {
                room.Updated(m_room);
                room.Deleted(m_room);
            }
        }
    }

    #endregion
}
