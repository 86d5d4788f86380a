/*
 * Holds the state and behaviour shared by rack equipment and blades: text fields that read as
 * empty strings when null, a lazily loaded device, custom properties and tags cached from
 * DataSource, and lazily created signals. Public methods forward changes to DataSource, and the
 * local lists and signals change only when the internal CustomPropertyAdded,
 * CustomPropertyRemoved, TagAssigned and TagUnAssigned methods report a change. Those methods
 * register the item in the registry cache and merge it into a list only if that list has already
 * been loaded. They fire a signal only if a listener has created it by reading its property.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
    /// <summary>
    /// Common part of rack equipment and rack equipment container items (blades).
    /// </summary>
    public abstract class Equipment : Identifiable<Guid>, ICustomPropertyContainer, ITagContainer, IDeviceContainer
    {
        /// <summary>
        /// Same value as the base Identifier, kept here so subclasses can read the Guid directly.
        /// </summary>
        protected Guid m_identifier;
        protected string m_barcode;
        protected Device m_device;
        /// <summary>
        /// Null until a subclass's GetTags loads it; TagAssigned and TagUnAssigned only touch it
        /// once it is loaded.
        /// </summary>
        protected IdentifiableList<TagItem> m_tagItems;
        /// <summary>
        /// Null until GetCustomProperties loads it, and left null when the load returns nothing, so
        /// the next call tries again.
        /// </summary>
        private IdentifiableList<CustomProperty> m_customProperties;

        private string m_label;
        private string m_modelName;
        private string m_deviceId;
        private string m_linkedEquipmentLocation;

        /// <summary>
        /// Each signal is created on the first read of its public property; until then the internal
        /// notifiers have nothing to fire.
        /// </summary>
        protected Signal<Equipment> m_onUpdated;
        protected Signal<ICustomPropertyContainer> m_onICustomPropertyContainerUpdated;
        protected Signal<ITagContainer> m_onITagContainerUpdated;
        private Signal<CustomProperty> m_onCustomPropertyAdded;
        private Signal<CustomProperty> m_onCustomPropertyRemoved;
        private Signal<TagItem> m_onTagAssigned;
        private Signal<TagItem> m_onTagUnassigned;

        /// <summary>
        /// Stage, barcode and linked location are not set here; subclasses assign them in their own
        /// constructors.
        /// </summary>
        protected Equipment(Guid identifier, string label, string modelName, Guid linkedEquipmentIdentifier, string deviceId)
            : base(identifier)
        {
            m_identifier = identifier;
            m_label = label;
            m_modelName = modelName;
            m_deviceId = deviceId;
            LinkedEquipmentIdentifier = linkedEquipmentIdentifier;
        }

        #region Public Properties

        public string Label
        {
            // Null reads as an empty string; Barcode, DeviceId, ModelName and
            // LinkedEquipmentLocation follow the same rule.
            get { return m_label != null ? m_label : ""; }
            protected set { m_label = value; }
        }

        public string Barcode
        {
            get { return m_barcode != null ? m_barcode : ""; }
        }

        public string DeviceId
        {
            get { return m_deviceId != null ? m_deviceId : ""; }
            protected set { m_deviceId = value; }
        }

        public string ModelName
        {
            get { return m_modelName != null ? m_modelName : ""; }
            protected set { m_modelName = value; }
        }

        public string LinkedEquipmentLocation
        {
            get { return m_linkedEquipmentLocation != null ? m_linkedEquipmentLocation : ""; }
            protected set { m_linkedEquipmentLocation = value; }
        }

        public Guid LinkedEquipmentIdentifier { get; protected set; }

        public EquipmentStage Stage { get; protected set; }

        public string DisplayName
        {
            get
            {
                // Falls back to ModelName only when the label is null or empty: with a null label
                // and model name "R-1" the result is "R-1", and with both null it is an empty
                // string.
                if (!string.IsNullOrEmpty(m_label))
                    return m_label;

                return ModelName;
            }
        }

        public Signal<Equipment> OnUpdated
        {
            get
            {
                // Created on first access, so an object nobody listens to carries no signal.
                if (m_onUpdated == null)
                    m_onUpdated = new Signal<Equipment>();
                return m_onUpdated;
            }
        }

        public Signal<ICustomPropertyContainer> OnICustomPropertyContainerUpdated
        {
            get
            {
                if (m_onICustomPropertyContainerUpdated == null)
                    m_onICustomPropertyContainerUpdated = new Signal<ICustomPropertyContainer>();
                return m_onICustomPropertyContainerUpdated;
            }
        }

        public Signal<CustomProperty> OnCustomPropertyAdded
        {
            get
            {
                if (m_onCustomPropertyAdded == null)
                    m_onCustomPropertyAdded = new Signal<CustomProperty>();
                return m_onCustomPropertyAdded;
            }
        }

        public Signal<CustomProperty> OnCustomPropertyRemoved
        {
            get
            {
                if (m_onCustomPropertyRemoved == null)
                    m_onCustomPropertyRemoved = new Signal<CustomProperty>();
                return m_onCustomPropertyRemoved;
            }
        }

        public Signal<ITagContainer> OnITagContainerUpdated
        {
            get
            {
                if (m_onITagContainerUpdated == null)
                    m_onITagContainerUpdated = new Signal<ITagContainer>();
                return m_onITagContainerUpdated;
            }
        }

        public Signal<TagItem> OnTagAssigned
        {
            get
            {
                if (m_onTagAssigned == null)
                    m_onTagAssigned = new Signal<TagItem>();
                return m_onTagAssigned;
            }
        }

        public Signal<TagItem> OnTagUnassigned
        {
            get
            {
                if (m_onTagUnassigned == null)
                    m_onTagUnassigned = new Signal<TagItem>();
                return m_onTagUnassigned;
            }
        }

        #endregion

        #region Public Methods

        public Device GetDevice()
        {
            // Loaded once and then cached; a null result is not cached, so the next call asks
            // DataSource again.
            if (m_device == null)
            {
                m_device = DataSource.GetDevice(m_deviceId);

                if (m_device != null)
                {
                    IdentifiableRegistryCache.Add(m_device);
                }
            }

            return m_device;
        }

        public IList<CustomProperty> GetCustomProperties(IComparer<CustomProperty> comparison)
        {
            if (m_customProperties == null)
            {
                // The first call loads the list, and each loaded property is registered in the
                // registry cache.
                m_customProperties = DataSource.GetCustomProperties(this);

                if (m_customProperties == null)
                {
                    // Returns a fresh empty read-only list but leaves the field null, so the load
                    // is retried on the next call.
                    return new IdentifiableList<CustomProperty>().AsReadOnly();
                }

                foreach (CustomProperty customProperty in m_customProperties)
                {
                    IdentifiableRegistryCache.Add(customProperty);
                }
            }

            if (comparison != null)
            {
                // Sorts the cached list in place, so later calls with a null comparer keep this
                // order.
                m_customProperties.Sort(comparison);
            }

            // AsReadOnly wraps the cached list rather than copying it, so properties added later
            // through CustomPropertyAdded show up in a collection returned earlier.
            return m_customProperties.AsReadOnly();
        }

        public bool ValidateCustomPropertyName(string name, CustomProperty customProperty)
        {
            // A null or empty name is rejected before any look-up.
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            // Names match with case-sensitive ordinal equality. A name is accepted when no
            // property has it, or when the property holding it is the one passed in (renaming to
            // its current name). With "Owner" present, "owner" passes, and "Owner" fails for any
            // other property.
            var customPropertyToValidate = GetCustomProperties(null).FirstOrDefault(cp => cp.Name == name);
            return (customPropertyToValidate == null || customPropertyToValidate == customProperty);
        }

        public void AddCustomProperty(string name, string value)
        {
            // A null name or value is ignored without any report; the cached list changes only
            // when CustomPropertyAdded is later called.
            if (name != null && value != null)
            {
                DataSource.AddCustomProperty(this, name, value);
            }
        }

        public bool ValidateTagAssignability(TagItem tagItem)
        {
            // Category tags can never be assigned, so they fail before the tag list is consulted.
            if (tagItem == null || tagItem.TagType == TagType.Category)
            {
                return false;
            }
            // GetTags(null) loads the tags if needed; the match is by identifier, so a different
            // instance of an assigned tag still counts as assigned.
            return GetTags(null).FirstOrDefault(t => t.Identifier == tagItem.Identifier) == null;
        }

        public abstract IList<TagItem> GetTags(IComparer<TagItem> comparison);

        public abstract void AssignTagToEquipment(TagItem tagItem);

        public abstract void UnassignTagFromEquipment(TagItem tagItem);

        public abstract bool UpdateEquipment(string label, string barcode);

        public abstract bool DeleteEquipment();

        public abstract bool IsValidBarcode(string barcode);

        /// <summary>
        /// Moves the equipment into a rack; only rack equipment can be moved this way.
        /// </summary>
        public virtual bool MoveEquipment(FloorEquipment destinationFloorEquipment, RackMountPosition rackMountPosition, int bottomUPosition)
        {
            // Returns false here; only an override can perform a rack move.
            return false;
        }

        /// <summary>
        /// Moves the equipment into a room, outside any rack (a store room).
        /// </summary>
        public bool MoveEquipment(Room destinationRoom)
        {
            // Only equipment in the Existing or New stage may move; a null room or a
            // pending-change stage returns false without calling DataSource.
            if (destinationRoom != null && (Stage == EquipmentStage.Existing || Stage == EquipmentStage.New))
            {
                DataSource.MoveRackEquipment(this, destinationRoom);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Adds the catalog properties chosen for newly added equipment.
        /// </summary>
        public void AddCatalogProperties(ICollection<CatalogProperty> catalogProperties)
        {
            DataSource.AddCatalogProperties(this, catalogProperties);
        }

        /// <summary>
        /// Gets the connector routes of this equipment, optionally sorted.
        /// </summary>
        public IList<ConnectorRoute> GetConnectorRoutes(IComparer<ConnectorRoute> comparison)
        {
            // Not cached: each call queries DataSource, and a null result becomes an empty list.
            List<ConnectorRoute> routes = DataSource.GetConnectorRoutes(this) ?? new List<ConnectorRoute>();

            if (comparison != null)
            {
                routes.Sort(comparison);
            }

            return routes.AsReadOnly();
        }

        /// <summary>
        /// Executes the pending change (add, delete or move) of this equipment.
        /// </summary>
        public void ExecuteChange()
        {
            DataSource.ExecuteChange(this);
        }

        /// <summary>
        /// Cancels the pending change (add, delete or move) of this equipment.
        /// </summary>
        public void CancelChange()
        {
            DataSource.CancelChange(this);
        }

        #endregion

        #region Internal Methods

        internal void CustomPropertyAdded(CustomProperty customProperty)
        {
            // The property is registered even when the local list has not been loaded.
            IdentifiableRegistryCache.Add(customProperty);

            // If the list is not loaded yet, the next GetCustomProperties brings it from
            // DataSource. Contains compares by identifier, so reporting the same property twice
            // does not add it twice.
            if ((m_customProperties != null) && !m_customProperties.Contains(customProperty))
            {
                m_customProperties.Add(customProperty);
            }

            if (m_onCustomPropertyAdded != null)
            {
                // The item signal fires before the container signal, and both fire after the
                // cached list has changed.
                m_onCustomPropertyAdded.Fire(customProperty);
            }
            if (m_onICustomPropertyContainerUpdated != null)
            {
                m_onICustomPropertyContainerUpdated.Fire(this);
            }
        }

        internal void CustomPropertyRemoved(CustomProperty customProperty)
        {
            // The removed property is still registered in the registry cache before it leaves the
            // list.
            IdentifiableRegistryCache.Add(customProperty);

            if (m_customProperties != null)
            {
                // Removal matches by identifier, so the stored instance is dropped even when a
                // different instance is reported; nothing happens if it is absent.
                m_customProperties.Remove(customProperty);
            }

            if (m_onCustomPropertyRemoved != null)
            {
                m_onCustomPropertyRemoved.Fire(customProperty);
            }
            if (m_onICustomPropertyContainerUpdated != null)
            {
                m_onICustomPropertyContainerUpdated.Fire(this);
            }
        }

        internal void TagAssigned(TagItem tagItem)
        {
            // Same steps as CustomPropertyAdded, applied to the tag list and the tag signals.
            IdentifiableRegistryCache.Add(tagItem);

            if ((m_tagItems != null) && !m_tagItems.Contains(tagItem))
            {
                m_tagItems.Add(tagItem);
            }

            if (m_onTagAssigned != null)
            {
                m_onTagAssigned.Fire(tagItem);
            }
            if (m_onITagContainerUpdated != null)
            {
                m_onITagContainerUpdated.Fire(this);
            }
        }

        internal void TagUnAssigned(TagItem tagItem)
        {
            IdentifiableRegistryCache.Add(tagItem);

            if (m_tagItems != null)
            {
                // Same steps as CustomPropertyRemoved: removal by identifier, with no effect when
                // the list is not loaded.
                m_tagItems.Remove(tagItem);
            }

            if (m_onTagUnassigned != null)
            {
                m_onTagUnassigned.Fire(tagItem);
            }
            if (m_onITagContainerUpdated != null)
            {
                m_onITagContainerUpdated.Fire(this);
            }
        }

        #endregion
    }
}
