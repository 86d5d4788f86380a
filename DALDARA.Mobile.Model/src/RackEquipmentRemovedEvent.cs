/*
 * Carries the removal of a rack equipment from either a room or a floor equipment; each
 * constructor rejects nulls and sets one parent. DoAccomplish runs the branch of whichever parent
 * is set. It refreshes every cached matching parent and reports the removed rack equipment to it.
 * It then refreshes every cached matching rack equipment and tells it which parent it left.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
	public class RackEquipmentRemovedEvent : IDispatchable
	{
		/// <summary>
		/// Exactly one of m_room and m_floorEquipment is set by a constructor, and m_rackEquipment
		/// is always set.
		/// </summary>
		private Room m_room;
		private FloorEquipment m_floorEquipment;
		private RackEquipment m_rackEquipment;

		public RackEquipmentRemovedEvent(Room room, RackEquipment rackEquipment)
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

		public RackEquipmentRemovedEvent(FloorEquipment floorEquipment, RackEquipment rackEquipment)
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
				IList<Room> rooms = IdentifiableRegistryCache.Find<Room>(m_room);

				foreach (Room room in rooms)
				{
					room.Updated(m_room);
					room.RackEquipmentRemoved(m_rackEquipment);
				}

				// The list named floorEquipments holds RackEquipment instances.
				IList<RackEquipment> floorEquipments = IdentifiableRegistryCache.Find<RackEquipment>(m_rackEquipment);

				foreach (RackEquipment rackEquipment in floorEquipments)
				{
					rackEquipment.Updated(m_rackEquipment);
					// Each cached rack equipment is refreshed before RemovedFromRoom runs on it.
					rackEquipment.RemovedFromRoom(m_room);
				}
			}

			if (m_floorEquipment != null)
			{
				IList<FloorEquipment> floorEquipments = IdentifiableRegistryCache.Find<FloorEquipment>(m_floorEquipment);

				foreach (FloorEquipment floorEquipment in floorEquipments)
				{
					floorEquipment.Updated(m_floorEquipment);
					floorEquipment.RackEquipmentRemoved(m_rackEquipment);
				}

				IList<RackEquipment> rackEquipments = IdentifiableRegistryCache.Find<RackEquipment>(m_rackEquipment);

				foreach (RackEquipment rackEquipment in rackEquipments)
				{
					rackEquipment.Updated(m_rackEquipment);
					rackEquipment.RemovedFromFloorEquipment(m_floorEquipment);
				}
			}
		}
	}
}
