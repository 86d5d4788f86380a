/*
 * IDispatchable event that replays a custom property being added to one owner: floor equipment,
 * rack equipment or a rack equipment container item. Each constructor rejects null arguments and
 * sets exactly one owner field, leaving the other two null. DoAccomplish looks up the owner and
 * the property in IdentifiableRegistryCache. It passes the event's objects to Updated on each
 * match and then links the two sides in both directions.
 */
using System;
using System.Collections.Generic;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
    public class CustomPropertyAddedEvent : IDispatchable
    {
        /// <summary>
        /// Only one of the three owner fields is set, depending on which constructor ran;
        /// DoAccomplish branches on whichever one is non-null.
        /// </summary>
        private FloorEquipment m_floorEquipment;
        private RackEquipment m_rackEquipment;
        private RackEquipmentContainerItem m_rackEquipmentContainerItem;    
        private CustomProperty m_customProperty;

        public CustomPropertyAddedEvent(FloorEquipment floorEquipment, CustomProperty customProperty)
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

        public CustomPropertyAddedEvent(RackEquipment rackEquipment, CustomProperty customProperty)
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

        public CustomPropertyAddedEvent(RackEquipmentContainerItem rackEquipmentContainerItem, CustomProperty customProperty)
        {
            if (rackEquipmentContainerItem == null)
            {
                throw new ArgumentNullException("rackEquipmentContainerItem");
            }
            if (customProperty == null)
            {
                throw new ArgumentNullException("customProperty");
            }
            m_rackEquipmentContainerItem = rackEquipmentContainerItem;
            m_customProperty = customProperty;
        }

        public void DoAccomplish()
        {
            if (m_floorEquipment != null)
            {
                // Find can return several objects with this identifier, or an empty list when none
                // are cached, in which case the loop does nothing.
                IList<FloorEquipment> floorEquipments = IdentifiableRegistryCache.Find<FloorEquipment>(m_floorEquipment);
                foreach (FloorEquipment floorEquipment in floorEquipments)
                {
                    // Updated is called first, so the relation is applied to an instance that has
                    // already received the event's object.
                    floorEquipment.Updated(m_floorEquipment);
                    floorEquipment.CustomPropertyAdded(m_customProperty);
                }
                // The property side is handled the same way and is then told which owner it was
                // added to, so both ends of the link agree.
                IList<CustomProperty> customProperties = IdentifiableRegistryCache.Find<CustomProperty>(m_customProperty);
                foreach (CustomProperty customProperty in customProperties)
                {
                    customProperty.Updated(m_customProperty);
                    customProperty.AddedToFloorEquipment(m_floorEquipment);
                }
            }
            if (m_rackEquipment != null)
            {
                IList<RackEquipment> rackEquipments = IdentifiableRegistryCache.Find<RackEquipment>(m_rackEquipment);
                foreach (RackEquipment rackEquipment in rackEquipments)
                {
                    rackEquipment.Updated(m_rackEquipment);
                    rackEquipment.CustomPropertyAdded(m_customProperty);
                }
                IList<CustomProperty> customProperties = IdentifiableRegistryCache.Find<CustomProperty>(m_customProperty);
                foreach (CustomProperty customProperty in customProperties)
                {
                    customProperty.Updated(m_customProperty);
                    customProperty.AddedToRackEquipment(m_rackEquipment);
                }
            }
            if (m_rackEquipmentContainerItem != null)
            {
                // The same two-sided update as the branches above, for an owner that is a rack
                // equipment container item.
                IList<RackEquipmentContainerItem> rackEquipmentContainerItems = IdentifiableRegistryCache.Find<RackEquipmentContainerItem>(m_rackEquipmentContainerItem);
                foreach (RackEquipmentContainerItem rackEquipmentContainerItem in rackEquipmentContainerItems)
                {
                    rackEquipmentContainerItem.Updated(m_rackEquipmentContainerItem);
                    rackEquipmentContainerItem.CustomPropertyAdded(m_customProperty);
                }
                IList<CustomProperty> customProperties = IdentifiableRegistryCache.Find<CustomProperty>(m_customProperty);
                foreach (CustomProperty customProperty in customProperties)
                {
                    customProperty.Updated(m_customProperty);
                    customProperty.AddedToRackEquipmentContainerItem(m_rackEquipmentContainerItem);
                }
            }
        }
    }
}
