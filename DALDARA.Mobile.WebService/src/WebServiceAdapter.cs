/*
 * Maps the mobile data model onto a set of SOAP web service clients. On the way out it turns model
 * objects into identifier strings or value objects, and on the way back it decodes the returned
 * strings or value objects into model objects. LogOn authenticates, checks the user's role and
 * installed module versions, then creates and configures one client per service and starts a
 * listener. Every other method works through those client fields, so LogOn has to succeed first.
 * Strings from the editor service are first tested with a static WebServiceDecoder check and are
 * decoded by the shared decoder instance only when that check passes, so unmatched strings are
 * skipped without error.
 */
using System;
using System.Collections.Generic;
using System.Web.Services.Protocols;
using System.Globalization;

using DALDARA.Mobile.Model;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.WebService
{
	/// <summary>
	/// Holds per-session state: apart from the decoder, which lives as long as the adapter, the
	/// fields below are null until LogOn runs and return to null after LogOff.
	/// </summary>
	public class WebServiceAdapter : IDataSourceAdapter
	{
		/// <summary>
		/// Created once in the constructor and reused for every decode; the Is checks paired with
		/// it are static and need no instance.
		/// </summary>
		WebServiceDecoder m_webServiceDecoder;
		/// <summary>
		/// Non-null only between a successful LogOn and the next LogOff; while it is set, LogOn
		/// returns it unchanged without contacting any service.
		/// </summary>
		LogOnResult m_logOnResult;

		/// <summary>
		/// Built and configured in LogOn with the identity that just logged in; the methods that
		/// use these clients throw a NullReferenceException if called before LogOn or after LogOff.
		/// </summary>
		WorkOrderService m_workOrderWebService;
		WorkOrderTaskService m_workOrderTaskWebService;
		CoreEditorService m_coreEditorWebService;
		AlarmHandheldService m_alarmHandheldService;
		DeviceLaunchWebService m_deviceLaunchWebService;
		/// <summary>
		/// Started at the end of LogOn with flags read from the log-on result, and disposed first
		/// in LogOff.
		/// </summary>
		WebServiceListener m_webServiceListener;

		/// <summary>
		/// Does no network work; connecting happens only in LogOn.
		/// </summary>
		public WebServiceAdapter()
		{
			m_webServiceDecoder = new WebServiceDecoder();
		}

		/// <summary>
		/// Runs in a fixed order: authenticate, check the role, read module versions, create
		/// clients, build the result, start the listener. A failure in the first three steps throws
		/// before any field is assigned, so m_logOnResult stays null and the next call starts over.
		/// When a result is already cached, the identity passed in is not used at all.
		/// </summary>
		public LogOnResult LogOn(LogOnIdentity logOnIdentity)
		{
			if (m_logOnResult != null)
			{
				return m_logOnResult;
			}
			// These two clients are needed only during log-on; the using blocks dispose them even
			// when an exception is thrown.
			using (LoginService loginService = new LoginService())
			{
				using (ProductServicesWebService productServicesWebService = new ProductServicesWebService())
				{
					WebTools.ConfigureWebClient(loginService, logOnIdentity);
					WebTools.ConfigureWebClient(productServicesWebService, logOnIdentity);

					// log in user
					User user = loginService.loginUser(logOnIdentity.UserName, logOnIdentity.Password);
					// A null user from loginUser is the rejection signal, reported as
					// DataSourceStatus.InvalidUser so callers can tell it apart from a missing
					// role.
					if (user == null)
					{
						throw new DataSourceException("user not authorized", DataSourceStatus.InvalidUser);
					}

					// parse user permissions
					UserRole userRole;
					// GetUserRole reports through its return value whether the user has a usable
					// role; false becomes DataSourceStatus.NoPermission.
					if (!WebTools.GetUserRole(user, out userRole))
					{
						throw new DataSourceException("no permission to access application", DataSourceStatus.NoPermission);
					}

					// check for active modules 
					Module[] modules = productServicesWebService.getInstalledModules();
					// The three version strings are only logged and handed to LogOnResult; the
					// listener gets its change and capacity flags from the result, not from these
					// strings.
					string coreVersion;
					string changeVersion;
					string capacityVersion;
					WebTools.GetModuleVersions(modules, out coreVersion, out changeVersion, out capacityVersion);
					TraceEx.WriteLine(string.Format(CultureInfo.InvariantCulture, "Web service log on accepted. Core Version: {0}, Change Version {1}, Capacity Version {2}",
						coreVersion, changeVersion, capacityVersion), false);

					// Each long-lived client gets the same configuration call as the log-on
					// clients, so later requests run under the identity that just passed
					// authentication.
					m_workOrderWebService = new WorkOrderService();
					WebTools.ConfigureWebClient(m_workOrderWebService, logOnIdentity);
					m_workOrderTaskWebService = new WorkOrderTaskService();
					WebTools.ConfigureWebClient(m_workOrderTaskWebService, logOnIdentity);
					m_coreEditorWebService = new CoreEditorService();
					WebTools.ConfigureWebClient(m_coreEditorWebService, logOnIdentity);
					m_alarmHandheldService = new AlarmHandheldService();
					WebTools.ConfigureWebClient(m_alarmHandheldService, logOnIdentity);
					m_deviceLaunchWebService = new DeviceLaunchWebService();
					WebTools.ConfigureWebClient(m_deviceLaunchWebService, logOnIdentity);

					// prepare return parameter
					m_logOnResult = new LogOnResult(true,
						userRole,
						coreVersion,
						changeVersion,
						capacityVersion,
						true);

					// start web service listener
					m_webServiceListener = new WebServiceListener(logOnIdentity,
						true,
						true,
						m_logOnResult.ChangeFeatureEnabled,
						m_logOnResult.CapacityFeatureEnabled);

					// m_logOnResult is assigned before the listener is created, and this same
					// object is returned on every later LogOn until LogOff.
					return m_logOnResult;
				}
			}
		}
		/// <summary>
		/// Clears the cached result first so the next LogOn performs a full login. Each client is
		/// disposed only when non-null and then set to null, so a second LogOff, or one before any
		/// LogOn, disposes nothing twice.
		/// </summary>
		public void LogOff()
		{
			m_logOnResult = null;
			if (m_webServiceListener != null)
			{
				m_webServiceListener.Dispose();
				m_webServiceListener = null;
			}
			if (m_coreEditorWebService != null)
			{
				m_coreEditorWebService.Dispose();
				m_coreEditorWebService = null;
			}
			if (m_workOrderTaskWebService != null)
			{
				m_workOrderTaskWebService.Dispose();
				m_workOrderTaskWebService = null;
			}
			if (m_workOrderWebService != null)
			{
				m_workOrderWebService.Dispose();
				m_workOrderWebService = null;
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
			TraceEx.WriteLine("Web Service adapter is logging off", false);
		}

		// Work Orders
		public void GetFilteredWorkOrders(WorkOrderFilter workOrderFilter, ICollection<DALDARA.Mobile.Model.WorkOrder> workOrders)
		{
			// The filter is converted into the service's filter value object; every returned order
			// is appended to the caller's collection, which is not cleared first.
			IFilterData workOrderFilterVO = ConvertToWebServiceVO.ConvertWorkOrderFilter(workOrderFilter);
			DALDARA.Mobile.WebService.WorkOrder[] webServiceWorkOrders = m_workOrderWebService.getFilteredWorkOrders(workOrderFilterVO);
			foreach (DALDARA.Mobile.WebService.WorkOrder webServiceWorkOrder in webServiceWorkOrders)
			{
				workOrders.Add(ConvertFromWebServiceVO.ConvertWorkOrder(webServiceWorkOrder));
			}
		}

		public void GetWorkOrderTasks(DALDARA.Mobile.Model.WorkOrder workOrder, ICollection<DALDARA.Mobile.Model.WorkOrderTask> tasks)
		{
			// The order is converted with its own Comment and Status so the service sees its
			// current state; UpdateWorkOrder uses the same converter with new values instead.
			DALDARA.Mobile.WebService.WorkOrder voWorkOrder = ConvertToWebServiceVO.ConvertWorkOrder(workOrder, workOrder.Comment, workOrder.Status);
			DALDARA.Mobile.WebService.WorkOrderTask[] webServiceWorkOrderTasks = m_workOrderWebService.getWorkOrderTasks(voWorkOrder);
			foreach (DALDARA.Mobile.WebService.WorkOrderTask webServiceWorkOrderTask in webServiceWorkOrderTasks)
			{
				tasks.Add(ConvertFromWebServiceVO.ConvertWorkOrderTask(webServiceWorkOrderTask));
			}
		}

		public void UpdateWorkOrderTask(DALDARA.Mobile.Model.WorkOrderTask workOrderTask, WorkOrderTaskStatus status)
		{

			DALDARA.Mobile.WebService.WorkOrderTask webServiceWorkOrderTask = ConvertToWebServiceVO.ConvertWorkOrderTask(workOrderTask, status);
			// The converter folds the requested status into the task value object; whatever the
			// service call returns is discarded.
			m_workOrderTaskWebService.updateWorkOrderTaskGetGuidAssignment(webServiceWorkOrderTask);
		}

		// Workorder
		public void UpdateWorkOrder(DALDARA.Mobile.Model.WorkOrder workOrder, string comment, WorkOrderStatus status)
		{
			// The new comment and status go to the converter in place of the order's own values,
			// the same converter GetWorkOrderTasks feeds with current values.
			DALDARA.Mobile.WebService.WorkOrder webServiceWorkOrder = ConvertToWebServiceVO.ConvertWorkOrder(workOrder, comment, status);
			m_workOrderWebService.updateWorkOrder(webServiceWorkOrder);
		}

		// Rooms
		public void GetRooms(ICollection<Room> rooms)
		{
			// Requests all rooms; each string that fails IsRoom is skipped rather than reported.
			string[] roomsAsXml = m_coreEditorWebService.getAllRooms();
			foreach (string roomAsXml in roomsAsXml)
			{
				if (WebServiceDecoder.IsRoom(roomAsXml))
				{
					rooms.Add(m_webServiceDecoder.GetRoom(roomAsXml));
				}
			}
		}

		// Floor Equipment
		public void GetFloorEquipment(Room room, ICollection<FloorEquipment> floorEquipment)
		{
			// The room is identified by its Guid string; only strings recognised as floor
			// equipment are decoded and added.
			string[] floorEquipmentAsXml = m_coreEditorWebService.getAllFloorEquipmentInContainer(room.Identifier.ToString());
			foreach (string floorEquipmentXml in floorEquipmentAsXml)
			{
				if (WebServiceDecoder.IsFloorEquipment(floorEquipmentXml))
				{
					floorEquipment.Add(m_webServiceDecoder.GetFloorEquipment(floorEquipmentXml));
				}
			}
		}

		public FloorEquipment GetFloorEquipment(System.Guid identifier)
		{
			// A null reply and a string that is not floor equipment both give null, so callers
			// cannot tell the two cases apart.
			string floorEquipmentXml = m_coreEditorWebService.getFloorEquipment(identifier.ToString());
			if ((floorEquipmentXml != null) && (WebServiceDecoder.IsFloorEquipment(floorEquipmentXml)))
			{
				return m_webServiceDecoder.GetFloorEquipment(floorEquipmentXml);
			}
			else
			{
				return null;
			}
		}

		public void UpdateFloorEquipment(FloorEquipment floorEquipment, string label, string barcode)
		{
			// Only label and barcode are sent; the equipment is addressed by its Guid string.
			m_coreEditorWebService.updateFloorEquipment(floorEquipment.Identifier.ToString(), label, barcode);
		}

		// Rack Equipment
		public void GetRackEquipment(Room room, ICollection<RackEquipment> rackEquipment)
		{
			// GetRackEquipmentContainer(Room) uses the same container query. Strings passing both
			// rack checks are containers and are left to that method, so each string lands in at
			// most one of the two lists. Each method makes its own service call.
			string[] rackEquipmentXml = m_coreEditorWebService.getAllEquipmentInContainer(room.Identifier.ToString());
			foreach (string rackEquipmentRecord in rackEquipmentXml)
			{
				if (WebServiceDecoder.IsRackEquipment(rackEquipmentRecord) &&
					!WebServiceDecoder.IsRackEquipmentContainer(rackEquipmentRecord))
				{
					rackEquipment.Add(m_webServiceDecoder.GetRackEquipment(rackEquipmentRecord));
				}
			}
		}

		/// <summary>
		/// The inverse filter of GetRackEquipment(Room): keeps strings that are rack equipment and
		/// also containers, and decodes them with the container decoder.
		/// </summary>
		public void GetRackEquipmentContainer(Room room, ICollection<RackEquipment> rackEquipmentContaienr)
		{
			string[] rackEquipmentXml = m_coreEditorWebService.getAllEquipmentInContainer(room.Identifier.ToString());
			foreach (string rackEquipmentRecord in rackEquipmentXml)
			{
				if (WebServiceDecoder.IsRackEquipment(rackEquipmentRecord) &&
					WebServiceDecoder.IsRackEquipmentContainer(rackEquipmentRecord))
				{
					rackEquipmentContaienr.Add(m_webServiceDecoder.GetRackEquipmentContainer(rackEquipmentRecord));
				}
			}
		}


		public void GetRackEquipment(FloorEquipment floorEquipment, ICollection<RackEquipment> rackEquipment)
		{
			// Same filtering as the room overload, applied to the equipment held by one
			// floor-equipment item.
			string[] rackEquipmentXml = m_coreEditorWebService.getAllEquipmentInContainer(floorEquipment.Identifier.ToString());
			foreach (string rackEquipmentRecord in rackEquipmentXml)
			{
				if (WebServiceDecoder.IsRackEquipment(rackEquipmentRecord) &&
					!WebServiceDecoder.IsRackEquipmentContainer(rackEquipmentRecord))
				{
					rackEquipment.Add(m_webServiceDecoder.GetRackEquipment(rackEquipmentRecord));
				}
			}
		}

		public RackEquipment GetRackEquipment(System.Guid identifier)
		{
			// The container test comes first because container strings also pass IsRackEquipment,
			// as the list filters above show; testing IsRackEquipment first would decode a
			// container with the plain decoder. A null reply or a string matching neither test
			// returns null.
			string rackEquipmentXml = m_coreEditorWebService.getRackEquipment(identifier.ToString());
			if (rackEquipmentXml != null)
			{
				if (WebServiceDecoder.IsRackEquipmentContainer(rackEquipmentXml))
				{
					return m_webServiceDecoder.GetRackEquipmentContainer(rackEquipmentXml);
				}
				else if (WebServiceDecoder.IsRackEquipment(rackEquipmentXml))
				{
					return m_webServiceDecoder.GetRackEquipment(rackEquipmentXml);
				}
			}
			return null;
		}

		public void UpdateRackEquipment(RackEquipment rackEquipment, string label, string barcode, PowerRedundancy powerRedundancy, int uHeight)
		{
			// The model power redundancy is encoded into the service form before sending; uHeight
			// is passed through unchanged.
			m_coreEditorWebService.updateRackEquipment(rackEquipment.Identifier.ToString(),
				label,
				barcode,
				WebServiceEncoder.GetPowerRedundancy(powerRedundancy),
				uHeight);
		}

		public void GetRackEquipmentContainer(FloorEquipment floorEquipment, ICollection<RackEquipment> rackEquipmentContainer)
		{
			// Unlike the room overload, which filters the general equipment query, this one calls
			// the blade-enclosure query and still keeps only strings passing both rack checks.
			string[] rackEquipmentXml = m_coreEditorWebService.getAllBladeEnclosuresInContainer(floorEquipment.Identifier.ToString());
			foreach (string rackEquipmentRecord in rackEquipmentXml)
			{
				if (WebServiceDecoder.IsRackEquipment(rackEquipmentRecord) &&
					WebServiceDecoder.IsRackEquipmentContainer(rackEquipmentRecord))
				{
					rackEquipmentContainer.Add(m_webServiceDecoder.GetRackEquipmentContainer(rackEquipmentRecord));
				}
			}
		}

		public void DeleteRackEquipmentContainer(RackEquipment rackEquipmentContainer)
		{
			// Containers are deleted through the same call as plain rack equipment.
			m_coreEditorWebService.deleteRackEquipment(rackEquipmentContainer.Identifier.ToString());
		}

		public void GetRackEquipmentContainerItem(RackEquipment rackEquipmentContainer, ICollection<RackEquipmentContainerItem> rackEquipmentContainerItem)
		{
			// Lists blades inside an enclosure; only strings passing IsRackEquipmentContainerItem
			// are decoded.
			string[] rackEquipmentXml = m_coreEditorWebService.getAllEquipmentInContainer(rackEquipmentContainer.Identifier.ToString());
			foreach (string rackEquipmentRecord in rackEquipmentXml)
			{
				if (WebServiceDecoder.IsRackEquipmentContainerItem(rackEquipmentRecord))
				{
					rackEquipmentContainerItem.Add(m_webServiceDecoder.GetRackEquipmentContainerItem(rackEquipmentRecord));
				}
			}
		}

		public void GetRackEquipmentContainerItem(Room room, ICollection<RackEquipmentContainerItem> rackEquipmentContainerItem)
		{
			// Same query and filter as the enclosure overload, with a room as the container.
			string[] rackEquipmentXml = m_coreEditorWebService.getAllEquipmentInContainer(room.Identifier.ToString());
			foreach (string rackEquipmentRecord in rackEquipmentXml)
			{
				if (WebServiceDecoder.IsRackEquipmentContainerItem(rackEquipmentRecord))
				{
					rackEquipmentContainerItem.Add(m_webServiceDecoder.GetRackEquipmentContainerItem(rackEquipmentRecord));
				}
			}
		}

		public RackEquipmentContainerItem GetRackEquipmentContainerItem(Guid bladeId)
		{
			// A reply that fails the blade check gives null.
			var blade = m_coreEditorWebService.getBlade(bladeId.ToString());
			var bladeObject = WebServiceDecoder.IsRackEquipmentContainerItem(blade) ? m_webServiceDecoder.GetRackEquipmentContainerItem(blade) : null;

			return bladeObject;
		}

		public RackEquipmentContainerItem AddRackEquipmentContainerItem(CatalogItem catalogItem, Room destinationRoom)
		{
			// Placing a blade directly in a room sends a fixed slot "0" and position 0 instead of
			// values from a BladePosition; a reply that fails the blade check gives null.
			var blade = m_coreEditorWebService.addBlade(catalogItem.ItemId, destinationRoom.Identifier.ToString(), "0", 0);
			var bladeObject = WebServiceDecoder.IsRackEquipmentContainerItem(blade) ? m_webServiceDecoder.GetRackEquipmentContainerItem(blade) : null;
			return bladeObject;
		}

		public RackEquipmentContainerItem AddRackEquipmentContainerItem(CatalogItem catalogItem, RackEquipment rackEquipmentContainer, BladePosition bladePosition)
		{

			// Any slot other than LowerSlot is sent as "UpperSlot", and the bay is sent as Bay +
			// 1. For example, a BladePosition with Bay 0 and LowerSlot goes out as ("LowerSlot",
			// 1). MoveBlade uses the same mapping, so the two must change together.
			var slot = bladePosition.Slot == RackEquipmentContainerItemSlot.LowerSlot ? "LowerSlot" : "UpperSlot";
			var blade = m_coreEditorWebService.addBlade(catalogItem.ItemId, rackEquipmentContainer.Identifier.ToString(), slot, bladePosition.Bay + 1);
			var bladeObject = WebServiceDecoder.IsRackEquipmentContainerItem(blade) ? m_webServiceDecoder.GetRackEquipmentContainerItem(blade) : null;
			return bladeObject;
		}

		public void DeleteRackEquipmentContainerItem(RackEquipmentContainerItem rackEquipmentContainerItem)
		{
			// Blades have their own delete call, separate from deleteRackEquipment.
			m_coreEditorWebService.deleteBlade(rackEquipmentContainerItem.Identifier.ToString());
		}

		public void UpdateRackEquipmentContainer(RackEquipment rackEquipmentContainer, string label, string barcode)
		{
			// Reuses the rack update call and resends the container's current PowerRedundancy and
			// UHeight, so in effect only label and barcode change.
			m_coreEditorWebService.updateRackEquipment(rackEquipmentContainer.Identifier.ToString(),
				label,
				barcode,
				WebServiceEncoder.GetPowerRedundancy(rackEquipmentContainer.PowerRedundancy),
				rackEquipmentContainer.UHeight);
		}

		public Room GetParentRoom(FloorEquipment floorEquipment)
		{
			// A null reply or a string not recognised as a room gives null.
			string roomXml = m_coreEditorWebService.getParentRoom(floorEquipment.Identifier.ToString());
			if ((roomXml != null) && (WebServiceDecoder.IsRoom(roomXml)))
			{
				return m_webServiceDecoder.GetRoom(roomXml);
			}
			else
			{
				return null;
			}
		}

		public FloorEquipment GetParentFloorEquipment(RackEquipment rackEquipment)
		{
			// A null reply or a string not recognised as floor equipment gives null.
			string floorEquipmentXml = m_coreEditorWebService.getParentFloorEquipment(rackEquipment.Identifier.ToString());
			if ((floorEquipmentXml != null) && (WebServiceDecoder.IsFloorEquipment(floorEquipmentXml)))
			{
				return m_webServiceDecoder.GetFloorEquipment(floorEquipmentXml);
			}
			else
			{
				return null;
			}
		}

		public Room GetParentRoom(RackEquipment rackEquipment)
		{
			// Same parent-room query as the floor-equipment overload, keyed by the rack
			// equipment's identifier.
			string roomXml = m_coreEditorWebService.getParentRoom(rackEquipment.Identifier.ToString());
			if ((roomXml != null) && (WebServiceDecoder.IsRoom(roomXml)))
			{
				return m_webServiceDecoder.GetRoom(roomXml);
			}
			else
			{
				return null;
			}
		}

		public void DeleteRackEquipment(RackEquipment equipment)
		{
			// Same service call as DeleteRackEquipmentContainer.
			m_coreEditorWebService.deleteRackEquipment(equipment.Identifier.ToString());
		}

		//execute planned change
		public void ExecuteChange(Equipment equipment)
		{
			// Planned changes go through the work-order task client, not the editor client, and
			// are keyed only by the equipment identifier.
			m_workOrderTaskWebService.executePlannedChange(equipment.Identifier.ToString());
		}
		//cancel change
		public void CancelChange(Equipment equipment)
		{
			// Mirrors ExecuteChange with the cancel call.
			m_workOrderTaskWebService.cancelPlannedChange(equipment.Identifier.ToString());
		}

		public void MoveEquipment(Equipment equipment, Room destinationRoom)
		{
			// Blades go through moveBlade and all other equipment through moveRackEquipment. Both
			// receive the encoded Front position and position 1 as fixed values, because a room
			// move takes no mount position from the caller. On this path moveBlade gets a rack
			// mount position, whereas MoveBlade sends a slot name.
			if (equipment is RackEquipmentContainerItem)
			{
				m_coreEditorWebService.moveBlade(equipment.Identifier.ToString(), destinationRoom.Identifier.ToString(), WebServiceEncoder.GetRackMountPosition(DALDARA.Mobile.Model.RackMountPosition.Front), 1);
			}
			else
			{
				m_coreEditorWebService.moveRackEquipment(equipment.Identifier.ToString(), destinationRoom.Identifier.ToString(), WebServiceEncoder.GetRackMountPosition(DALDARA.Mobile.Model.RackMountPosition.Front), 1);
			}
		}

		public void MoveEquipment(RackEquipment rackEquipment, FloorEquipment destinationFloorEquipment, DALDARA.Mobile.Model.RackMountPosition rackMountPosition, int bottomUPosition)
		{
			// The mount position is encoded into the service form; bottomUPosition is passed
			// through unchanged.
			m_coreEditorWebService.moveRackEquipment(rackEquipment.Identifier.ToString(),
				destinationFloorEquipment.Identifier.ToString(),
				WebServiceEncoder.GetRackMountPosition(rackMountPosition),
				bottomUPosition);
		}

		public RackEquipment AddRackEquipment(CatalogItem catalogItem, Room destinationRoom)
		{
			// Like the room move, this overload fixes Front and position 1; a reply not recognised
			// as rack equipment returns null.
			string rackEquipmentXml = m_coreEditorWebService.addRackEquipment(catalogItem.ItemId,
				destinationRoom.Identifier.ToString(),
				WebServiceEncoder.GetRackMountPosition(DALDARA.Mobile.Model.RackMountPosition.Front),
				1);
			if (!WebServiceDecoder.IsRackEquipment(rackEquipmentXml))
			{
				return null;
			}
			else
			{
				return m_webServiceDecoder.GetRackEquipment(rackEquipmentXml);
			}
		}

		public RackEquipment AddRackEquipment(CatalogItem catalogItem, FloorEquipment destinationFloorEquipment, DALDARA.Mobile.Model.RackMountPosition rackMountPosition, int bottomUPosition)
		{
			// Returns null when the reply is not recognised as rack equipment.
			string rackEquipmentXml = m_coreEditorWebService.addRackEquipment(catalogItem.ItemId,
				destinationFloorEquipment.Identifier.ToString(),
				WebServiceEncoder.GetRackMountPosition(rackMountPosition),
				bottomUPosition);
			if (!WebServiceDecoder.IsRackEquipment(rackEquipmentXml))
			{
				return null;
			}
			else
			{
				return m_webServiceDecoder.GetRackEquipment(rackEquipmentXml);
			}
		}

		// Custom Properties
		public void GetCustomProperties(FloorEquipment floorEquipment, ICollection<CustomProperty> customProperties)
		{
			// The floor equipment's identifier is passed to the decoder so each CustomProperty
			// records its parent; DeleteCustomProperty later uses that ParentIdentifier to address
			// the delete.
			string[] customPropertiesXml = m_coreEditorWebService.getAllCustomPropertiesInContainer(floorEquipment.Identifier.ToString());
			foreach (string customPropertyRecord in customPropertiesXml)
			{
				if (WebServiceDecoder.IsCustomProperty(customPropertyRecord))
				{
					customProperties.Add(m_webServiceDecoder.GetCustomProperty(customPropertyRecord, floorEquipment.Identifier));
				}
			}
		}

		public void GetCustomProperties(Equipment rackEquipment, ICollection<CustomProperty> customProperties)
		{
			// Same as the floor-equipment overload, keyed by any Equipment.
			string[] customPropertiesXml = m_coreEditorWebService.getAllCustomPropertiesInContainer(rackEquipment.Identifier.ToString());
			foreach (string customPropertyRecord in customPropertiesXml)
			{
				if (WebServiceDecoder.IsCustomProperty(customPropertyRecord))
				{
					customProperties.Add(m_webServiceDecoder.GetCustomProperty(customPropertyRecord, rackEquipment.Identifier));
				}
			}
		}

		public void AddCatalogProperties(Equipment equipment, ICollection<CatalogProperty> catalogProperties)
		{
			// The service takes a jagged array of [name, value] pairs. An ICollection has no
			// indexer, so a running index fills the array: ("Vendor","X") and ("Model","Y") become
			// [["Vendor","X"],["Model","Y"]]. An empty collection sends an empty array.
			string[][] properties = new string[catalogProperties.Count][];
			int currentIndex = 0;
			foreach (CatalogProperty catalogProperty in catalogProperties)
			{
				properties[currentIndex++] = new string[]{catalogProperty.Name, catalogProperty.Value};
			}
			m_coreEditorWebService.addCustomProperties(equipment.Identifier.ToString(), properties);
		}

		public void AddCustomProperty(FloorEquipment floorEquipment, string name, string value)
		{
			// Wraps a single name/value pair in the same pair-array shape that
			// AddCatalogProperties builds.
			string[][] properties = new string[1][] { new string[]{ name, value} };
			m_coreEditorWebService.addCustomProperties(floorEquipment.Identifier.ToString(), properties);
		}

		public void AddCustomProperty(Equipment equipment, string name, string value)
		{
			// The same single-pair wrapper, for any Equipment.
			string[][] properties = new string[1][] { new string[] { name, value } };
			m_coreEditorWebService.addCustomProperties(equipment.Identifier.ToString(), properties);
		}

		public void DeleteCustomProperty(CustomProperty customProperty)
		{
			// The delete goes to the parent stored in the property when it was decoded, with a
			// one-element array of names.
			string[] names = new string[1] { customProperty.Name };
			m_coreEditorWebService.deleteCustomProperties(customProperty.ParentIdentifier.ToString(), names);
		}

		// Device
		public Device GetDevice(string identifier)
		{
			// The identifier is passed as given rather than as a Guid string; a reply that fails
			// IsDevice gives null.
			string deviceXml = m_coreEditorWebService.getDevice(identifier);
			if (!WebServiceDecoder.IsDevice(deviceXml))
			{
				return null;
			}
			else
			{
				return m_webServiceDecoder.GetDevice(deviceXml);
			}
		}

		/// <summary>
		/// Reuses a stored client id when one exists by trying refreshClientId. A SoapException
		/// there is logged and the id is dropped; other exceptions propagate. With no id left, a
		/// new client is registered and its id is written back through the ref parameter for the
		/// caller to keep. For example, if a stale id fails to refresh, it is cleared,
		/// registerClient returns a new id, and deviceClientId holds that id before the link is
		/// requested.
		/// </summary>
		public string GetDeviceUri(string ipAddress, string server, int port, bool ssl, ref string deviceClientId)
		{
			ClientId clientId = new ClientId();
			clientId.clientId = deviceClientId;

			if (clientId.clientId != null)
			{
				try
				{
					m_deviceLaunchWebService.refreshClientId(clientId);
				}
				catch (SoapException ex)
				{
					// Clearing the id sends control into the registration branch below.
					clientId.clientId = null;
					TraceEx.WriteException(ex);
				}
			}

			if (clientId.clientId == null)
			{
				clientId = m_deviceLaunchWebService.registerClient();
				// Only a newly registered id is written back; after a successful refresh the
				// caller's value is left as it was.
				deviceClientId = clientId.clientId;
			}
			// The link is requested with whichever client id remains, plus the caller's server,
			// port, SSL flag and device address.
			return m_deviceLaunchWebService.getLinkForDeviceIp(clientId, server, port, ssl, ipAddress);
		}

		// Tags
		public void GetTagsForEquipment(FloorEquipment floorEquipment, ICollection<TagItem> tags)
		{
			// Tags for one floor-equipment item; strings that fail IsTag are skipped.
			string[] tagsXMl = m_coreEditorWebService.getAllEquipmentKeywordsInContainer(floorEquipment.Identifier.ToString());
			foreach (string tagItem in tagsXMl)
			{
				if (WebServiceDecoder.IsTag(tagItem))
				{
					tags.Add(m_webServiceDecoder.GetTag(tagItem));
				}
			}
		}

		public void GetTagsForEquipment(RackEquipment rackEquipment, ICollection<TagItem> tags)
		{
			// Same keyword query, keyed by rack equipment.
			string[] tagsXMl = m_coreEditorWebService.getAllEquipmentKeywordsInContainer(rackEquipment.Identifier.ToString());
			foreach (string tagItem in tagsXMl)
			{
				if (WebServiceDecoder.IsTag(tagItem))
				{
					tags.Add(m_webServiceDecoder.GetTag(tagItem));
				}
			}
		}

		public void GetTagsForEquipment(RackEquipmentContainerItem blade, IdentifiableList<TagItem> tags)
		{
			// Same keyword query for a blade; this overload takes an IdentifiableList instead of
			// an ICollection.
			var tagsXMl = m_coreEditorWebService.getAllEquipmentKeywordsInContainer(blade.Identifier.ToString());
			foreach (var tagItem in tagsXMl)
			{
				if (WebServiceDecoder.IsTag(tagItem))
				{
					tags.Add(m_webServiceDecoder.GetTag(tagItem));
				}
			}
		}

		public void GetTagItemsInCatalog(TagItem tagItem, ICollection<TagItem> tags)
		{
			// A null tagItem sends an empty string as the category identifier instead of a Guid
			// string.
			string[] tagsXMl = m_coreEditorWebService.getAllCatalogKeywordsInCategory(tagItem != null ? tagItem.Identifier.ToString() : "");
			foreach (string tagNode in tagsXMl)
			{
				if (WebServiceDecoder.IsTag(tagNode))
				{
					tags.Add(m_webServiceDecoder.GetTag(tagNode));
				}
			}
		}

		public void AssignTagToEquipment(FloorEquipment floorEquipment, TagItem tagItem)
		{
			// Tag assignment uses the same relation call for all three equipment kinds; only the
			// source of the identifier differs.
			m_coreEditorWebService.addKeywordRelation(floorEquipment.Identifier.ToString(), tagItem.Identifier.ToString());
		}

		public void AssignTagToEquipment(RackEquipment rackEquipment, TagItem tagItem)
		{
			m_coreEditorWebService.addKeywordRelation(rackEquipment.Identifier.ToString(), tagItem.Identifier.ToString());
		}

		public void AssignTagToEquipment(RackEquipmentContainerItem blade, TagItem tagItem)
		{
			m_coreEditorWebService.addKeywordRelation(blade.Identifier.ToString(), tagItem.Identifier.ToString());
		}
		public RackEquipment GetParentBladeEnclosure(RackEquipmentContainerItem item)
		{
			// A null reply or a string not recognised as a container gives null.
			string bladeEnclosure = m_coreEditorWebService.getParentBladeEnclosure(item.Identifier.ToString());
			if ((bladeEnclosure != null) && (WebServiceDecoder.IsRackEquipmentContainer(bladeEnclosure)))
			{
				return m_webServiceDecoder.GetRackEquipmentContainer(bladeEnclosure);
			}
			else
			{
				return null;
			}
		}

		public Room GetParentRoom(RackEquipmentContainerItem blade)
		{
			// Same parent-room lookup as the other overloads, keyed by the blade.
			string parentRoom = m_coreEditorWebService.getParentRoom(blade.Identifier.ToString());
			if ((parentRoom != null) && (WebServiceDecoder.IsRoom(parentRoom)))
			{
				return m_webServiceDecoder.GetRoom(parentRoom);
			}
			else
			{
				return null;
			}
		}

		public FloorEquipment GetParentFloorEquipment(RackEquipmentContainerItem blade)
		{
			// A null reply or a string not recognised as floor equipment gives null.
			string parentFloorEquipment = m_coreEditorWebService.getParentFloorEquipment(blade.Identifier.ToString());
			if ((parentFloorEquipment != null) && (WebServiceDecoder.IsFloorEquipment(parentFloorEquipment)))
			{
				return m_webServiceDecoder.GetFloorEquipment(parentFloorEquipment);
			}
			else
			{
				return null;
			}
		}
		public void UnassignTagFromEquipment(FloorEquipment floorEquipment, TagItem tagItem)
		{
			// Reverses AssignTagToEquipment with the same identifier pair.
			m_coreEditorWebService.removeKeywordRelation(floorEquipment.Identifier.ToString(), tagItem.Identifier.ToString());
		}

		public void UnassignTagFromEquipment(RackEquipment rackEquipment, TagItem tagItem)
		{
			m_coreEditorWebService.removeKeywordRelation(rackEquipment.Identifier.ToString(), tagItem.Identifier.ToString());
		}

		public void UnassignTagFromEquipment(RackEquipmentContainerItem blade, TagItem tagItem)
		{
			m_coreEditorWebService.removeKeywordRelation(blade.Identifier.ToString(), tagItem.Identifier.ToString());
		}

		// Power Cables
		public void GetPowerCables(RackEquipment rackEquipment, ICollection<PowerCable> powerCables)
		{
			// Lists cables connected to the rack equipment; strings that fail IsPowerCable are
			// skipped.
			string[] powerCablesXml = m_coreEditorWebService.getAllConnectedInRackPowerCables(rackEquipment.Identifier.ToString());
			foreach (string powerCablesXmlElement in powerCablesXml)
			{
				if (WebServiceDecoder.IsPowerCable(powerCablesXmlElement))
				{
					powerCables.Add(m_webServiceDecoder.GetPowerCable(powerCablesXmlElement));
				}
			}
		}

		public PowerCable ConnectPowerConnection(RackEquipment powerDistributor, RackEquipment powerConsumer, PowerPhase powerPhase)
		{
			// Distributor and consumer are sent in that order with the encoded phase; a reply not
			// recognised as a power cable returns null.
			string powerCableXml = m_coreEditorWebService.connectRackEquipmentPowerCable(
				powerDistributor.Identifier.ToString(),
				powerConsumer.Identifier.ToString(),
				WebServiceEncoder.GetPowerPhase(powerPhase));
			if (!WebServiceDecoder.IsPowerCable(powerCableXml))
			{
				return null;
			}
			else
			{
				return m_webServiceDecoder.GetPowerCable(powerCableXml);
			}
		}

		public void DisconnectPowerConnection(PowerCable powerCable)
		{
			// Disconnection is keyed by the cable's own identifier, not by either endpoint.
			m_coreEditorWebService.disconnectRackEquipmentPowerCable(powerCable.Identifier.ToString());
		}

		public void GetConnectorRoutes(Equipment equipment, ICollection<ConnectorRoute> connections)
		{
			// As with custom properties, the equipment identifier is passed to the decoder along
			// with each route string.
			string[] connectionsXml = m_coreEditorWebService.getConnectorRoutes(equipment.Identifier.ToString());
			foreach (string connectionRecord in connectionsXml)
			{
				if (WebServiceDecoder.IsConnectorRoute(connectionRecord))
				{
					connections.Add(m_webServiceDecoder.GetConnectorRoute(connectionRecord, equipment.Identifier));
				}
			}
		}

		// Catalog Items
		public void GetCatalogItems(CatalogCategory category, ICollection<CatalogCategory> catalogCategory, ICollection<CatalogItem> catalogItems)
		{
			// The two checks are independent rather than else-if, so a string passing both is
			// added to both collections and one passing neither is dropped.
			string[] nodeData = m_coreEditorWebService.getAllCatalogEntitiesInCategory(category.CategoryPath);
			foreach (string childItem in nodeData)
			{
				if (WebServiceDecoder.IsCatalogCategory(childItem))
				{
					catalogCategory.Add(m_webServiceDecoder.GetCatalogCategory(childItem));
				}
				if (WebServiceDecoder.IsCatalogItem(childItem))
				{
					catalogItems.Add(m_webServiceDecoder.GetCatalogItem(childItem));
				}
			}
		}

		public void GetFilteredCatalogItems(string filterText, ICollection<CatalogItem> catalogItems)
		{
			// The filter text goes to the service as given; only strings recognised as catalog
			// items are kept.
			string[] nodeData = m_coreEditorWebService.getFilteredCatalogItems(filterText);
			foreach (string childItem in nodeData)
			{
				if (WebServiceDecoder.IsCatalogItem(childItem))
				{
					catalogItems.Add(m_webServiceDecoder.GetCatalogItem(childItem));
				}
			}
		}

		public void GetSelectedCatalogItems(ICollection<Guid> catalogIdentifiers, ICollection<CatalogItem> catalogItems)
		{
			// Converts the Guids to strings with a running index because an ICollection has no
			// indexer; an empty collection sends an empty array.
			int currentIndex = 0;
			string[] catalogIdentifiersAsString = new string[catalogIdentifiers.Count];
			foreach (System.Guid catalogIdentifier in catalogIdentifiers)
			{
				catalogIdentifiersAsString[currentIndex++] = catalogIdentifier.ToString();
			}
			string[] nodeData = m_coreEditorWebService.getSelectedCatalogItems(catalogIdentifiersAsString);
			foreach (string childItem in nodeData)
			{
				if (WebServiceDecoder.IsCatalogItem(childItem))
				{
					catalogItems.Add(m_webServiceDecoder.GetCatalogItem(childItem));
				}
			}
		}

		public RackEquipment GetRackEquipmentByBarcode(string barcode)
		{
			// A null or empty reply returns null before any decoding. The container test comes
			// before the plain rack test, for the same reason as in GetRackEquipment(Guid).
			string rackEquipmentXml = m_coreEditorWebService.getRackEquipmentByBarcode(barcode);
			if (string.IsNullOrEmpty(rackEquipmentXml))
			{
				return null;
			}
			if (WebServiceDecoder.IsRackEquipmentContainer(rackEquipmentXml))
			{
				return m_webServiceDecoder.GetRackEquipmentContainer(rackEquipmentXml);
			}
			else if (WebServiceDecoder.IsRackEquipment(rackEquipmentXml))
			{
				return m_webServiceDecoder.GetRackEquipment(rackEquipmentXml);
			}
			return null;
		}

		public FloorEquipment GetFloorEquipmentByBarcode(string barcode)
		{
			string floorEquipmentXml = m_coreEditorWebService.getFloorEquipmentByBarcode(barcode);			
			// Returns null when the reply fails the floor-equipment check.
			if (!WebServiceDecoder.IsFloorEquipment(floorEquipmentXml))
			{
				return null;
			}
			else
			{
				return m_webServiceDecoder.GetFloorEquipment(floorEquipmentXml);
			}
		}

		public RackEquipmentContainerItem GetBladeByBarcode(string barcode)
		{
			string bladeXml = m_coreEditorWebService.getBladeByBarcode(barcode);
			// Returns null when the reply fails the blade check.
			if (WebServiceDecoder.IsRackEquipmentContainerItem(bladeXml))
			{
				return m_webServiceDecoder.GetRackEquipmentContainerItem(bladeXml);
			}
			return null;
		}

		// Alarms
		public void GetAllActiveAlarms(ICollection<Alarm> alarms)
		{
			// A null array from the service adds nothing; otherwise each alarm value object is
			// converted and appended.
			DALDARA.Mobile.WebService.AlarmVO[] webServiceAlarms = m_alarmHandheldService.getAllActiveAlarms();
			if (webServiceAlarms != null)
			{
				foreach (DALDARA.Mobile.WebService.AlarmVO alarmVO in webServiceAlarms)
				{
					alarms.Add(ConvertFromWebServiceVO.ConvertAlarm(alarmVO));
				}
			}
		}

		public void UpdateRackEquipmentContainerItem(RackEquipmentContainerItem blade, string label, string barcode)
		{
			// Blades use their own update call, which sends only label and barcode.
			m_coreEditorWebService.updateBlade(blade.Identifier.ToString(), label, barcode);
		}

		public void MoveBlade(Equipment blade, Guid containerId, BladePosition bladePosition)
		{
			// Uses the same slot and bay mapping as AddRackEquipmentContainerItem with a
			// BladePosition: any slot other than LowerSlot becomes "UpperSlot", and Bay is sent
			// plus one. The target container is given by its Guid rather than by a model object.
			var slot = bladePosition.Slot == RackEquipmentContainerItemSlot.LowerSlot ? "LowerSlot" : "UpperSlot";
			m_coreEditorWebService.moveBlade(blade.Identifier.ToString(), containerId.ToString(), slot, bladePosition.Bay + 1);
		}
	}
}
