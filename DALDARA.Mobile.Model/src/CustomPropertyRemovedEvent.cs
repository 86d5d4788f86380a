/*
 * Carries the removal of a custom property from one owner, which is a floor equipment, a rack
 * equipment or a rack equipment container item. Each constructor rejects null arguments and sets
 * just one owner field, and that field picks the branch DoAccomplish runs. That branch first finds
 * every cached instance matching the owner, refreshes it from the event's copy and tells it the
 * property was removed. It then finds every cached instance matching the property, refreshes it
 * and tells it that it was removed from the owner.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
	public class CustomPropertyRemovedEvent : IDispatchable
	{
		/// <summary>
		/// Exactly one of the three owner fields is non-null after construction; the other two stay
		/// null.
		/// </summary>
		private FloorEquipment m_floorEquipment;
		private RackEquipment m_rackEquipment;
		private CustomProperty m_customProperty;
		private RackEquipmentContainerItem m_rackEquipmentContainerItem;
		
		public CustomPropertyRemovedEvent(FloorEquipment floorEquipment, CustomProperty customProperty)
		{
			if (floorEquipment == null)
			{
				throw new ArgumentNullException("floorEquipment");
			}

			if (customProperty == null)
			{
				throw new ArgumentNullException("customProperty");
			}
			
			m_floorEquipment = floorEquipment;
			m_customProperty = customProperty;
		}

		public CustomPropertyRemovedEvent(RackEquipment rackEquipment, CustomProperty customProperty)
		{
			if (rackEquipment == null)
			{
				throw new ArgumentNullException("rackEquipment");
			}

			if (customProperty == null)
			{
				throw new ArgumentNullException("customProperty");
			}
			
			m_rackEquipment = rackEquipment;
			m_customProperty = customProperty;
		}

		public CustomPropertyRemovedEvent(RackEquipmentContainerItem blade, CustomProperty customProperty)
		{
			if (blade == null)
			{
				throw new ArgumentNullException("rackEquipment");
			}

			if (customProperty == null)
			{
				throw new ArgumentNullException("customProperty");
			}

			m_rackEquipmentContainerItem = blade;
			m_customProperty = customProperty;
		}

		public void DoAccomplish()
		{
			if (m_floorEquipment != null)
			{
				// The registry can return several cached objects for one entity. Each receives the
				// refresh and the removal, and an empty list means nothing is notified.
				IList<FloorEquipment> floorEquipments = IdentifiableRegistryCache.Find<FloorEquipment>(m_floorEquipment);

				foreach (FloorEquipment floorEquipment in floorEquipments)
				{
					// The cached object is refreshed from the event's copy before the removal is
					// reported to it.
					floorEquipment.Updated(m_floorEquipment);
					floorEquipment.CustomPropertyRemoved(m_customProperty);
				}

				IList<CustomProperty> customProperties = IdentifiableRegistryCache.Find<CustomProperty>(m_customProperty);

				foreach (CustomProperty customProperty in customProperties)
				{
					// CustomProperty.Updated copies name and value only when the parent Guid
					// matches. RemovedFromFloorEquipment then registers the equipment and fires
					// OnRemovedFromFloorEquipment.
					customProperty.Updated(m_customProperty);
					customProperty.RemovedFromFloorEquipment(m_floorEquipment);
				}
			}

			if (m_rackEquipment != null)
			{
				IList<RackEquipment> rackEquipments = IdentifiableRegistryCache.Find<RackEquipment>(m_rackEquipment);

				foreach (RackEquipment rackEquipment in rackEquipments)
				{
					rackEquipment.Updated(m_rackEquipment);
					rackEquipment.CustomPropertyRemoved(m_customProperty);
				}

				IList<CustomProperty> customProperties = IdentifiableRegistryCache.Find<CustomProperty>(m_customProperty);

				foreach (CustomProperty customProperty in customProperties)
				{
					customProperty.Updated(m_customProperty);
					customProperty.RemovedFromRackEquipment(m_rackEquipment);
				}
			}

			if (m_rackEquipmentContainerItem != null)
			{
				IList<RackEquipmentContainerItem> containerItems = IdentifiableRegistryCache.Find<RackEquipmentContainerItem>(m_rackEquipmentContainerItem);

				foreach (RackEquipmentContainerItem blade in containerItems)
				{
					blade.Updated(m_rackEquipmentContainerItem);
					blade.CustomPropertyRemoved(m_customProperty);
				}

				IList<CustomProperty> customProperties = IdentifiableRegistryCache.Find<CustomProperty>(m_customProperty);

				// The loop variable named blade holds a CustomProperty here, not a container item.
				foreach (CustomProperty blade in customProperties)
				{
					blade.Updated(m_customProperty);
					blade.RemovedFromRackEquipmentContainerItem(m_rackEquipmentContainerItem);
				}
			}
		}
	}
}
