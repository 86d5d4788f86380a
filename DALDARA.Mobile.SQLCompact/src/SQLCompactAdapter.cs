/*
 * Serves the application's data requests from a local database and, for alarms and device links,
 * from web services created at log-on. Reads are passed straight to DatabaseAccessor, and lookups
 * by identifier turn a missing row into a DataSourceException with MissingData status. Every
 * change runs inside one database transaction in a fixed order: begin, apply the change to the
 * database, record the same change in LocalChangeRecorder, dispatch the MainDispatcher's pending
 * items, then commit. If any step throws, the pending items are cleared, the transaction is rolled
 * back and the exception is rethrown. The web service clients exist only between a successful
 * LogOn and the next LogOff.
 */
using System;
using System.Collections.Generic;
using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.Model;
using DALDARA.Mobile.WebService;
using System.Web.Services.Protocols;

namespace DALDARA.Mobile.SQLCompact
{
    /// <summary>
    /// Implements IDataSourceAdapter over a local database plus a change log. Callers must call
    /// LogOn successfully before using alarms or GetDeviceUri, because the web service fields stay
    /// null until then.
    /// </summary>
    public class SQLCompactAdapter : IDataSourceAdapter
    {
        /// <summary>
        /// Owns all reads and writes against the local database and the transaction that wraps each
        /// change. Each change method reaches it first, so the database is already updated before
        /// the same change is recorded.
        /// </summary>
        private DatabaseAccessor m_databaseAccessor;
        /// <summary>
        /// Records each change applied locally, with the same arguments the database received, so
        /// the change can be replayed later. It is always called after the matching
        /// DatabaseAccessor call and before commit.
        /// </summary>
        private LocalChangeRecorder m_localChangeRecorder;

        /// <summary>
        /// Set only by a successful LogOn and disposed and cleared by LogOff. No other member reads
        /// it.
        /// </summary>
        private WebServiceListener m_webServiceListener;
        /// <summary>
        /// Client for the alarm web service that GetAllActiveAlarms calls. It is null before log-on
        /// and after log-off, so calling that method then fails on a null reference.
        /// </summary>
        private AlarmHandheldService m_alarmHandheldService;
        /// <summary>
        /// Client for the device link web service that GetDeviceUri uses. Like the alarm client, it
        /// exists only between a successful LogOn and LogOff.
        /// </summary>
        private DeviceLaunchWebService m_deviceLaunchWebService;

        /// <summary>
        /// Builds the accessor and recorder with their parameterless constructors, so the database
        /// and change log they open are whatever those classes choose by default.
        /// </summary>
        public SQLCompactAdapter()
        {
            m_databaseAccessor = new DatabaseAccessor();
            m_localChangeRecorder = new LocalChangeRecorder();
        }

        /// <summary>
        /// Opens the named database and the named change log instead of the defaults. The web
        /// service fields are not touched here; they wait for LogOn.
        /// </summary>
        public SQLCompactAdapter(string databaseName, string changeLogName)
        {
            m_databaseAccessor = new DatabaseAccessor(databaseName);
            m_localChangeRecorder = new LocalChangeRecorder(changeLogName);
        }

        #region Login/Logout

        /// <summary>
        /// Checks the identity against the local database first. The web service clients are
        /// created only when that check reports Success, so a failed log-on leaves them as they
        /// were and returns the result unchanged.
        /// </summary>
        public LogOnResult LogOn(LogOnIdentity logOnIdentity)
        {
            LogOnResult result = m_databaseAccessor.LogOn(logOnIdentity);
            if (result.Success)
            {
                // The four flags are passed as they are; their meaning belongs to
                // WebServiceListener.
                m_webServiceListener = new WebServiceListener(logOnIdentity, true, false, false, false);
                m_alarmHandheldService = new AlarmHandheldService();
                // Each client is set up from the same log-on identity, so both services act for
                // the user who just logged on.
                WebTools.ConfigureWebClient(m_alarmHandheldService, logOnIdentity);
                m_deviceLaunchWebService = new DeviceLaunchWebService();
                WebTools.ConfigureWebClient(m_deviceLaunchWebService, logOnIdentity);
            }
            return result;
        }

        /// <summary>
        /// Each web service object is disposed only if it exists and then set to null. That makes a
        /// second LogOff, or a LogOff after a failed LogOn, harmless. The database log-off runs in
        /// every case, after the services are released.
        /// </summary>
        public void LogOff()
        {
            if (m_webServiceListener != null)
            {
                m_webServiceListener.Dispose();
                m_webServiceListener = null;
            }
            if (m_alarmHandheldService != null)
            {
                m_alarmHandheldService.Dispose();
                m_alarmHandheldService = null;
            }
            if (m_deviceLaunchWebService != null)
            {
                m_deviceLaunchWebService.Dispose();
                m_deviceLaunchWebService = null;
            }
            m_databaseAccessor.LogOff();
        }
        #endregion Login/Logout

        #region Work Orders

        /// <summary>
        /// Fills the caller's collection through the database accessor. This adapter adds no
        /// filtering of its own and does not clear the collection first.
        /// </summary>
        public void GetFilteredWorkOrders(WorkOrderFilter workOrderFilter, ICollection<DALDARA.Mobile.Model.WorkOrder> workOrders)
        {
            m_databaseAccessor.GetFilteredWorkOrders(workOrderFilter, workOrders);
        }

        public void GetWorkOrderTasks(DALDARA.Mobile.Model.WorkOrder workOrder, ICollection<DALDARA.Mobile.Model.WorkOrderTask> tasks)
        {
            m_databaseAccessor.GetWorkOrderTasks(workOrder, tasks);
        }

        /// <summary>
        /// First of the transactional updates. Dispatching pending items happens before commit, so
        /// an exception from a dispatched item still rolls back both the database change and the
        /// transaction.
        /// </summary>
        public void UpdateWorkOrderTask(DALDARA.Mobile.Model.WorkOrderTask workOrderTask, WorkOrderTaskStatus status)
        {
            try
            {
                m_databaseAccessor.BeginTransaction();

                m_databaseAccessor.UpdateWorkOrderTask(workOrderTask, status);
                m_localChangeRecorder.UpdateWorkOrderTask(workOrderTask, status);

                // Flushes work that was queued during the two calls above while the transaction is
                // still open.
                MainDispatcher.DispatchAllPending();

                m_databaseAccessor.CommitTransaction();
            }
            catch (Exception)
            {
                // Pending items are cleared before rollback, so nothing queued for the failed
                // change is dispatched later with another change.
                MainDispatcher.ClearAllPending();
                m_databaseAccessor.RollbackTransaction();
                // A bare throw keeps the original exception and its stack trace for the caller.
                throw;
            }
        }

        /// <summary>
        /// Same sequence as UpdateWorkOrderTask, with the comment and new status passed unchanged
        /// to both the database and the change log.
        /// </summary>
        public void UpdateWorkOrder(DALDARA.Mobile.Model.WorkOrder workOrder, string comment, WorkOrderStatus status)
        {
            try
            {
                m_databaseAccessor.BeginTransaction();

                m_databaseAccessor.UpdateWorkOrder(workOrder, comment, status);
                m_localChangeRecorder.UpdateWorkOrder(workOrder, comment, status);
                MainDispatcher.DispatchAllPending();

                m_databaseAccessor.CommitTransaction();
            }
            catch (Exception)
            {
                MainDispatcher.ClearAllPending();
                m_databaseAccessor.RollbackTransaction();
                throw;
            }
        }

        #endregion Work Orders

        #region Equipment View

        /// <summary>
        /// Fills the caller's collection with the rooms the local database returns.
        /// </summary>
        public void GetRooms(ICollection<Room> rooms)
        {
            m_databaseAccessor.GetRooms(rooms);
        }

        #region FloorEquipment

        /// <summary>
        /// Lists the floor equipment in one room. Results are appended to the caller's collection.
        /// </summary>
        public void GetFloorEquipment(Room room, ICollection<FloorEquipment> floorEquipment)
        {
            m_databaseAccessor.GetFloorEquipment(room, floorEquipment);
        }

        /// <summary>
        /// Unlike the collection readers, this lookup treats a missing row as an error. A null from
        /// the database becomes a DataSourceException with MissingData status, so callers never
        /// receive null here.
        /// </summary>
        public FloorEquipment GetFloorEquipment(Guid identifier)
        {
            FloorEquipment floorEquipment = m_databaseAccessor.GetFloorEquipment(identifier);

            if (floorEquipment == null)
            {
                throw new DataSourceException("Floor equipment could not be found in local database.", DataSourceStatus.MissingData);
            }

            return floorEquipment;
        }

        /// <summary>
        /// Writes the new label and barcode to the database and the change log in one transaction.
        /// If either call throws, both are rolled back together.
        /// </summary>
        public void UpdateFloorEquipment(FloorEquipment floorEquipment, string label, string barcode)
        {
            try
            {
                m_databaseAccessor.BeginTransaction();

                m_databaseAccessor.UpdateFloorEquipment(floorEquipment, label, barcode);
                m_localChangeRecorder.UpdateFloorEquipment(floorEquipment, label, barcode);

                MainDispatcher.DispatchAllPending();

                m_databaseAccessor.CommitTransaction();
            }
            catch (Exception)
            {
                MainDispatcher.ClearAllPending();
                m_databaseAccessor.RollbackTransaction();
                throw;
            }
        }
        #endregion FloorEquipment

        #region RackEquipment

        /// <summary>
        /// There are two listing overloads: one by room and one by the floor equipment that holds
        /// the items. Both only delegate.
        /// </summary>
        public void GetRackEquipment(Room room, ICollection<RackEquipment> rackEquipment)
        {
            m_databaseAccessor.GetRackEquipment(room, rackEquipment);
        }

        public void GetRackEquipment(FloorEquipment floorEquipment, ICollection<RackEquipment> rackEquipment)
        {
            m_databaseAccessor.GetRackEquipment(floorEquipment, rackEquipment);
        }

        /// <summary>
        /// Same not-found handling as GetFloorEquipment(Guid): a null from the database is turned
        /// into a MissingData exception.
        /// </summary>
        public RackEquipment GetRackEquipment(Guid identifier)
        {
            RackEquipment rackEquipment = m_databaseAccessor.GetRackEquipment(identifier);

            if (rackEquipment == null)
            {
                throw new DataSourceException("Rack equipment could not be found in local database.", DataSourceStatus.MissingData);
            }

            return rackEquipment;
        }

        /// <summary>
        /// All five values reach the change log unchanged, so a replay sets power redundancy and
        /// unit height as well as label and barcode.
        /// </summary>
        public void UpdateRackEquipment(RackEquipment rackEquipment, string label, string barcode, PowerRedundancy powerRedundancy, int uHeight)
        {
            try
            {
                m_databaseAccessor.BeginTransaction();

                m_databaseAccessor.UpdateRackEquipment(rackEquipment, label, barcode, powerRedundancy, uHeight);
                m_localChangeRecorder.UpdateRackEquipment(rackEquipment, label, barcode, powerRedundancy, uHeight);

                MainDispatcher.DispatchAllPending();

                m_databaseAccessor.CommitTransaction();
            }
            catch (Exception)
            {
                MainDispatcher.ClearAllPending();
                m_databaseAccessor.RollbackTransaction();
                throw;
            }
        }

        /// <summary>
        /// The accessor fills a list of the base Equipment type, and the loop moves each item into
        /// the caller's collection. The "as" cast gives null for any item that is not a
        /// RackEquipment, so such an item is added as a null entry rather than skipped.
        /// </summary>
        public void GetRackEquipmentContainer(Room room, ICollection<RackEquipment> rackEquipmentContainer)
        {
            List<Equipment> tempList = new List<Equipment>();
            m_databaseAccessor.GetRackEquipmentContainer(room, tempList);    

            foreach (Equipment ri in tempList)
            {
                rackEquipmentContainer.Add(ri as RackEquipment);
            }
        }

        /// <summary>
        /// This overload passes the caller's collection to the accessor directly, with no
        /// intermediate list or cast.
        /// </summary>
        public void GetRackEquipmentContainer(FloorEquipment floorEquipment, ICollection<RackEquipment> rackEquipmentContainer)
        {
            m_databaseAccessor.GetRackEquipmentContainer(floorEquipment, rackEquipmentContainer);
        }

        public void GetRackEquipmentContainerItem(RackEquipment rackEquipmentContainer, ICollection<RackEquipmentContainerItem> rackEquipmentContainerItem)
        {
            m_databaseAccessor.GetRackEquipmentContainerItem(rackEquipmentContainer, rackEquipmentContainerItem);
        }
        
        public void GetRackEquipmentContainerItem(Room room, ICollection<RackEquipmentContainerItem> rackEquipmentContainerItem)
        {
            m_databaseAccessor.GetRackEquipmentContainerItem(room, rackEquipmentContainerItem);
        }

        /// <summary>
        /// Returns whatever the accessor returns for the identifier. Unlike the floor and rack
        /// lookups, there is no MissingData check here.
        /// </summary>
        public RackEquipmentContainerItem GetRackEquipmentContainerItem(Guid bladeId)
        {
            return m_databaseAccessor.GetRackEquipmentContainerItem(bladeId);
        }

        /// <summary>
        /// Removes the item from the database and records the deletion in one transaction.
        /// </summary>
        public void DeleteRackEquipmentContainerItem(RackEquipmentContainerItem rackEquipmentContainerItem)
        {
            try
            {
                m_databaseAccessor.BeginTransaction();

                m_databaseAccessor.DeleteRackEquipmentContainerItem(rackEquipmentContainerItem);
                m_localChangeRecorder.DeleteRackEquipmentContainerItem(rackEquipmentContainerItem);

                MainDispatcher.DispatchAllPending();

                m_databaseAccessor.CommitTransaction();
            }
            catch (Exception)
            {
                MainDispatcher.ClearAllPending();
                m_databaseAccessor.RollbackTransaction();
                throw;
            }
        }

        /// <summary>
        /// Adds a catalog item straight into a room, not into a container, so a fixed blade
        /// position is built here instead of taken from the caller.
        /// </summary>
        public RackEquipmentContainerItem AddRackEquipmentContainerItem(CatalogItem catalogItem, Room destinationRoom)
        {
            try
            {
                m_databaseAccessor.BeginTransaction();

                // Every item added through this overload gets the same position values.
                BladePosition bladePosition = new BladePosition(1, RackEquipmentContainerItemSlot.UpperSlot, 8);

                RackEquipmentContainerItem RackEquipmentContainerItem = m_databaseAccessor.AddRackEquipmentContainerItem(catalogItem, destinationRoom.Identifier, bladePosition);
                // The change log gets the identifier the database just assigned. That is why the
                // database insert must come first.
                m_localChangeRecorder.AddRackEquipmentContainerItem(catalogItem, destinationRoom.Identifier, bladePosition, RackEquipmentContainerItem.Identifier ,destinationRoom.DisplayName);

                string barcode = RackEquipmentContainerItem.Barcode;
                string label = RackEquipmentContainerItem.Label;

                // The room is read back from the database by identifier instead of using the
                // passed object, so the event carries the room as stored inside the open
                // transaction.
                var room = m_databaseAccessor.GetRoom(destinationRoom.Identifier);
                // Only this add method queues its own event. It is queued before dispatch, so it
                // goes out in the dispatch call below, and it is cleared if anything fails before
                // commit.
                MainDispatcher.AddPending(new RackEquipmentContainerItemAddedEvent(room, IdentifiableCopier.RackEquipmentContainerItem(RackEquipmentContainerItem)));

                MainDispatcher.DispatchAllPending();

                m_databaseAccessor.CommitTransaction();

                return RackEquipmentContainerItem;
            }
            catch (Exception)
            {
                MainDispatcher.ClearAllPending();
                m_databaseAccessor.RollbackTransaction();
                throw;
            }
        }

        /// <summary>
        /// Adds an item into a given container at a caller-chosen position. The container's
        /// identifier and display name go to the change log together with the new item's
        /// identifier.
        /// </summary>
        public RackEquipmentContainerItem AddRackEquipmentContainerItem(CatalogItem catalogItem, RackEquipment rackEquipmentContainer, BladePosition bladePosition)
        {
            try
            {
                m_databaseAccessor.BeginTransaction();

                RackEquipmentContainerItem rackEquipmentContainerItem = m_databaseAccessor.AddRackEquipmentContainerItem(catalogItem, rackEquipmentContainer.Identifier, bladePosition);
                m_localChangeRecorder.AddRackEquipmentContainerItem(catalogItem, rackEquipmentContainer.Identifier, bladePosition, rackEquipmentContainerItem.Identifier, rackEquipmentContainer.DisplayName);

                MainDispatcher.DispatchAllPending();

                m_databaseAccessor.CommitTransaction();

                return rackEquipmentContainerItem;
            }
            catch (Exception)
            {
                MainDispatcher.ClearAllPending();
                m_databaseAccessor.RollbackTransaction();
                throw;
            }
        }

        /// <summary>
        /// The database call takes only label and barcode, but the change log is given a full rack
        /// equipment update. The object's current PowerRedundancy and UHeight are read at call time
        /// and recorded with it.
        /// </summary>
        public void UpdateRackEquipmentContainer(RackEquipment rackEquipment, string label, string barcode)
        {
            try
            {
                m_databaseAccessor.BeginTransaction();

                m_databaseAccessor.UpdateRackEquipmentContainer(rackEquipment, label, barcode);
                m_localChangeRecorder.UpdateRackEquipment(rackEquipment, label, barcode, rackEquipment.PowerRedundancy, rackEquipment.UHeight);            

                MainDispatcher.DispatchAllPending();

                m_databaseAccessor.CommitTransaction();
            }
            catch (Exception)
            {
                MainDispatcher.ClearAllPending();
                m_databaseAccessor.RollbackTransaction();
                throw;
            }
        }

        /// <summary>
        /// Both GetParentRoom overloads and GetParentFloorEquipment only delegate. What comes back
        /// for equipment that has no parent depends on the accessor.
        /// </summary>
        public Room GetParentRoom(FloorEquipment floorEquipment)
        {
            return m_databaseAccessor.GetParentRoom(floorEquipment);
        }

        public FloorEquipment GetParentFloorEquipment(RackEquipment rackEquipment)
        {
            return m_databaseAccessor.GetParentFloorEquipment(rackEquipment);
        }

        public Room GetParentRoom(RackEquipment rackEquipment)
        {
            return m_databaseAccessor.GetParentRoom(rackEquipment);
        }

        /// <summary>
        /// Deletes a container and records the deletion in one transaction.
        /// </summary>
        public void DeleteRackEquipmentContainer(RackEquipment rackEquipmentContainer)
        {
            try
            {
                m_databaseAccessor.BeginTransaction();

                m_databaseAccessor.DeleteRackEquipmentContainer(rackEquipmentContainer);
                m_localChangeRecorder.DeleteRackEquipmentContainer(rackEquipmentContainer);

                MainDispatcher.DispatchAllPending();

                m_databaseAccessor.CommitTransaction();
            }
            catch (Exception)
            {
                MainDispatcher.ClearAllPending();
                m_databaseAccessor.RollbackTransaction();
                throw;
            }
        }

        /// <summary>
        /// Same envelope as DeleteRackEquipmentContainer, with the accessor and recorder methods
        /// for ordinary rack equipment.
        /// </summary>
        public void DeleteRackEquipment(RackEquipment rackEquipment)
        {
            try
            {
                m_databaseAccessor.BeginTransaction();

                m_databaseAccessor.DeleteRackEquipment(rackEquipment);
                m_localChangeRecorder.DeleteRackEquipment(rackEquipment);

                MainDispatcher.DispatchAllPending();

                m_databaseAccessor.CommitTransaction();
            }
            catch (Exception)
            {
                MainDispatcher.ClearAllPending();
                m_databaseAccessor.RollbackTransaction();
                throw;
            }
        }
        
        #endregion RackEquipment

        /// <summary>
        /// Applies a pending change to the equipment. The accessor reports a missing linked record
        /// by returning false, and this throws inside the try, so the catch still clears the
        /// pending items and rolls back before the DataSourceException reaches the caller.
        /// </summary>
        public void ExecuteChange(Equipment equipment)
        {
            try
            {
                m_databaseAccessor.BeginTransaction();

                if (!m_databaseAccessor.ExecuteChange(equipment, true))
                {
                    throw new DataSourceException("Linked equipment could not be found when executing change.", DataSourceStatus.MissingData);
                }
                // Recording happens only after the database change has succeeded.
                m_localChangeRecorder.ExecuteChange(equipment);

                MainDispatcher.DispatchAllPending();

                m_databaseAccessor.CommitTransaction();
            }
            catch (Exception)
            {
                MainDispatcher.ClearAllPending();
                m_databaseAccessor.RollbackTransaction();
                throw;
            }
        }

        /// <summary>
        /// Unlike ExecuteChange, the accessor's result is not checked here, so cancelling has no
        /// not-found error at this level.
        /// </summary>
        public void CancelChange(Equipment equipment)
        {
            try
            {
                m_databaseAccessor.BeginTransaction();

                m_databaseAccessor.CancelChange(equipment, true);
                m_localChangeRecorder.CancelChange(equipment);

                MainDispatcher.DispatchAllPending();

                m_databaseAccessor.CommitTransaction();
            }
            catch (Exception)
            {
                MainDispatcher.ClearAllPending();
                m_databaseAccessor.RollbackTransaction();
                throw;
            }
        }

        /// <summary>
        /// Equipment that is rack equipment moves as rack equipment. Anything else goes down the
        /// blade path as a RackEquipmentContainerItem, and the "as" cast passes null when the
        /// object is neither type.
        /// </summary>
        public void MoveEquipment(Equipment equipment, Room destinationRoom)
        {
            RackEquipment rackEquipment = equipment as RackEquipment;

            try
            {
                m_databaseAccessor.BeginTransaction();
                if (rackEquipment != null)
                {
                    m_databaseAccessor.MoveRackEquipment(rackEquipment, destinationRoom);
                }
                else
                {
                    m_databaseAccessor.MoveBlade(equipment as RackEquipmentContainerItem, destinationRoom);
                }
                // Both branches record the move through the same recorder method, which receives
                // the equipment as given.
                m_localChangeRecorder.MoveRackEquipment(equipment, destinationRoom);

                MainDispatcher.DispatchAllPending();

                m_databaseAccessor.CommitTransaction();
            }
            catch (Exception)
            {
                MainDispatcher.ClearAllPending();
                m_databaseAccessor.RollbackTransaction();
                throw;
            }
        }

        /// <summary>
        /// Mounts rack equipment into floor equipment at the given mount position and bottom unit.
        /// The same values go to the database and to the change log.
        /// </summary>
        public void MoveEquipment(RackEquipment rackEquipment, FloorEquipment destinationFloorEquipment, RackMountPosition rackMountPosition, int bottomUPosition)
        {
            try
            {
                m_databaseAccessor.BeginTransaction();

                m_databaseAccessor.MoveRackEquipment(rackEquipment, destinationFloorEquipment, rackMountPosition, bottomUPosition);
                m_localChangeRecorder.MoveRackEquipment(rackEquipment, destinationFloorEquipment, rackMountPosition, bottomUPosition);

                MainDispatcher.DispatchAllPending();

                m_databaseAccessor.CommitTransaction();
            }
            catch (Exception)
            {
                MainDispatcher.ClearAllPending();
                m_databaseAccessor.RollbackTransaction();
                throw;
            }
        }

        /// <summary>
        /// The type test picks the database overload. A blade enclosure is passed with its more
        /// specific type, while the change log receives the original catalogItem in both branches.
        /// Each branch commits and returns on its own path.
        /// </summary>
        public RackEquipment AddRackEquipment(CatalogItem catalogItem, Room destinationRoom)
        {
            try
            {
                m_databaseAccessor.BeginTransaction();

                if (catalogItem is CatalogItemBladeEnclosure)
                {
                    CatalogItemBladeEnclosure bladeEnclosure = catalogItem as CatalogItemBladeEnclosure;
                    RackEquipment rackEquipment = m_databaseAccessor.AddRackEquipment(bladeEnclosure, destinationRoom);
                    // The recorder gets the identifier that the database insert produced, so the
                    // insert must run first.
                    m_localChangeRecorder.AddRackEquipment(catalogItem, destinationRoom, rackEquipment.Identifier);

                    MainDispatcher.DispatchAllPending();

                    m_databaseAccessor.CommitTransaction();

                    return rackEquipment;
                }
                else
                {
                    RackEquipment rackEquipment = m_databaseAccessor.AddRackEquipment(catalogItem, destinationRoom);
                    m_localChangeRecorder.AddRackEquipment(catalogItem, destinationRoom, rackEquipment.Identifier);

                    MainDispatcher.DispatchAllPending();

                    m_databaseAccessor.CommitTransaction();

                    return rackEquipment;
                }
            }
            catch (Exception)
            {
                MainDispatcher.ClearAllPending();
                m_databaseAccessor.RollbackTransaction();
                throw;
            }
        }

        /// <summary>
        /// Adds catalog equipment directly into floor equipment at a mount position and bottom
        /// unit. The new identifier is taken from the database result for the change log.
        /// </summary>
        public RackEquipment AddRackEquipment(CatalogItem catalogItem, FloorEquipment destinationFloorEquipment, RackMountPosition rackMountPosition, int bottomUPosition)
        {
            try
            {
                m_databaseAccessor.BeginTransaction();

                RackEquipment rackEquipment = m_databaseAccessor.AddRackEquipment(catalogItem, destinationFloorEquipment, rackMountPosition, bottomUPosition);
                m_localChangeRecorder.AddRackEquipment(catalogItem, destinationFloorEquipment, rackMountPosition, bottomUPosition, rackEquipment.Identifier);

                MainDispatcher.DispatchAllPending();

                m_databaseAccessor.CommitTransaction();

                return rackEquipment;
            }
            catch (Exception)
            {
                MainDispatcher.ClearAllPending();
                m_databaseAccessor.RollbackTransaction();
                throw;
            }
        }

        /// <summary>
        /// Two lookup overloads, one for floor equipment and one for any Equipment. Each fills the
        /// caller's collection.
        /// </summary>
        public void GetCustomProperties(FloorEquipment floorEquipment, ICollection<CustomProperty> customProperties)
        {
            m_databaseAccessor.GetCustomProperties(floorEquipment, customProperties);
        }

        public void GetCustomProperties(Equipment rackEquipment, ICollection<CustomProperty> customProperties)
        {
            m_databaseAccessor.GetCustomProperties(rackEquipment, customProperties);
        }

        /// <summary>
        /// The database turns the catalog properties into custom properties. The change log records
        /// those returned objects, not the input catalog properties, so the log holds the same
        /// records the database created.
        /// </summary>
        public void AddCatalogProperties(Equipment equipment, ICollection<CatalogProperty> catalogProperties)
        {
            try
            {
                m_databaseAccessor.BeginTransaction();

                CustomProperty[] customProperties = m_databaseAccessor.AddCatalogProperties(equipment, catalogProperties);
                m_localChangeRecorder.AddCatalogProperties(equipment, customProperties);

                MainDispatcher.DispatchAllPending();

                m_databaseAccessor.CommitTransaction();
            }
            catch (Exception)
            {
                MainDispatcher.ClearAllPending();
                m_databaseAccessor.RollbackTransaction();
                throw;
            }
        }

        /// <summary>
        /// Adds access pane custom properties
        /// </summary>
        public void AddCustomProperty(FloorEquipment floorEquipment, String name, String value)
        {
            try
            {
                m_databaseAccessor.BeginTransaction();

                // The database creates the property and returns it. The recorder logs that
                // returned object, which includes whatever the database assigned to it.
                CustomProperty customProperty = m_databaseAccessor.AddCustomProperty(floorEquipment, name, value);
                m_localChangeRecorder.AddCustomProperty(floorEquipment, customProperty);

                MainDispatcher.DispatchAllPending();

                m_databaseAccessor.CommitTransaction();
            }
            catch (Exception)
            {
                MainDispatcher.ClearAllPending();
                m_databaseAccessor.RollbackTransaction();
                throw;
            }
        }

        /// <summary>
        /// Adds specification pane custom properties
        /// </summary>
        public void AddCustomProperty(Equipment rackEquipment, String name, String value)
        {
            try
            {
                m_databaseAccessor.BeginTransaction();

                // Same flow as the floor equipment overload, for any Equipment.
                CustomProperty customProperty = m_databaseAccessor.AddCustomProperty(rackEquipment, name, value);
                m_localChangeRecorder.AddCustomProperty(rackEquipment, customProperty);

                MainDispatcher.DispatchAllPending();

                m_databaseAccessor.CommitTransaction();
            }
            catch (Exception)
            {
                MainDispatcher.ClearAllPending();
                m_databaseAccessor.RollbackTransaction();
                throw;
            }
        }

        /// <summary>
        /// Deletes one custom property and logs the deletion in the same transaction.
        /// </summary>
        public void DeleteCustomProperty(CustomProperty customProperty)
        {
            try
            {
                m_databaseAccessor.BeginTransaction();

                m_databaseAccessor.DeleteCustomProperty(customProperty);
                m_localChangeRecorder.DeleteCustomProperty(customProperty);

                MainDispatcher.DispatchAllPending();

                m_databaseAccessor.CommitTransaction();
            }
            catch (Exception)
            {
                MainDispatcher.ClearAllPending();
                m_databaseAccessor.RollbackTransaction();
                throw;
            }
        }

        #region Device

        /// <summary>
        /// Looks up a device by string identifier. A null from the database becomes a MissingData
        /// exception.
        /// </summary>
        public Device GetDevice(string identifier)
        {
            Device device = m_databaseAccessor.GetDevice(identifier);

            if (device == null)
            {
                throw new DataSourceException("Device could not be found in local database.", DataSourceStatus.MissingData);
            }

            return device;
        }
        #endregion Device


        #region RMI

        /// <summary>
        /// Reuses the caller's client id if it is still valid and otherwise registers a new one.
        /// The ref parameter carries the id in both directions, so the caller can keep it for the
        /// next call.
        /// </summary>
        public string GetDeviceUri(string ipAddress, string server, int port, bool ssl, ref string deviceClientId)
        {
            //if there's a clientId from the other WS, use that. Otherwise register a new one 

            ClientId clientId = new ClientId();
            clientId.clientId = deviceClientId;
            if (clientId.clientId != null)
            {
                try
                {
                    // A SoapException while refreshing means the stored id cannot be used. It is
                    // traced and dropped, which leads to a new registration below. Any other
                    // exception type reaches the caller.
                    m_deviceLaunchWebService.refreshClientId(clientId);
                }
                catch (SoapException soapEx)
                {
                    clientId.clientId = null;
                    TraceEx.WriteException(soapEx);
                }
            }
            // This is reached when the caller had no id or the refresh failed. The newly
            // registered id is written back through the ref parameter.
            if (clientId.clientId == null)
            {
                clientId = m_deviceLaunchWebService.registerClient();
                deviceClientId = clientId.clientId;
            }

            // The link is requested with whichever id survived, either the refreshed one or the
            // newly registered one.
            return m_deviceLaunchWebService.getLinkForDeviceIp(clientId, server, port, ssl, ipAddress);
        }
        #endregion RMI


        #endregion Equipment View

        #region Tags

        /// <summary>
        /// Three overloads read tags for floor equipment, rack equipment and blades. The blade
        /// overload takes an IdentifiableList instead of an ICollection.
        /// </summary>
        public void GetTagsForEquipment(FloorEquipment floorEquipment, ICollection<TagItem> tagItems)
        {
            m_databaseAccessor.GetTagsForEquipment(floorEquipment, tagItems);
        }

        public void GetTagsForEquipment(RackEquipment rackEquipment, ICollection<TagItem> tagItems)
        {
            m_databaseAccessor.GetTagsForEquipment(rackEquipment, tagItems);
        }

        public void GetTagsForEquipment(RackEquipmentContainerItem blade, IdentifiableList<TagItem> tagItems)
        {
            m_databaseAccessor.GetTagsForEquipment(blade, tagItems);
        }


        /// <summary>
        /// Uses a tagitem with a catalogId and returns all the catalog items for that id.
        /// </summary>
        public void GetTagItemsInCatalog(TagItem tagItem, ICollection<TagItem> tagItems)
        {
            // The item's catalog entry decides which tag items are added to the collection.
            m_databaseAccessor.GetTagItemsInCatalog(tagItem, tagItems);
        }
        
        /// <summary>
        /// Each tag assignment overload writes to the database and the change log in one
        /// transaction, for floor equipment, rack equipment and blades in turn.
        /// </summary>
        public void AssignTagToEquipment(FloorEquipment floorEquipment, TagItem tagItem)
        {
            try
            {
                m_databaseAccessor.BeginTransaction();

                m_databaseAccessor.AssignTagToEquipment(floorEquipment, tagItem);
                m_localChangeRecorder.AssignTagToEquipment(floorEquipment, tagItem);

                MainDispatcher.DispatchAllPending();

                m_databaseAccessor.CommitTransaction();
            }
            catch (Exception)
            {
                MainDispatcher.ClearAllPending();
                m_databaseAccessor.RollbackTransaction();
                throw;
            }
        }

        public void AssignTagToEquipment(RackEquipment rackEquipment, TagItem tagItem)
        {
            try
            {
                m_databaseAccessor.BeginTransaction();

                m_databaseAccessor.AssignTagToEquipment(rackEquipment, tagItem);
                m_localChangeRecorder.AssignTagToEquipment(rackEquipment, tagItem);

                MainDispatcher.DispatchAllPending();

                m_databaseAccessor.CommitTransaction();
            }
            catch (Exception)
            {
                MainDispatcher.ClearAllPending();
                m_databaseAccessor.RollbackTransaction();
                throw;
            }
        }

        public void AssignTagToEquipment(RackEquipmentContainerItem blade, TagItem tagItem)
        {
            try
            {
                m_databaseAccessor.BeginTransaction();

                m_databaseAccessor.AssignTagToEquipment(blade, tagItem);
                m_localChangeRecorder.AssignTagToEquipment(blade, tagItem);

                MainDispatcher.DispatchAllPending();

                m_databaseAccessor.CommitTransaction();
            }
            catch (Exception)
            {
                MainDispatcher.ClearAllPending();
                m_databaseAccessor.RollbackTransaction();
                throw;
            }
        }

        /// <summary>
        /// The accessor returns both the room and the enclosure through out parameters. Only the
        /// enclosure is returned here and the room is discarded.
        /// </summary>
        public RackEquipment GetParentBladeEnclosure(RackEquipmentContainerItem item)
        {
            Room parentRoom;
            RackEquipment parentBladeEnclosure = null;
            m_databaseAccessor.GetParentForRackEquipmentContainerItem(item.Identifier, out parentRoom, out parentBladeEnclosure);
            return parentBladeEnclosure;
        }

        public Room GetParentRoom(RackEquipmentContainerItem blade)
        {
            // The blade overload calls the accessor method named GetGetParentRoom; the other
            // GetParentRoom overloads use GetParentRoom.
            return m_databaseAccessor.GetGetParentRoom(blade);
        }

        public FloorEquipment GetParentFloorEquipment(RackEquipmentContainerItem blade)
        {
            return m_databaseAccessor.GetParentFloorEquipment(blade);
        }

        
        /// <summary>
        /// The unassign overloads mirror the assign overloads, with the same transaction handling
        /// for each equipment type.
        /// </summary>
        public void UnassignTagFromEquipment(FloorEquipment floorEquipment, TagItem tagItem)
        {
            try
            {
                m_databaseAccessor.BeginTransaction();

                m_databaseAccessor.UnassignTagFromEquipment(floorEquipment, tagItem);
                m_localChangeRecorder.UnassignTagFromEquipment(floorEquipment, tagItem);

                MainDispatcher.DispatchAllPending();

                m_databaseAccessor.CommitTransaction();
            }
            catch (Exception)
            {
                MainDispatcher.ClearAllPending();
                m_databaseAccessor.RollbackTransaction();
                throw;
            }
        }

        public void UnassignTagFromEquipment(RackEquipment rackEquipment, TagItem tagItem)
        {
            try
            {
                m_databaseAccessor.BeginTransaction();

                m_databaseAccessor.UnassignTagFromEquipment(rackEquipment, tagItem);
                m_localChangeRecorder.UnassignTagFromEquipment(rackEquipment, tagItem);

                MainDispatcher.DispatchAllPending();

                m_databaseAccessor.CommitTransaction();
            }
            catch (Exception)
            {
                MainDispatcher.ClearAllPending();
                m_databaseAccessor.RollbackTransaction();
                throw;
            }
        }

        public void UnassignTagFromEquipment(RackEquipmentContainerItem blade, TagItem tagItem)
        {
            try
            {
                m_databaseAccessor.BeginTransaction();

                m_databaseAccessor.UnassignTagFromEquipment(blade, tagItem);
                m_localChangeRecorder.UnassignTagFromEquipment(blade, tagItem);

                MainDispatcher.DispatchAllPending();

                m_databaseAccessor.CommitTransaction();
            }
            catch (Exception)
            {
                MainDispatcher.ClearAllPending();
                m_databaseAccessor.RollbackTransaction();
                throw;
            }
        }


        #endregion Tags

        #region RackEquipmentPanel

        public void GetPowerCables(RackEquipment rackEquipment, ICollection<PowerCable> powerCables)
        {
            m_databaseAccessor.GetPowerCables(rackEquipment, powerCables);
        }

        /// <summary>
        /// Links a distributor to a consumer on one phase. The cable identifier that the database
        /// creates is passed to the change log so the recorded connection matches the stored one.
        /// </summary>
        public PowerCable ConnectPowerConnection(RackEquipment powerDistributor, RackEquipment powerConsumer, PowerPhase powerPhase)
        {
            try
            {
                m_databaseAccessor.BeginTransaction();

                PowerCable powerCable = m_databaseAccessor.ConnectPowerConnection(powerDistributor, powerConsumer, powerPhase);
                m_localChangeRecorder.ConnectPowerConnection(powerDistributor, powerConsumer, powerPhase, powerCable.Identifier);

                MainDispatcher.DispatchAllPending();

                m_databaseAccessor.CommitTransaction();

                return powerCable;
            }
            catch (Exception)
            {
                MainDispatcher.ClearAllPending();
                m_databaseAccessor.RollbackTransaction();
                throw;
            }
        }

        /// <summary>
        /// Removes the cable from the database and logs the disconnection in one transaction.
        /// </summary>
        public void DisconnectPowerConnection(PowerCable powerCable)
        {
            try
            {
                m_databaseAccessor.BeginTransaction();

                m_databaseAccessor.DisconnectPowerConnection(powerCable);
                m_localChangeRecorder.DisconnectPowerConnection(powerCable);

                MainDispatcher.DispatchAllPending();

                m_databaseAccessor.CommitTransaction();
            }
            catch (Exception)
            {
                MainDispatcher.ClearAllPending();
                m_databaseAccessor.RollbackTransaction();
                throw;
            }
        }
        #endregion RackEquipmentPanel

        #region Catalog

        public void GetConnectorRoutes(Equipment equipment, ICollection<ConnectorRoute> connections)
        {
            m_databaseAccessor.GetConnectorRoutes(equipment, connections);
        }

        /// <summary>
        /// Fills both collections passed in: one with categories and one with catalog items for the
        /// given category.
        /// </summary>
        public void GetCatalogItems(CatalogCategory category, ICollection<CatalogCategory> catalogCategory, ICollection<CatalogItem> catalogItems)
        {
            m_databaseAccessor.GetCatalogItems(category, catalogCategory, catalogItems);
        }

        public void GetFilteredCatalogItems(string filterText, ICollection<CatalogItem> catalogItems)
        {
            m_databaseAccessor.GetFilteredCatalogItems(filterText, catalogItems);
        }

        /// <summary>
        /// Loads only the catalog items whose identifiers are in the given collection.
        /// </summary>
        public void GetSelectedCatalogItems(ICollection<Guid> catalogIdentifiers, ICollection<CatalogItem> catalogItems)
        {
            m_databaseAccessor.GetSelectedCatalogItems(catalogIdentifiers, catalogItems);
        }
        #endregion Catalog

        #region Barcode Scanning

        /// <summary>
        /// The barcode lookups return the accessor's result without a not-found check, so a caller
        /// may need to handle an empty result itself.
        /// </summary>
        public RackEquipment GetRackEquipmentByBarcode(string barcode)
        {
            return m_databaseAccessor.GetRackEquipmentByBarcode(barcode);
        }

        public FloorEquipment GetFloorEquipmentByBarcode(string barcode)
        {
            return m_databaseAccessor.GetFloorEquipmentByBarcode(barcode);
        }
        
        public RackEquipmentContainerItem GetBladeByBarcode(string barcode)
        {
            return m_databaseAccessor.GetBladeByBarcode(barcode);
        }
        #endregion Barcode Scanning

        #region Alarms

        public void GetAllActiveAlarms(ICollection<DALDARA.Mobile.Model.Alarm> alarms)
        {
            // Calls the web service directly, with no local database involved. This needs the
            // client created by LogOn.
            AlarmVO[] alarmVOs = m_alarmHandheldService.getAllActiveAlarms();

            // A null array from the service adds nothing. Otherwise each item is converted to the
            // model type and appended to the caller's collection, which is not cleared first.
            if (alarmVOs != null)
            {
                foreach (var alarmVO in alarmVOs)
                {
                    alarms.Add(ConvertFromWebServiceVO.ConvertAlarm(alarmVO));
                }
            }
        }
        #endregion Alarms

        /// <summary>
        /// Uses SetupAndExecute for the transaction, so the delegate holds only the two writes in
        /// the order the inline methods use.
        /// </summary>
        public void UpdateRackEquipmentContainerItem(RackEquipmentContainerItem blade, string label, string barcode)
        {
            SetupAndExecute(delegate {
                m_databaseAccessor.UpdateRackEquipmentContainerItem(blade, label, barcode);
                m_localChangeRecorder.UpdateRackEquipmentContainerItem(blade, label, barcode);
            });
        }

        /// <summary>
        /// Moves a blade into the container with the given identifier and records the move.
        /// </summary>
        public void MoveBlade(Equipment blade, Guid containerId, BladePosition bladePosition)
        {
            SetupAndExecute(delegate
            {
                // The database receives the slot cast to a byte and the bay plus one, for example
                // bay 2 is stored as 3. The change log on the next line receives the unmodified
                // bladePosition.
                this.m_databaseAccessor.MoveBlade(blade as RackEquipmentContainerItem, containerId, 
                    (byte) bladePosition.Slot, bladePosition.Bay + 1);
                this.m_localChangeRecorder.MoveBlade(blade, containerId, bladePosition);
            });
        }

        /// <summary>
        /// Shared transaction envelope: begin, run the caller's writes, dispatch the pending items,
        /// commit. On any exception it clears the pending items, rolls back and rethrows. The
        /// action must not begin or commit its own transaction, because this method already owns
        /// it.
        /// </summary>
        private void SetupAndExecute(Action action)
        {
            try
            {
                m_databaseAccessor.BeginTransaction();

                //execute action
                action();

                MainDispatcher.DispatchAllPending();

                m_databaseAccessor.CommitTransaction();
            }
            catch (Exception)
            {
                MainDispatcher.ClearAllPending();
                m_databaseAccessor.RollbackTransaction();
                throw;
            }
        }
    }
}
