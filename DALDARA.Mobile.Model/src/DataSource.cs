/*
 * Static gateway between the app and the IDataSourceAdapter that is currently logged on. LogOn
 * stores the adapter, the identity and the LogOnResult in static fields, and the other methods
 * read them, so a successful LogOn has to come first. Each operation checks license flags and the
 * user role in the stored LogOnResult. It reports a refusal as a DataSourceStatus on OnDataError
 * through MainDispatcher, then forwards to the adapter, often handing it a new list to fill. Apart
 * from LogOn's null-argument checks, exceptions are caught and passed to FilterException, which
 * turns them into error events, and the caller gets null, false or nothing instead.
 */
using System;
using System.Collections.Generic;
using DALDARA.Mobile.Foundation;
using System.Net;

namespace DALDARA.Mobile.Model
{
	/// <summary>
	/// The signals and a few blade lookups are public; every other member is internal, and all
	/// state lives in static fields shared by all callers.
	/// </summary>
	public static class DataSource
	{
		#region Event properties

		/// <summary>
		/// Raised with the new adapter after a successful LogOn and with null after LogOff, so a
		/// listener can tell connect from disconnect by the payload.
		/// </summary>
		private static Signal<IDataSourceAdapter> s_onDataSourceAdapterChanged = new Signal<IDataSourceAdapter>();

		public static Signal<IDataSourceAdapter> OnDataSourceAdapterChanged
		{
			get { return s_onDataSourceAdapterChanged; }
		}

		/// <summary>
		/// The one error channel of the class. Refusals raised here (NoLicense, InsufficientRights)
		/// and every status produced by FilterException arrive on this signal.
		/// </summary>
		private static Signal<DataSourceStatus> s_onDataSourceError = new Signal<DataSourceStatus>();

		public static Signal<DataSourceStatus> OnDataError
		{
			get { return s_onDataSourceError; }
		}

		#endregion
		/// <summary>
		/// Identity from the last successful LogOn, cleared by LogOff. GetDeviceUri reads its
		/// Server, Port and UseSSL.
		/// </summary>
		private static LogOnIdentity s_logOnIdentity;

		#region Properties

		/// <summary>
		/// Builds a new LogOnIdentity from the stored one on each read instead of handing out the
		/// field itself.
		/// </summary>
		internal static LogOnIdentity LogOnIdentity
		{
			get { return new LogOnIdentity(s_logOnIdentity); }
		}

		/// <summary>
		/// Adapter of the current session. It is null before the first successful LogOn and after
		/// LogOff; in that state the forwarding methods fail inside their try and end up in
		/// FilterException.
		/// </summary>
		private static IDataSourceAdapter s_dataSourceAdapter;

		internal static IDataSourceAdapter DataSourceAdapter
		{
			get { return s_dataSourceAdapter; }
		}

		/// <summary>
		/// Result of the current session's log on. Its ChangeFeatureEnabled, CapacityFeatureEnabled
		/// and UserRole gate most operations below, and it is null when no session is active.
		/// </summary>
		private static LogOnResult s_logOnResult;

		internal static LogOnResult LogOnResult
		{
			get { return s_logOnResult; }
		}

		#endregion

		#region Get methods

		/// <summary>
		/// Tries the credentials against the given adapter before touching the current session, so
		/// a failed attempt leaves the previous adapter and result in place. On success it returns
		/// the adapter's own result. Otherwise it returns a failure result with ReadOnly role,
		/// empty strings and the connectionAvailable flag. If the adapter returns null, the failure
		/// result has connectionAvailable false and no error event is raised.
		/// </summary>
		internal static LogOnResult LogOn(LogOnIdentity logOnIdentity, IDataSourceAdapter dataSourceAdapter)
		{
			if (logOnIdentity == null)
			{
				throw new ArgumentNullException("logOnIdentity");
			}

			if (dataSourceAdapter == null)
			{
				throw new ArgumentNullException("dataSourceAdapter");
			}

			// Stays false unless a WebException other than ConnectFailure is caught; it becomes
			// the last argument of the failure result.
			bool connectionAvailable = false;
			try
			{
                LogOnResult logOnResult = dataSourceAdapter.LogOn(logOnIdentity);
                if (logOnResult != null)
				{
					// The old adapter is logged off only after the new one has accepted the
					// credentials, so a failed switch keeps the old session.
					if (s_dataSourceAdapter != null)
					{
						s_dataSourceAdapter.LogOff();
					}

					// This is the only place where the session state is replaced, and it is done
					// only after success. The identity is stored as a new object built from the
					// argument.
					s_logOnIdentity = new LogOnIdentity(logOnIdentity);
					s_dataSourceAdapter = dataSourceAdapter;
					s_logOnResult = logOnResult;
                    // Dispatched after all three fields are set, so anything that runs from this
                    // event and reads DataSourceAdapter or LogOnResult sees the new session.
                    MainDispatcher.Dispatch(new DataSourceAdapterEvent(s_onDataSourceAdapterChanged, s_dataSourceAdapter));
					return logOnResult;
				}
			}
			catch (WebException exception)
			{
				// FilterException runs first and raises the matching error event; for example, a
				// Timeout raises NetworkTimeout before the flag below is set.
				FilterException(exception);

				// Every web status except ConnectFailure counts as the connection being available.
				// For example, a 401 ProtocolError or a NameResolutionFailure gives
				// connectionAvailable true, while ConnectFailure leaves it false.
				if (exception.Status != WebExceptionStatus.ConnectFailure)
				{
					connectionAvailable = true;
				}
			}
			catch (Exception exception)
			{
				// Non-web failures keep connectionAvailable false, and FilterException also
				// dispatches a ClearDataEvent for them.
				FilterException(exception);
			}

			// Reached after any caught exception or a null result from the adapter; the stored
			// session is left as it was.
			return new LogOnResult(false, UserRole.ReadOnly, string.Empty, string.Empty, string.Empty, connectionAvailable);
		}

		/// <summary>
		/// Clears the session in order: identity, then the adapter (after asking it to log off),
		/// then the result. If the adapter's LogOff throws, the identity is already null but the
		/// adapter and result stay set, and the error goes through FilterException.
		/// </summary>
		internal static void LogOff()
		{
			try
			{
				s_logOnIdentity = null;
				if (s_dataSourceAdapter != null)
				{
					s_dataSourceAdapter.LogOff();
					s_dataSourceAdapter = null;
                    // Dispatched after the field is nulled, so listeners receive null and can drop
                    // state tied to the old adapter.
                    MainDispatcher.Dispatch(new DataSourceAdapterEvent(s_onDataSourceAdapterChanged, s_dataSourceAdapter));
				}
				s_logOnResult = null;
			}
			catch (Exception exception)
			{
				FilterException(exception);
			}
		}

        /// <summary>
        /// Needs the change feature. Without it the method raises NoLicense and returns null, the
        /// same value as on an exception, so the reason only arrives on OnDataError.
        /// </summary>
        internal static IdentifiableList<WorkOrder> GetFilteredWorkOrders(WorkOrderFilter workOrderFilter)
        {
            try
            {
                if (!s_logOnResult.ChangeFeatureEnabled)
                {
                    TraceEx.WriteLine("Can't get work orders. No Change Manager license detected.");

                    MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.NoLicense));

                    return null;
                }

                // The list is created here and filled by the adapter, so a query with no matches
                // returns an empty list rather than null.
                IdentifiableList<WorkOrder> list = new IdentifiableList<WorkOrder>();
                s_dataSourceAdapter.GetFilteredWorkOrders(workOrderFilter, list);
                return list;
            }
            catch (Exception exception)
            {
                FilterException(exception);

                return null;
            }
        }

        /// <summary>
        /// Same license gate and null-on-failure contract as GetFilteredWorkOrders, scoped to one
        /// work order.
        /// </summary>
        internal static IdentifiableList<WorkOrderTask> GetWorkOrderTasks(WorkOrder workOrder)
        {
            try
            {
                if (!s_logOnResult.ChangeFeatureEnabled)
                {
                    TraceEx.WriteLine("Can't get work order tasks. No Change Manager license detected.");

                    MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.NoLicense));

                    return null;
                }

                IdentifiableList<WorkOrderTask> list = new IdentifiableList<WorkOrderTask>();
                s_dataSourceAdapter.GetWorkOrderTasks(workOrder, list);
                return list;
            }
            catch (Exception exception)
            {
                FilterException(exception);

                return null;
            }
        }

        /// <summary>
        /// Write path with two gates checked in order: the change license, then the ReadWrite role.
        /// An unlicensed read-only user therefore sees only NoLicense.
        /// </summary>
        internal static void UpdateWorkOrderTask(WorkOrderTask workOrderTask, WorkOrderTaskStatus status)
        {
            try
            {
                if (!s_logOnResult.ChangeFeatureEnabled)
                {
                    TraceEx.WriteLine("Can't update work order task. No Change Manager license detected.");

                    MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.NoLicense));

                    return;
                }

                if (s_logOnResult.UserRole != UserRole.ReadWrite)
                {
                    TraceEx.WriteLine("User don’t have required privileges to update work order task");

                    MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.InsufficientRights));

                    return;
                }

                s_dataSourceAdapter.UpdateWorkOrderTask(workOrderTask, status);
            }
            catch (Exception exception)
            {
                FilterException(exception);
            }
        }

        /// <summary>
        /// Same two gates, in the same order, as UpdateWorkOrderTask; the comment and status go to
        /// the adapter unchanged.
        /// </summary>
        internal static void UpdateWorkOrder(WorkOrder workOrder, string comment, WorkOrderStatus status)
        {
            try
            {
                if (!s_logOnResult.ChangeFeatureEnabled)
                {
                    TraceEx.WriteLine("Can't update work order. No Change Manager license detected.");

                    MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.NoLicense));

                    return;
                }

                if (s_logOnResult.UserRole != UserRole.ReadWrite)
                {
                    TraceEx.WriteLine("User don’t have required privileges to update work order");

                    MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.InsufficientRights));

                    return;
                }

                s_dataSourceAdapter.UpdateWorkOrder(workOrder, comment, status);
            }
            catch (Exception exception)
            {
                FilterException(exception);
            }


        }
		
		/// <summary>
		/// Unlike the work order calls, there is no license or role check here; only a missing
		/// session or an adapter exception yields null.
		/// </summary>
		internal static IdentifiableList<Room> GetRooms()
		{
			try
			{
				IdentifiableList<Room> roomList = new IdentifiableList<Room>();
				s_dataSourceAdapter.GetRooms(roomList);
				return roomList;
			}
			catch (Exception exception)
			{
				FilterException(exception);

				return null;
			}
		}

		/// <summary>
		/// The room, floor and rack list lookups share one pattern: create an empty list, let the
		/// adapter fill it and return it, or return null after FilterException.
		/// </summary>
		internal static IdentifiableList<FloorEquipment> GetFloorEquipment(Room room)
		{
			try
			{
				IdentifiableList<FloorEquipment> floorEquipmentList = new IdentifiableList<FloorEquipment>();
				s_dataSourceAdapter.GetFloorEquipment(room, floorEquipmentList);
				return floorEquipmentList;
			}
			catch (Exception exception)
			{
				FilterException(exception);

				return null;
			}
		}

		/// <summary>
		/// Lookup of a single item by identifier; whatever the adapter returns, including null, is
		/// passed through.
		/// </summary>
		internal static FloorEquipment GetFloorEquipment(Guid identifier)
		{
			try
			{
				return s_dataSourceAdapter.GetFloorEquipment(identifier);
			}
			catch (Exception exception)
			{
				FilterException(exception);

				return null;
			}
		}

		/// <summary>
		/// Role-only gate: no license is needed to edit floor equipment, but only ReadWrite users
		/// get past the check.
		/// </summary>
		internal static void UpdateFloorEquipment(FloorEquipment floorEquipment, string label, string barcode)
		{
			try
			{
				if (s_logOnResult.UserRole != UserRole.ReadWrite)
				{
					TraceEx.WriteLine("User don’t have required privileges to update rack");

					MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.InsufficientRights));

					return;
				}
				s_dataSourceAdapter.UpdateFloorEquipment(floorEquipment, label, barcode);
			}
			catch (Exception exception)
			{
				FilterException(exception);
			}
		}

		/// <summary>
		/// Lists the rack equipment of a room. The container variant below uses the adapter's
		/// separate container query for the same room.
		/// </summary>
		internal static IdentifiableList<RackEquipment> GetRackEquipment(Room room)
		{
			try
			{
				IdentifiableList<RackEquipment> rackEquipmentList = new IdentifiableList<RackEquipment>();
				s_dataSourceAdapter.GetRackEquipment(room, rackEquipmentList);
				return rackEquipmentList;
			}
			catch (Exception exception)
			{
				FilterException(exception);

				return null;
			}
		}

		internal static IdentifiableList<RackEquipment> GetRackEquipmentContainer(Room room)
		{
		    try
		    {
		        IdentifiableList<RackEquipment> rackEquipmentList = new IdentifiableList<RackEquipment>();
		        s_dataSourceAdapter.GetRackEquipmentContainer(room, rackEquipmentList);
			    return rackEquipmentList;
		    }
		    catch (Exception exception)
		    {
		        FilterException(exception);

		        return null;
		    }
		}

		/// <summary>
		/// Overload keyed by floor equipment instead of a room, filling a new list the same way.
		/// </summary>
		internal static IdentifiableList<RackEquipment> GetRackEquipment(FloorEquipment floorEquipment)
		{
			try
			{
				IdentifiableList<RackEquipment> rackEquipmentList = new IdentifiableList<RackEquipment>();
				s_dataSourceAdapter.GetRackEquipment(floorEquipment, rackEquipmentList);
				return rackEquipmentList;
			}
			catch (Exception exception)
			{
				FilterException(exception);

				return null;
			}
		}

		/// <summary>
		/// Single rack equipment by identifier, with no gate; the adapter's answer is returned as
		/// is.
		/// </summary>
		internal static RackEquipment GetRackEquipment(Guid identifier)
		{
			try
			{
				return s_dataSourceAdapter.GetRackEquipment(identifier);
			}
			catch (Exception exception)
			{
				FilterException(exception);

				return null;
			}
		}

		/// <summary>
		/// The label, barcode, power redundancy and uHeight are forwarded without any checks here;
		/// validation, if any, is left to the adapter.
		/// </summary>
		internal static void UpdateRackEquipment(RackEquipment rackEquipment, string label, string barcode, PowerRedundancy powerRedundancy, int uHeight)
		{
			try
			{
				if (s_logOnResult.UserRole != UserRole.ReadWrite)
				{
					TraceEx.WriteLine("User don’t have required privileges to update equipment");

					MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.InsufficientRights));

					return;
				}
			    s_dataSourceAdapter.UpdateRackEquipment(rackEquipment, label, barcode, powerRedundancy, uHeight);
			}
			catch (Exception exception)
			{
				FilterException(exception);
			}
		}

		/// <summary>
		/// After the same ReadWrite check, this goes through the adapter's UpdateRackEquipment, the
		/// same call as the non-container update.
		/// </summary>
		internal static void UpdateRackEquipmentContainer(RackEquipment rackEquipmentContainer, string label, string barcode, PowerRedundancy powerRedundancy, int uHeight)
		{
		    try
		    {
		        if (s_logOnResult.UserRole != UserRole.ReadWrite)
		        {
		            TraceEx.WriteLine("User don’t have required privileges to update equipment");

		            MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.InsufficientRights));

		            return;
		        }
		        s_dataSourceAdapter.UpdateRackEquipment(rackEquipmentContainer, label, barcode, powerRedundancy, uHeight);
		    }
		    catch (Exception exception)
		    {
		        FilterException(exception);
		    }
		}

        /// <summary>
        /// Containers mounted in the given floor equipment, filled into a new list by the adapter.
        /// </summary>
        internal static IdentifiableList<RackEquipment> GetRackEquipmentContainer(FloorEquipment floorEquipment)
        {
            try
            {
                IdentifiableList<RackEquipment> rackEquipmentList = new IdentifiableList<RackEquipment>();
                s_dataSourceAdapter.GetRackEquipmentContainer(floorEquipment, rackEquipmentList);
                return rackEquipmentList;
            }
            catch (Exception exception)
            {
                FilterException(exception);

                return null;
            }
        }

        /// <summary>
        /// Container items of a whole room, filled into a new list by the adapter's
        /// GetRackEquipmentContainerItem.
        /// </summary>
        internal static IdentifiableList<RackEquipmentContainerItem> GetRackEquipmentContainerItem(Room room)
        {
            try
            {
                IdentifiableList<RackEquipmentContainerItem> rackEquipmentList = new IdentifiableList<RackEquipmentContainerItem>();
                s_dataSourceAdapter.GetRackEquipmentContainerItem(room, rackEquipmentList);
                return rackEquipmentList;
            }
            catch (Exception exception)
            {
                FilterException(exception);

                return null;
            }
        }

        /// <summary>
        /// Looks up a single container item by its identifier, with no gate.
        /// </summary>
        internal static RackEquipmentContainerItem GetRackEquipmentContainerItem(Guid bladeId)
        {
            try
            {
                return s_dataSourceAdapter.GetRackEquipmentContainerItem(bladeId);
            }
            catch (Exception exception)
            {
                FilterException(exception);

                return null;
            }
        }

        /// <summary>
        /// Calls the same adapter method name as the room overload, but keyed by the container, so
        /// the list holds that container's items.
        /// </summary>
        internal static IdentifiableList<RackEquipmentContainerItem> GetRackEquipmentContainerItems(RackEquipment rackEquipmentContainer)
        {
            try
            {
                IdentifiableList<RackEquipmentContainerItem> rackEquipmentList = new IdentifiableList<RackEquipmentContainerItem>();
                s_dataSourceAdapter.GetRackEquipmentContainerItem(rackEquipmentContainer, rackEquipmentList);
                return rackEquipmentList;
            }
            catch (Exception exception)
            {
                FilterException(exception);

                return null;
            }
        }

        /// <summary>
        /// Returns the item the adapter creates. It returns null both when the role check refuses
        /// and when an exception occurs, so the caller needs OnDataError to tell the two apart.
        /// </summary>
        internal static RackEquipmentContainerItem AddRackEquipmentContainerItem(CatalogItem catalogItem, RackEquipment rackEquipmentContainer, BladePosition bladePosition)
        {
            try
            {
                if (s_logOnResult.UserRole != UserRole.ReadWrite)
                {
                    TraceEx.WriteLine("User don’t have required privileges to add equipment");

                    MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.InsufficientRights));

                    return null;
                }
                return s_dataSourceAdapter.AddRackEquipmentContainerItem(catalogItem, rackEquipmentContainer, bladePosition);
            }
            catch (Exception exception)
            {
                FilterException(exception);

                return null;
            }
        }

        /// <summary>
        /// Role-checked delete. Both refusal and failure return silently and are reported only
        /// through OnDataError.
        /// </summary>
        internal static void DeleteRackEquipmentContainerItem(RackEquipmentContainerItem rackEquipmentContainerItem)
        {
            try
            {
                if (s_logOnResult.UserRole != UserRole.ReadWrite)
                {
                    TraceEx.WriteLine("User don’t have required privileges to delete equipment");

                    MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.InsufficientRights));

                    return;
                }
                s_dataSourceAdapter.DeleteRackEquipmentContainerItem(rackEquipmentContainerItem);
            }
            catch (Exception exception)
            {
                FilterException(exception);
            }
        }

		/// <summary>
		/// The parent lookups have no gates; each returns the adapter's answer, or null after an
		/// exception.
		/// </summary>
		internal static Room GetParentRoom(FloorEquipment floorEquipment)
		{
			try
			{
				return s_dataSourceAdapter.GetParentRoom(floorEquipment);
			}
			catch (Exception exception)
			{
				FilterException(exception);

				return null;
			}
		}

		internal static FloorEquipment GetParentFloorEquipment(RackEquipment rackEquipment)
		{
			try
			{
				return s_dataSourceAdapter.GetParentFloorEquipment(rackEquipment);
			}
			catch (Exception exception)
			{
				FilterException(exception);

				return null;
			}
		}

		internal static Room GetParentRoom(RackEquipment rackEquipment)
		{
			try
			{
				return s_dataSourceAdapter.GetParentRoom(rackEquipment);
			}
			catch (Exception exception)
			{
				FilterException(exception);

				return null;
			}
		}

		/// <summary>
		/// Role-checked delete of rack equipment, with the same silent-return contract as the other
		/// deletes.
		/// </summary>
		internal static void DeleteRackEquipment(RackEquipment equipment)
		{
			try
			{
				if (s_logOnResult.UserRole != UserRole.ReadWrite)
				{
					TraceEx.WriteLine("User don’t have required privileges to delete equipment");


					MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.InsufficientRights));

					return;
				}
				s_dataSourceAdapter.DeleteRackEquipment(equipment);
			}
			catch (Exception exception)
			{
				FilterException(exception);
			}
		}

		/// <summary>
		/// ExecuteChange and CancelChange need only the ReadWrite role, not the change license that
		/// the work order calls require.
		/// </summary>
		internal static void ExecuteChange(Equipment equipment)
		{
			try
			{
				if (s_logOnResult.UserRole != UserRole.ReadWrite)
				{
					TraceEx.WriteLine("User don’t have required privileges to execute change");

					MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.InsufficientRights));

					return;
				}
				s_dataSourceAdapter.ExecuteChange(equipment);
			}
			catch (Exception exception)
			{
				FilterException(exception);
			}
		}

		/// <summary>
		/// Mirror of ExecuteChange that forwards to the adapter's CancelChange.
		/// </summary>
		internal static void CancelChange(Equipment equipment)
		{
			try
			{
				if (s_logOnResult.UserRole != UserRole.ReadWrite)
				{
					TraceEx.WriteLine("User don’t have required privileges to cancel change");

					MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.InsufficientRights));

					return;
				}
				s_dataSourceAdapter.CancelChange(equipment);
			}
			catch (Exception exception)
			{
				FilterException(exception);
			}
		}

		/// <summary>
		/// Moves equipment into a room through the room overload of the adapter's MoveEquipment.
		/// </summary>
		internal static void MoveRackEquipment(Equipment rackEquipment, Room destinationRoom)
		{
			try
			{
				if (s_logOnResult.UserRole != UserRole.ReadWrite)
				{
					TraceEx.WriteLine("User don’t have required privileges to move equipment");


					MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.InsufficientRights));

					return;
				}
				s_dataSourceAdapter.MoveEquipment(rackEquipment, destinationRoom);
			}
			catch (Exception exception)
			{
				FilterException(exception);
			}
		}

		/// <summary>
		/// Moves equipment into a rack; the mount position and bottom U position reach the adapter
		/// unchecked.
		/// </summary>
		internal static void MoveRackEquipment(RackEquipment rackEquipment,
			FloorEquipment destinationFloorEquipment, RackMountPosition rackMountPosition, int bottomUPosition)
		{
			try
			{
				if (s_logOnResult.UserRole != UserRole.ReadWrite)
				{
					TraceEx.WriteLine("User don’t have required privileges to move equipment");

					MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.InsufficientRights));

					return;
				}
				s_dataSourceAdapter.MoveEquipment(rackEquipment, destinationFloorEquipment, rackMountPosition, bottomUPosition);
			}
			catch (Exception exception)
			{
				FilterException(exception);
			}
		}

		/// <summary>
		/// Chooses the adapter call by the catalog item's RackEquipmentType: container items go to
		/// AddRackEquipmentContainerItem, and plain or container rack equipment go to
		/// AddRackEquipment. A type that matches no case leaves equipment null, so null is returned
		/// without any error event.
		/// </summary>
		internal static Equipment AddRackEquipment(CatalogItem catalogItem, Room destinationRoom)
		{
			// Starts as null so that an unmatched type falls through the switch and returns null.
			Equipment equipment = null;

			try
			{
				if (s_logOnResult.UserRole != UserRole.ReadWrite)
				{
					TraceEx.WriteLine("User don’t have required privileges to add equipment");

					MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.InsufficientRights));

					return null;
				}

                switch (catalogItem.RackEquipmentType)
                {
                    case RackEquipmentType.RackEquipmentContainerItem:
                        equipment = s_dataSourceAdapter.AddRackEquipmentContainerItem(catalogItem, destinationRoom);
                        break;

					case RackEquipmentType.RackEquipment:
                    case RackEquipmentType.RackEquipmentContainer:
                        equipment = s_dataSourceAdapter.AddRackEquipment(catalogItem, destinationRoom);
                        break;
                }
                
			    return equipment;
			}
			catch (Exception exception)
			{
				FilterException(exception);

				return null;
			}
		}

		/// <summary>
		/// Mounts a catalog item into floor equipment at the given position. It returns the new
		/// equipment, or null on refusal or error.
		/// </summary>
		internal static RackEquipment AddRackEquipment(
			CatalogItem catalogItem, FloorEquipment destinationFloorEquipment,
			RackMountPosition rackMountPosition, int bottomUPosition)
		{
			try
			{
				if (s_logOnResult.UserRole != UserRole.ReadWrite)
				{
					TraceEx.WriteLine("User don’t have required privileges to add equipment");

					MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.InsufficientRights));

					return null;
				}
				return s_dataSourceAdapter.AddRackEquipment(catalogItem, destinationFloorEquipment,
					rackMountPosition, bottomUPosition);
			}
			catch (Exception exception)
			{
				FilterException(exception);

				return null;
			}
		}

		/// <summary>
		/// Custom properties are read without any gate, into a new list that the adapter fills.
		/// </summary>
		internal static IdentifiableList<CustomProperty> GetCustomProperties(FloorEquipment floorEquipment)
		{
			try
			{
				IdentifiableList<CustomProperty> customPropertyList = new IdentifiableList<CustomProperty>();
				s_dataSourceAdapter.GetCustomProperties(floorEquipment, customPropertyList);
				return customPropertyList;
			}
			catch (Exception exception)
			{
				FilterException(exception);

				return null;
			}
		}

		/// <summary>
		/// Same read for an Equipment; floor and rack equipment have separate overloads of the
		/// adapter call.
		/// </summary>
		internal static IdentifiableList<CustomProperty> GetCustomProperties(Equipment rackEquipment)
		{
			try
			{
				IdentifiableList<CustomProperty> customPropertyList = new IdentifiableList<CustomProperty>();
				s_dataSourceAdapter.GetCustomProperties(rackEquipment, customPropertyList);
				return customPropertyList;
			}
			catch (Exception exception)
			{
				FilterException(exception);

				return null;
			}
		}

        /// <summary>
        /// Role-checked; the whole collection goes to the adapter in one call, so a partial add is
        /// up to the adapter.
        /// </summary>
        internal static void AddCatalogProperties(Equipment equipment, ICollection<CatalogProperty> catalogProperties)
        {
            try
			{
                if (s_logOnResult.UserRole != UserRole.ReadWrite)
						{
                TraceEx.WriteLine("User don’t have required privileges to add custom property");

                MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.InsufficientRights));

                return;
				}

                s_dataSourceAdapter.AddCatalogProperties(equipment, catalogProperties);
			}
			catch (Exception exception)
			{
				FilterException(exception);
			}
        }
        

		/// <summary>
		/// Role-checked add of a single name/value pair to floor equipment.
		/// </summary>
		internal static void AddCustomProperty(FloorEquipment floorEquipment, string name, string value)
		{
		    try
		    {
		        if (s_logOnResult.UserRole != UserRole.ReadWrite)
		        {
		            TraceEx.WriteLine("User don’t have required privileges to add custom property");

                    MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.InsufficientRights));

                    return;
		        }
                
                s_dataSourceAdapter.AddCustomProperty(floorEquipment, name, value);
		    }
		    catch (Exception exception)
		    {
		        FilterException(exception);
		    }
		}

		/// <summary>
		/// Same role gate as the floor overload, for an Equipment.
		/// </summary>
		internal static void AddCustomProperty(Equipment rackEquipment, string name, string value)
		{
			try
			{
				if (s_logOnResult.UserRole != UserRole.ReadWrite)
				{
					TraceEx.WriteLine("User don’t have required privileges to add custom property");

					MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.InsufficientRights));

					return;
				}
				s_dataSourceAdapter.AddCustomProperty(rackEquipment, name, value);
			}
			catch (Exception exception)
			{
				FilterException(exception);
			}
		}

		/// <summary>
		/// Role-checked removal; the role check is the same one the add methods use.
		/// </summary>
		internal static void DeleteCustomProperty(CustomProperty customProperty)
		{
			try
			{
				if (s_logOnResult.UserRole != UserRole.ReadWrite)
				{
					TraceEx.WriteLine("User don’t have required privileges to update custom property");

					MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.InsufficientRights));

					return;
				}
				s_dataSourceAdapter.DeleteCustomProperty(customProperty);
			}
			catch (Exception exception)
			{
				FilterException(exception);
			}
		}

		/// <summary>
		/// Device lookup by string identifier, with no gate.
		/// </summary>
		internal static Device GetDevice(string identifier)
		{
			try
			{
				return s_dataSourceAdapter.GetDevice(identifier);
			}
			catch (Exception exception)
			{
				FilterException(exception);

				return null;
			}
		}

        /// <summary>
        /// Passed by ref on every GetDeviceUri call, so the adapter can set it and get the same
        /// value back next time. Nothing in this class resets it, so it outlives LogOff and later
        /// log ons.
        /// </summary>
        private static string s_deviceClientId;

        /// <summary>
        /// Combines the given IP address with the stored identity's server, port and SSL flag. The
        /// port string is parsed with int.Parse, for example "8443" becomes 8443. A non-numeric
        /// port throws FormatException, which FilterException reports as a ClearDataEvent followed
        /// by UnknownError.
        /// </summary>
        internal static string GetDeviceUri(string ipAddress)
        {
            try
            {
                return s_dataSourceAdapter.GetDeviceUri(ipAddress, s_logOnIdentity.Server,
                    int.Parse(s_logOnIdentity.Port), s_logOnIdentity.UseSSL, ref s_deviceClientId);
            }
            catch (Exception exception)
            {
                FilterException(exception);

                return null;
            }
        }

		/// <summary>
		/// Tag calls need the capacity feature, but reading tags needs no particular role.
		/// </summary>
		internal static IdentifiableList<TagItem> GetTagsForEquipment(FloorEquipment floorEquipment)
		{
			try
			{
				if (!s_logOnResult.CapacityFeatureEnabled)
				{
					TraceEx.WriteLine("Can't get tags. No Capacity Manager license detected.");

					MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.NoLicense));

					return null;
				}

				IdentifiableList<TagItem> tagList = new IdentifiableList<TagItem>();
				s_dataSourceAdapter.GetTagsForEquipment(floorEquipment, tagList);
				return tagList;
			}
			catch (Exception exception)
			{
				FilterException(exception);

				return null;
			}
		}

		/// <summary>
		/// Rack equipment overload, with the same capacity gate and the same null-on-refusal
		/// contract.
		/// </summary>
		internal static IdentifiableList<TagItem> GetTagsForEquipment(RackEquipment rackEquipment)
		{
			try
			{
				if (!s_logOnResult.CapacityFeatureEnabled)
				{
					TraceEx.WriteLine("Can't get tags. No Capacity Manager license detected.");

					MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.NoLicense));

					return null;
				}

				IdentifiableList<TagItem> tagList = new IdentifiableList<TagItem>();
				s_dataSourceAdapter.GetTagsForEquipment(rackEquipment, tagList);
				return tagList;
			}
			catch (Exception exception)
			{
				FilterException(exception);

				return null;
			}
		}

		/// <summary>
		/// Same capacity gate; the adapter fills the list based on the given tag item.
		/// </summary>
		internal static IdentifiableList<TagItem> GetTagItemsInCatalog(TagItem tagItem)
		{
			try
			{
				if (!s_logOnResult.CapacityFeatureEnabled)
				{
					TraceEx.WriteLine("Can't get tags. No Capacity Manager license detected.");

					MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.NoLicense));

					return null;
				}

				IdentifiableList<TagItem> tagList = new IdentifiableList<TagItem>();
				s_dataSourceAdapter.GetTagItemsInCatalog(tagItem, tagList);
				return tagList;
			}
			catch (Exception exception)
			{
				FilterException(exception);

				return null;
			}
		}

		/// <summary>
		/// Assigning needs both the capacity license and ReadWrite, checked in that order.
		/// </summary>
		internal static void AssignTagToEquipment(FloorEquipment floorEquipment, TagItem tagItem)
		{
			try
			{
				if (!s_logOnResult.CapacityFeatureEnabled)
				{
					TraceEx.WriteLine("Can't assigne tag. No Capacity Manager license detected.");

					MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.NoLicense));

					return;
				}

				if (s_logOnResult.UserRole != UserRole.ReadWrite)
				{
					TraceEx.WriteLine("User don’t have required privileges to assign tags to equipment");

					MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.InsufficientRights));

					return;
				}
				s_dataSourceAdapter.AssignTagToEquipment(floorEquipment, tagItem);
			}
			catch (Exception exception)
			{
				FilterException(exception);
			}
		}

		/// <summary>
		/// Rack equipment overload with the same license-then-role order.
		/// </summary>
		internal static void AssignTagToEquipment(RackEquipment rackEquipment, TagItem tagItem)
		{
			try
			{
				if (!s_logOnResult.CapacityFeatureEnabled)
				{
					TraceEx.WriteLine("Can't assign tag. No Capacity Manager license detected.");

					MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.NoLicense));

					return;
				}

				if (s_logOnResult.UserRole != UserRole.ReadWrite)
				{
					TraceEx.WriteLine("User don’t have required privileges to assign tags to equipment");

					MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.InsufficientRights));

					return;
				}
				s_dataSourceAdapter.AssignTagToEquipment(rackEquipment, tagItem);
			}
			catch (Exception exception)
			{
				FilterException(exception);
			}
		}

		/// <summary>
		/// Capacity license first, then the role through ValidateUserRole, which sends the same
		/// trace text and InsufficientRights event as the inline checks in the other unassign
		/// overloads.
		/// </summary>
		internal static void UnassignTagFromEquipment(FloorEquipment floorEquipment, TagItem tagItem)
		{
			try
			{
				if (!s_logOnResult.CapacityFeatureEnabled)
				{
					TraceEx.WriteLine("Can't unassign tag. No Capacity Manager license detected.");

					MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.NoLicense));

					return;
				}
                if(!ValidateUserRole(UserRole.ReadWrite))
                {
                    return;
                }
				s_dataSourceAdapter.UnassignTagFromEquipment(floorEquipment, tagItem);
			}
			catch (Exception exception)
			{
				FilterException(exception);
			}
		}

        /// <summary>
        /// Compares the stored role with ReadWrite. On a mismatch it traces, dispatches
        /// InsufficientRights and returns false so the caller returns early. It runs inside the
        /// caller's try, so a missing session is reported through the caller's FilterException.
        /// </summary>
        private static bool ValidateUserRole(UserRole role){
            if (s_logOnResult.UserRole != UserRole.ReadWrite)
            {
                TraceEx.WriteLine("User don’t have required privileges to unassign tags from equipment");

                MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.InsufficientRights));

                return false;
            }
            return true;
        }

		/// <summary>
		/// Rack equipment overload; the role check here is written inline rather than through
		/// ValidateUserRole.
		/// </summary>
		internal static void UnassignTagFromEquipment(RackEquipment rackEquipment, TagItem tagItem)
		{
			try
			{
				if (!s_logOnResult.CapacityFeatureEnabled)
				{
					TraceEx.WriteLine("Can't unassign tag. No Capacity Manager license detected.");

					MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.NoLicense));

					return;
				}

				if (s_logOnResult.UserRole != UserRole.ReadWrite)
				{
					TraceEx.WriteLine("User don’t have required privileges to unassign tags from equipment");

					MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.InsufficientRights));

					return;
				}
				s_dataSourceAdapter.UnassignTagFromEquipment(rackEquipment, tagItem);
			}
			catch (Exception exception)
			{
				FilterException(exception);
			}
		}

		/// <summary>
		/// Power cables of one rack equipment, with no gate.
		/// </summary>
		internal static IdentifiableList<PowerCable> GetPowerCables(RackEquipment rackEquipment)
		{
			try
			{
				IdentifiableList<PowerCable> powerCableList = new IdentifiableList<PowerCable>();
				s_dataSourceAdapter.GetPowerCables(rackEquipment, powerCableList);
				return powerCableList;
			}
			catch (Exception exception)
			{
				FilterException(exception);

				return null;
			}
		}

		/// <summary>
		/// Role-checked. The phase is forwarded as given, and the new cable is returned, or null on
		/// refusal or error.
		/// </summary>
		internal static PowerCable ConnectPowerConnection(RackEquipment powerDistributor, RackEquipment powerConsumer, PowerPhase powerPhase)
		{
			try
			{
				if (s_logOnResult.UserRole != UserRole.ReadWrite)
				{
					TraceEx.WriteLine("User don’t have required privileges to connect power connection");

					MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.InsufficientRights));

					return null;
				}
				return s_dataSourceAdapter.ConnectPowerConnection(powerDistributor, powerConsumer, powerPhase);
			}
			catch (Exception exception)
			{
				FilterException(exception);

				return null;
			}
		}

		/// <summary>
		/// Role-checked removal of the given cable.
		/// </summary>
		internal static void DisconnectPowerConnection(PowerCable powerCable)
		{
			try
			{
				if (s_logOnResult.UserRole != UserRole.ReadWrite)
				{
					TraceEx.WriteLine("User don’t have required privileges to disconnect power connection");

					MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.InsufficientRights));

					return;
				}
				s_dataSourceAdapter.DisconnectPowerConnection(powerCable);
			}
			catch (Exception exception)
			{
				FilterException(exception);
			}
		}

		/// <summary>
		/// Uses a plain List rather than an IdentifiableList, again filled by the adapter.
		/// </summary>
		internal static List<ConnectorRoute> GetConnectorRoutes(Equipment equipment)
		{
			try
			{
				List<ConnectorRoute> routeList = new List<ConnectorRoute>();
				s_dataSourceAdapter.GetConnectorRoutes(equipment, routeList);
				return routeList;
			}
			catch (Exception exception)
			{
				FilterException(exception);

				return null;
			}
		}

		/// <summary>
		/// The adapter fills both lists in one call, with the subcategories and items of the given
		/// category. Both come back together in a ValuePair, or the whole pair is null after an
		/// error.
		/// </summary>
		internal static ValuePair<List<CatalogCategory>, List<CatalogItem>> GetCatalogItems(CatalogCategory category)
		{
			try
			{
				List<CatalogCategory> categoryList = new List<CatalogCategory>();
				List<CatalogItem> itemList = new List<CatalogItem>();
				s_dataSourceAdapter.GetCatalogItems(category, categoryList, itemList);
				return new ValuePair<List<CatalogCategory>, List<CatalogItem>>(categoryList, itemList);
			}
			catch (Exception exception)
			{
				FilterException(exception);

				return null;
			}
		}

        /// <summary>
        /// The filter text is forwarded as is, with no empty check, unlike the barcode lookups.
        /// </summary>
        internal static List<CatalogItem> GetFilteredCatalogItems(string filterText)
        {
            try
            {
                List<CatalogItem> itemList = new List<CatalogItem>();
                s_dataSourceAdapter.GetFilteredCatalogItems(filterText, itemList);
                return itemList;
            }
            catch (Exception exception)
            {
                FilterException(exception);

                return null;
            }
        }

        /// <summary>
        /// The adapter resolves the given identifiers into a new list; an unmatched id simply adds
        /// nothing.
        /// </summary>
        internal static List<CatalogItem> GetSelectedCatalogItems(List<Guid> guids)
        {
            try
            {
                List<CatalogItem> itemList = new List<CatalogItem>();
                s_dataSourceAdapter.GetSelectedCatalogItems(guids, itemList);
                return itemList;
            }
            catch (Exception exception)
            {
                FilterException(exception);

                return null;
            }
        }

        /// <summary>
        /// A null or empty barcode skips the adapter and returns null with no event. Otherwise it
        /// returns the adapter's answer, or null after FilterException.
        /// </summary>
        internal static RackEquipment GetRackEquipmentByBarcode(string barcode)
        {
            try
            {
                if (!String.IsNullOrEmpty(barcode))
                {
                    return s_dataSourceAdapter.GetRackEquipmentByBarcode(barcode);
                }
            }
            catch (Exception exception)
            {
                FilterException(exception);
            }
            return null;
        }

        /// <summary>
        /// Same barcode contract as GetRackEquipmentByBarcode, but public and for blades.
        /// </summary>
        public static RackEquipmentContainerItem GetBladeByBarcode(string barcode)
        {
            try
            {
                if (!String.IsNullOrEmpty(barcode))
                {
                    return s_dataSourceAdapter.GetBladeByBarcode(barcode);
                }
            }
            catch (Exception exception)
            {
                FilterException(exception);
            }
            return null;
        }

        /// <summary>
        /// Same barcode contract, for floor equipment.
        /// </summary>
        internal static FloorEquipment GetFloorEquipmentByBarcode(string barcode)
        {
            try
            {
                if (!String.IsNullOrEmpty(barcode))
                {
                    return s_dataSourceAdapter.GetFloorEquipmentByBarcode(barcode);
                }
            }
            catch (Exception exception)
            {
                FilterException(exception);
            }
            return null;
        }

        /// <summary>
        /// Active alarms, with no gate; an empty list means the adapter added none.
        /// </summary>
        internal static IdentifiableList<Alarm> GetAllActiveAlarms()
		{
			try
			{
				IdentifiableList<Alarm> alarmList = new IdentifiableList<Alarm>();
				s_dataSourceAdapter.GetAllActiveAlarms(alarmList);
				return alarmList;
			}
			catch (Exception exception)
			{
				FilterException(exception);

				return null;
			}

		}

        /// <summary>
        /// Reports the outcome as a bool: true once the adapter call returns, false on refusal or
        /// any exception.
        /// </summary>
        internal static bool UpdateRackEquipmentContainerItem(RackEquipmentContainerItem blade, string label, string barcode)
        {
            try
            {
                if (s_logOnResult.UserRole != UserRole.ReadWrite)
                {
                    TraceEx.WriteLine("User don’t have required privileges to update blade");

                    MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.InsufficientRights));

                    return false;
                }
                s_dataSourceAdapter.UpdateRackEquipmentContainerItem(blade, label, barcode);
                return true;
            }
            catch (Exception exception)
            {
                FilterException(exception);

                return false;
            }
        }


        /// <summary>
        /// Moves a blade into the container with the given id at the given position through the
        /// adapter's MoveBlade. It has the same bool contract as UpdateRackEquipmentContainerItem.
        /// </summary>
        internal static bool MoveRackEquipmentCointainerItem(Equipment equipment, Guid containerId, BladePosition position)
        {
            try
            {
                if (s_logOnResult.UserRole != UserRole.ReadWrite)
                {
                    TraceEx.WriteLine("User don’t have required privileges to update blade");

                    MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.InsufficientRights));

                    return false;
                }
                s_dataSourceAdapter.MoveBlade(equipment, containerId, position);
                return true;
            }
            catch (Exception exception)
            {
                FilterException(exception);

                return false;
            }
        }


        /// <summary>
        /// Blade overload, with the capacity license checked before the role.
        /// </summary>
        internal static void AssignTagToEquipment(RackEquipmentContainerItem blade, TagItem tagItem)
        {
            try
            {
                if (!s_logOnResult.CapacityFeatureEnabled)
                {
                    TraceEx.WriteLine("Can't assign tag. No Capacity Manager license detected.");

                    MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.NoLicense));

                    return;
                }

                if (s_logOnResult.UserRole != UserRole.ReadWrite)
                {
                    TraceEx.WriteLine("User don’t have required privileges to assign tags to equipment");

                    MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.InsufficientRights));

                    return;
                }
                s_dataSourceAdapter.AssignTagToEquipment(blade, tagItem);
            }
            catch (Exception exception)
            {
                FilterException(exception);
            }
        }


        /// <summary>
        /// Blade overload of unassign, with the license check first and then an inline role check.
        /// </summary>
        internal static void UnassignTagFromEquipment(RackEquipmentContainerItem equipment, TagItem item)
        {
            try
            {
                if (!s_logOnResult.CapacityFeatureEnabled)
                {
                    TraceEx.WriteLine("Can't unassign tag. No Capacity Manager license detected.");

                    MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.NoLicense));

                    return;
                }

                if (s_logOnResult.UserRole != UserRole.ReadWrite)
                {
                    TraceEx.WriteLine("User don’t have required privileges to unassign tags from equipment");

                    MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.InsufficientRights));

                    return;
                }
                s_dataSourceAdapter.UnassignTagFromEquipment(equipment, item);
            }
            catch (Exception exception)
            {
                FilterException(exception);
            }
        }


        /// <summary>
        /// Blade overload of the tag read; it needs the capacity license but no role.
        /// </summary>
        internal static IdentifiableList<TagItem> GetTagsForEquipment(RackEquipmentContainerItem blade)
        {
            try
            {
                if (!s_logOnResult.CapacityFeatureEnabled)
                {
                    TraceEx.WriteLine("Can't get tags. No Capacity Manager license detected.");

                    MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.NoLicense));

                    return null;
                }

                IdentifiableList<TagItem> tagList = new IdentifiableList<TagItem>();
                s_dataSourceAdapter.GetTagsForEquipment(blade, tagList);
                return tagList;
            }
            catch (Exception exception)
            {
                FilterException(exception);

                return null;
            }
        }

		#endregion

		#region Internal methods

		/// <summary>
		/// Central error path. It traces the exception, then dispatches exactly one
		/// DataSourceStatus on OnDataError. Web failures are mapped by WebExceptionStatus. Every
		/// other exception first dispatches a ClearDataEvent and is then mapped as a SqlCe error, a
		/// DataSourceException or an unknown error.
		/// </summary>
		private static void FilterException(Exception exception)
		{
			TraceEx.WriteException(exception);

			WebException webException = exception as WebException;

			if (webException != null)
			{
				// Statuses without their own case, such as SendFailure, fall to NetworkError.
				switch (webException.Status)
				{
					case WebExceptionStatus.NameResolutionFailure:
						MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.DnsError));
						break;

					case WebExceptionStatus.TrustFailure:
						MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.SslError));
						break;

					case WebExceptionStatus.Timeout:
						MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.NetworkTimeout));
						break;

					case WebExceptionStatus.ConnectFailure:
						MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.NetworkUnavailable));
						break;

					case WebExceptionStatus.ProtocolError:
						// Only an HTTP 401 becomes UnauthorizedUser. Any other HTTP status, or a
						// response that is missing or not an HttpWebResponse, becomes
						// NetworkError.
						HttpWebResponse response = webException.Response as HttpWebResponse;
						if (response != null && response.StatusCode == HttpStatusCode.Unauthorized)
						{
							MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.UnauthorizedUser));
						}
						else
						{
							MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.NetworkError));
						}
						break;

					default:
						MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.NetworkError));

						break;
				}
			}
			else
			{
				// Dispatched before the status event for every non-web failure, including ones
				// such as a NullReferenceException, so listeners can drop data before they learn
				// the reason.
				MainDispatcher.Dispatch(new ClearDataEvent());

				// SQL Server Compact errors are told apart by NativeError: one code maps to
				// UnauthorizedUser, and every other code to DatabaseError.
				if (exception is System.Data.SqlServerCe.SqlCeException)
				{
					System.Data.SqlServerCe.SqlCeException sqlException = (System.Data.SqlServerCe.SqlCeException)exception;
					int sqlexception = sqlException.NativeError;
					if (sqlexception == 25028)
					{
						MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.UnauthorizedUser));
					}
					else
					{
						MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.DatabaseError));
					}
				}
				else
				{
					// A DataSourceException carries its own status, which is forwarded unchanged;
					// any other exception becomes UnknownError.
					DataSourceException dataSourceException = exception as DataSourceException;

					if (dataSourceException != null)
					{
						MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, dataSourceException.DataSourceStatus));
					}
					else
					{
						MainDispatcher.Dispatch(new DataSourceEvent(s_onDataSourceError, DataSourceStatus.UnknownError));
					}
				}
			}
        }

        /// <summary>
        /// Public lookups for blades (parent enclosure, room and floor equipment), each returning
        /// null after an exception.
        /// </summary>
        public static RackEquipment GetParentBladeEnclosure(RackEquipmentContainerItem item)
        {
            try
            {
                return s_dataSourceAdapter.GetParentBladeEnclosure(item);
            }
            catch (Exception exception)
            {
                FilterException(exception);

                return null;
            }
        }

        /// <summary>
        /// Parent room of a blade, with no gate.
        /// </summary>
        public static Room GetParentRoom(RackEquipmentContainerItem blade)
        {
            try
            {
                return s_dataSourceAdapter.GetParentRoom(blade);
            }
            catch (Exception exception)
            {
                FilterException(exception);

                return null;
            }
        }

        /// <summary>
        /// Parent floor equipment of a blade, with no gate.
        /// </summary>
        public static FloorEquipment GetParentFloorEquipment(RackEquipmentContainerItem blade)
        {
            try
            {
                return s_dataSourceAdapter.GetParentFloorEquipment(blade);
            }
            catch (Exception exception)
            {
                FilterException(exception);

                return null;
            }
        }

		#endregion
	}
}
