/*
 * Holds the choices for a synchronisation: whether local changes are sent, which rooms (by Guid)
 * are received, and whether the product catalog and work orders are received. Three constructors
 * fill these four values. The copy constructor and the initialisation constructor each copy the
 * room list into a fresh List, so later edits to the source collection do not reach this
 * selection.
 */
using System;
using System.Collections.Generic;

namespace DALDARA.Mobile.SQLCompact
{
    public class SyncSelection
    {
        private Boolean m_sendChanges;
        private List < Guid > m_receiveRooms;
        private Boolean m_receiveProductCatalog;
        private Boolean m_receiveWorkOrders;

        // CONSTRUCTORS

        #region SyncSelection()

        /// <summary>
        /// Class constructor.
        /// </summary>
        public SyncSelection ()
        {
            // The Boolean fields keep their default false, so a new selection sends and receives
            // nothing until they are set.
            m_receiveRooms = new List < Guid > ();
        }

        #endregion

        #region SyncSelection( syncSelection )

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public SyncSelection ( SyncSelection syncSelection )
        {
            // A null syncSelection throws NullReferenceException here.
            m_sendChanges = syncSelection.SendChanges;
            // Copied into a new list so that adding a room to one selection does not change the
            // other.
            m_receiveRooms = new List < Guid > ( syncSelection.ReceiveRooms );
            m_receiveProductCatalog = syncSelection.ReceiveProductCatalog;
            m_receiveWorkOrders = syncSelection.ReceiveWorkOrders;
        }

        #endregion

        #region SyncSelection( sendChanges, roomsToSynchronize, synchronizeProductCatalog, synchronizeWorkOrders )

        /// <summary>
        /// Class initialisation constructor.
        /// </summary>
        public SyncSelection ( Boolean sendChanges, ICollection < Guid > roomsToSynchronize, Boolean synchronizeProductCatalog, Boolean synchronizeWorkOrders )
        {
            m_sendChanges = sendChanges;
            // A null roomsToSynchronize gives an empty list, so ReceiveRooms is never null;
            // duplicates in the input are kept as they are.
            m_receiveRooms = ( roomsToSynchronize != null )? new List < Guid > ( roomsToSynchronize ) : new List < Guid > ();
            m_receiveProductCatalog = synchronizeProductCatalog;
            m_receiveWorkOrders = synchronizeWorkOrders;
        }

        #endregion

        // PUBLIC PROPERTIES

        #region SendChanges { get; set; }

        public Boolean SendChanges
        {
            get
            {
                return m_sendChanges;
            }

            set
            {
                m_sendChanges = value;
            }
        }

        #endregion

        #region ReceiveRooms { get; }

        /// <summary>
        /// There is no setter: callers change the rooms by adding to or removing from the returned
        /// collection, which is the live internal list.
        /// </summary>
        public ICollection < Guid > ReceiveRooms
        {
            get
            {
                return m_receiveRooms;
            }
        }

        #endregion

        #region ReceiveProductCatalog { get; set; }

        public Boolean ReceiveProductCatalog
        {
            get
            {
                return m_receiveProductCatalog;
            }

            set
            {
                m_receiveProductCatalog = value;
            }
        }

        #endregion

        #region ReceiveWorkOrders { get; set; }

        public Boolean ReceiveWorkOrders
        {
            get
            {
                return m_receiveWorkOrders;
            }

            set
            {
                m_receiveWorkOrders = value;
            }
        }

        #endregion
    }
}
