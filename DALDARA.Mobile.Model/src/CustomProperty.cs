/*
 * Represents one named custom property whose identity is its parent's Guid plus its name; the
 * value takes no part in equality or hashing. Dispatched events call the internal notification
 * methods. Each of these methods first registers the affected equipment in
 * IdentifiableRegistryCache and then fires the matching signal. Signals are created only when a
 * caller first reads the public property, so a notification with no subscriber fires nothing.
 * Updated refreshes name and value from another instance.
 */
using System;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
	public class CustomProperty : AIdentifiable
	{
		private Guid m_parentIdentifier;
		private string m_name;
		private string m_value;

		/// <summary>
		/// Every signal field stays null until its getter is first read, and each internal
		/// notification method checks for null before firing.
		/// </summary>
		private Signal<FloorEquipment> m_onAddedToFloorEquipment;
		private Signal<FloorEquipment> m_onRemovedFromFloorEquipment;
		private Signal<RackEquipment> m_onAddedToRackEquipment;
		private Signal<RackEquipment> m_onRemovedFromRackEquipment;
		private Signal<RackEquipmentContainerItem> m_onAddedToRackEquipmentContainerItem;
		private Signal<RackEquipmentContainerItem> m_onRemovedFromRackEquipmentContainerItem;
		private Signal<CustomProperty> m_onUpdated;

		public CustomProperty(Guid parentIdentifier, string name, string value)
		{
			m_parentIdentifier = parentIdentifier;
			m_name = name;
			m_value = value;
		}

		public Guid ParentIdentifier
		{
			get { return m_parentIdentifier; }
		}

		public string Name
		{
			// Null is returned as "" so that IdentifierEquals and GetIdentifierHashCode never work
			// on a null name.
			get { return m_name == null ? "" : m_name; }
		}

		public string Value
		{
			get { return m_value == null ? "" : m_value; }
		}

		public Signal<FloorEquipment> OnAddedToFloorEquipment
		{
			get
			{
				if (m_onAddedToFloorEquipment == null)
				{
					m_onAddedToFloorEquipment = new Signal<FloorEquipment>();
				}

				return m_onAddedToFloorEquipment;
			}
		}

		public Signal<FloorEquipment> OnRemovedFromFloorEquipment
		{
			get
			{
				if (m_onRemovedFromFloorEquipment == null)
				{
					m_onRemovedFromFloorEquipment = new Signal<FloorEquipment>();
				}

				return m_onRemovedFromFloorEquipment;
			}
		}

		public Signal<RackEquipment> OnAddedToRackEquipment
		{
			get
			{
				if (m_onAddedToRackEquipment == null)
				{
					m_onAddedToRackEquipment = new Signal<RackEquipment>();
				}

				return m_onAddedToRackEquipment;
			}
		}

		public Signal<RackEquipment> OnRemovedFromRackEquipment
		{
			get
			{
				if (m_onRemovedFromRackEquipment == null)
				{
					m_onRemovedFromRackEquipment = new Signal<RackEquipment>();
				}

				return m_onRemovedFromRackEquipment;
			}
		}

		public Signal<RackEquipmentContainerItem> OnAddedToRackEquipmentContainerItem
		{
			get
			{
				if (m_onAddedToRackEquipmentContainerItem == null)
				{
					m_onAddedToRackEquipmentContainerItem = new Signal<RackEquipmentContainerItem>();
				}

				return m_onAddedToRackEquipmentContainerItem;
			}
		}

		public Signal<RackEquipmentContainerItem> OnRemovedFromRackEquipmentContainerItem
		{
			get
			{
				if (m_onRemovedFromRackEquipmentContainerItem == null)
				{
					m_onRemovedFromRackEquipmentContainerItem = new Signal<RackEquipmentContainerItem>();
				}

				return m_onRemovedFromRackEquipmentContainerItem;
			}
		}

		public Signal<CustomProperty> OnUpdated
		{
			get
			{
				if (m_onUpdated == null)
				{
					m_onUpdated = new Signal<CustomProperty>();
				}

				return m_onUpdated;
			}
		}

		/// <summary>
		/// Two properties with the same parent Guid and name, such as values "A" and "B" under name
		/// "Owner", count as the same identifier.
		/// </summary>
		public override bool IdentifierEquals(AIdentifiable identifiable)
		{
			CustomProperty customProperty = identifiable as CustomProperty;
			return (((customProperty != null) &&
					  (m_parentIdentifier == customProperty.ParentIdentifier)) &&
					  ((Name == customProperty.Name)));
		}

		public override int GetIdentifierHashCode()
		{
			// Uses the same two inputs as IdentifierEquals, so identifiers that compare equal also
			// hash equal.
			return m_parentIdentifier.GetHashCode() ^ Name.GetHashCode();
		}

		/// <summary>
		/// Passes the request to DataSource and returns true whatever the call does; the local
		/// name, value and signals are not changed here.
		/// </summary>
		public bool DeleteCustomProperty()
		{
			DataSource.DeleteCustomProperty(this);
			return true;
		}

		internal void AddedToFloorEquipment(FloorEquipment floorEquipment)
		{
			IdentifiableRegistryCache.Add(floorEquipment);

			if (m_onAddedToFloorEquipment != null)
			{
				m_onAddedToFloorEquipment.Fire(floorEquipment);
			}
		}

		internal void RemovedFromFloorEquipment(FloorEquipment floorEquipment)
		{
			// The removal path adds the equipment to the registry just as the add path does,
			// before the removal signal fires.
			IdentifiableRegistryCache.Add(floorEquipment);

			if (m_onRemovedFromFloorEquipment != null)
			{
				m_onRemovedFromFloorEquipment.Fire(floorEquipment);
			}
		}

		internal void AddedToRackEquipment(RackEquipment rackEquipment)
		{
			IdentifiableRegistryCache.Add(rackEquipment);

			if (m_onAddedToRackEquipment != null)
			{
				m_onAddedToRackEquipment.Fire(rackEquipment);
			}
		}

		internal void AddedToRackEquipmentContainerItem(RackEquipmentContainerItem blade)
		{
			IdentifiableRegistryCache.Add(blade);

			if (m_onAddedToRackEquipmentContainerItem != null)
			{
				m_onAddedToRackEquipmentContainerItem.Fire(blade);
			}
		}

		internal void RemovedFromRackEquipment(RackEquipment rackEquipment)
		{
			IdentifiableRegistryCache.Add(rackEquipment);

			if (m_onRemovedFromRackEquipment != null)
			{
				m_onRemovedFromRackEquipment.Fire(rackEquipment);
			}
		}

		internal void RemovedFromRackEquipmentContainerItem(RackEquipmentContainerItem blade)
		{
			IdentifiableRegistryCache.Add(blade);

			if (m_onRemovedFromRackEquipmentContainerItem != null)
			{
				m_onRemovedFromRackEquipmentContainerItem.Fire(blade);
			}
		}

		/// <summary>
		/// The guard compares only ParentIdentifier, so the name, and with it this property's
		/// identity, can change to the other instance's name. Both values are copied through the
		/// getters, so a null on the source arrives here as "".
		/// </summary>
		internal void Updated(CustomProperty customProperty)
		{
			if (this.ParentIdentifier == customProperty.ParentIdentifier)
			{
				m_name = customProperty.Name;
				m_value = customProperty.Value;

				if (m_onUpdated != null)
				{
					m_onUpdated.Fire(this);
				}
			}
		}
	}
}
