/*
 * Keeps one shared, lazily created list of rooms and signals for room creation and deletion.
 * GetRooms loads the list from DataSource on first use and registers each room in
 * IdentifiableRegistryCache. When DataSource returns null, it hands back an empty read-only list
 * and leaves the cache unset, so the next call loads again. ClearData lets each room clear its
 * data and drops the list, so the following GetRooms reloads. RoomCreated and RoomDeleted keep a
 * loaded list in step and fire the signals.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
	public class RoomContainer
	{
		private static RoomContainer s_singelton;

		/// <summary>
		/// Despite the s_ prefixes, these are instance fields held by the single instance.
		/// </summary>
		private IdentifiableList<Room> s_rooms;

		private Signal<Room> s_onRoomCreated;
		private Signal<Room> s_onRoomDeleted;

		internal static RoomContainer GetInstance()
		{
			if (s_singelton == null)
			{
				s_singelton = new RoomContainer();
			}

			return s_singelton;
		}

		private RoomContainer()
		{
		}

		public Signal<Room> OnRoomCreated
		{
			get
			{
				if (s_onRoomCreated == null)
				{
					s_onRoomCreated = new Signal<Room>();
				}

				return s_onRoomCreated;
			}
		}

		public Signal<Room> OnRoomDeleted
		{
			get
			{
				if (s_onRoomDeleted == null)
				{
					s_onRoomDeleted = new Signal<Room>();
				}

				return s_onRoomDeleted;
			}
		}

		public IList<Room> GetRooms(IComparer<Room> comparison)
		{
			if (s_rooms == null)
			{
				s_rooms = DataSource.GetRooms();

				if (s_rooms == null)
				{
					IdentifiableList<Room> empty = new IdentifiableList<Room>();
					return empty.AsReadOnly();
				}
				else
				{
					foreach (Room room in s_rooms)
					{
						IdentifiableRegistryCache.Add(room);
					}
				}
			}

			// Sorts the cached list in place, so a later call with a null comparer keeps the last
			// order used.
			if (comparison != null)
			{
				s_rooms.Sort(comparison);
			}

			return s_rooms.AsReadOnly();
		}

		internal void ClearData()
		{
			if (s_rooms != null)
			{
				foreach (Room room in s_rooms)
				{
					room.ClearData();
				}
			}

			s_rooms = null;
		}

		internal void RoomCreated(Room room)
		{
			IdentifiableRegistryCache.Add(room);

			// Adds nothing while the list is unloaded, and avoids duplicates once it is loaded.
			if (s_rooms != null && !s_rooms.Contains(room))
			{
				s_rooms.Add(room);
			}

			if (s_onRoomCreated != null)
			{
				s_onRoomCreated.Fire(room);
			}
		}

		internal void RoomDeleted(Room room)
		{
			// Deletion also registers the room in the cache before the list is updated and the
			// signal fires.
			IdentifiableRegistryCache.Add(room);

			if (s_rooms != null)
			{
				s_rooms.Remove(room);
			}

			if (s_onRoomDeleted != null)
			{
				s_onRoomDeleted.Fire(room);
			}
		}
	}
}
