/*
 * Represents one power connection, identified by a Guid, that joins a distributor to a consumer on
 * a given phase. The cable keeps only the two endpoints' Guids, not the equipment objects, and
 * exposes them read-only. They change only through Updated, which accepts a cable with the same
 * Identifier. Signals are built lazily on first access, and the internal notifiers fire one only
 * if it already exists. A notification that arrives before any caller has touched the signal
 * therefore reaches no one.
 */
using System;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
    public class PowerCable : Identifiable<Guid>
    {
        #region Private members

        private Guid m_powerDistributorIdentifier;
        private Guid m_powerConsumerIdentifier;
        private PowerPhase m_powerPhase;

        private Signal<RackEquipment> m_onConnectedToRackEquipment;
        private Signal<RackEquipment> m_onDisconnectedFromRackEquipment;
        private Signal<PowerCable> m_onUpdated;

        #endregion

        #region Constructor

        public PowerCable(Guid identifier, Guid powerDistributorIdentifier, Guid powerConsumerIdentifier, PowerPhase powerPhase) : base(identifier)
        {
            m_powerDistributorIdentifier = powerDistributorIdentifier;
            m_powerConsumerIdentifier = powerConsumerIdentifier;
            m_powerPhase = powerPhase;
        }

        #endregion
    
        #region Public properties

        public Guid PowerDistributorIdentifier
        {
            get
            {
                return m_powerDistributorIdentifier;
            }
        }

        public Guid PowerConsumerIdentifier
        {
            get
            {
                return m_powerConsumerIdentifier;
            }
        }

        public PowerPhase PowerPhase
        {
            get
            {
                return m_powerPhase;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Created on first access; ConnectedToEquipment skips firing while this is still null.
        /// </summary>
        public Signal<RackEquipment> OnConnectedToRackEquipment
        {
            get
            {
                if (m_onConnectedToRackEquipment == null)
                    m_onConnectedToRackEquipment = new Signal<RackEquipment>();
                return m_onConnectedToRackEquipment;
            }
        }

        public Signal<RackEquipment> OnDisconnectedFromRackEquipment
        {
            get
            {
                if (m_onDisconnectedFromRackEquipment == null)
                    m_onDisconnectedFromRackEquipment = new Signal<RackEquipment>();
                return m_onDisconnectedFromRackEquipment;
            }
        }

        public Signal<PowerCable> OnUpdated
        {
            get
            {
                if (m_onUpdated == null)
                    m_onUpdated = new Signal<PowerCable>();
                return m_onUpdated;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Forwards the request to DataSource and returns true without checking any result; this
        /// cable's fields are not changed here.
        /// </summary>
        public bool DisconnectPowerConnection()
        {
           DataSource.DisconnectPowerConnection(this);
           return true;
        }

        #endregion

        #region Internal methods
        
        internal void ConnectedToEquipment(RackEquipment rackEquipment)
        {
            IdentifiableRegistryCache.Add(rackEquipment);

            if (m_onConnectedToRackEquipment != null)
            {
                m_onConnectedToRackEquipment.Fire(rackEquipment);
            }
        }

        internal void DisconnectedFromEquipment(RackEquipment rackEquipment)
        {
            // The disconnect path also calls Add on IdentifiableRegistryCache, registering the
            // equipment rather than removing it.
            IdentifiableRegistryCache.Add(rackEquipment);

            if (m_onDisconnectedFromRackEquipment != null)
            {
                m_onDisconnectedFromRackEquipment.Fire(rackEquipment);
            }
        }

        /// <summary>
        /// Copies both endpoint Guids and the phase from another instance with the same Identifier;
        /// when the identifiers differ nothing is copied and OnUpdated stays silent. OnUpdated
        /// receives this object, not the argument, so subscribers keep one reference.
        /// </summary>
        internal void Updated(PowerCable powerCable)
        {
            if (this.Identifier == powerCable.Identifier)
            {
                m_powerDistributorIdentifier = powerCable.PowerDistributorIdentifier;
                m_powerConsumerIdentifier = powerCable.PowerConsumerIdentifier;
                m_powerPhase = powerCable.PowerPhase;

                 if (m_onUpdated != null)
                     m_onUpdated.Fire(this);
          }
    }

        #endregion
    }
}
