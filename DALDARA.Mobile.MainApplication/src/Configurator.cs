/*
 * Keeps the app's user settings as string values in named sections of one TextStorage, which is
 * loaded once in the constructor. Each Load method reads one section and either fills an object
 * the caller passes in or returns a value. Each Save method writes its values and then saves the
 * whole storage. Booleans are stored as bool.ToString text and read back with Boolean.Parse; GUID
 * lists are stored as string arrays. Every method catches and traces any exception instead of
 * passing it to the caller.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.Model;
using DALDARA.Mobile.SQLCompact;

namespace DALDARA.Mobile.MainApplication
{
	class Configurator
	{
		/// <summary>
		/// These section and key strings are the names written to storage, so renaming one makes
		/// previously saved values unreachable and that setting falls back to its default.
		/// </summary>
		private const string LOGIN_SECTION = "Login";
		private const string LOGIN_SERVER = "Server";
		private const string LOGIN_PORT = "Port";
		private const string LOGIN_SSL = "SSL";
		private const string LOGIN_USER = "User";
		private const string LOGIN_LOCAL_MODE = "LocalMode";
		
		private const string WORK_ORDER_SECTION = "WorkOrderFilter";
		private const string WORK_ORDER_ASSIGNED_TO = "AssignedTo";
		private const string WORK_ORDER_LIMIT = "Limit";
		private const string WORK_ORDER_PRIORITY_HIGH = "PriorityHigh";
		private const string WORK_ORDER_PRIORITY_MEDIUM = "PriorityMedium";
		private const string WORK_ORDER_PRIORITY_LOW = "PriorityLow";
		private const string WORK_ORDER_STATUS_NOT_STARTED = "StatusNotStarted";
		private const string WORK_ORDER_STATUS_IN_PROGRESS = "PriorityInProgress";
		private const string WORK_ORDER_STATUS_COMPLETED = "PriorityCompleted";
		private const string WORK_ORDER_STATUS_CANCELED = "PriorityCanceled";

		private const string SYNCHRONIZE_SECTION = "Synchronize";
		private const string SYNCHRONIZE_WORK_ORDERS = "WorkOrders";
		private const string SYNCHRONIZE_PRODUCT_CATALOG = "ProductCatalog";
		private const string SYNCHRONIZE_ROOMS = "Rooms";

		private const string FLOOR_EQUIPMENT_FILTER_SECTION = "FloorEquipmentFilter";
		private const string FLOOR_EQUIPMENT_SHOW_RACKS_ONLY = "ShowRacksOnly";
		private const string ALARM_NOTIFICATION_SECTION = "AlarmNotification";
		private const string ALARM_NOTIFICATION_ON = "AlarmNotificationOn";
		private const string QUICK_LIST_SECTION = "ProductCatalogItemList";
		private const string QUICK_LIST_ITEMS = "ProductCatalogItemGuid";

		private const string BLUETOOTH_SCANNER_SECTION = "BluetoothScanner";
		private const string BLUETOOTH_SCANNER_PORT_NAME = "PortName";

		/// <summary>
		/// One storage instance is shared by every method, and each Save call writes out all
		/// sections, not only the one just changed.
		/// </summary>
		private TextStorage m_configuration;

		public Configurator()
		{
			// Nothing here catches exceptions, so a failure in LoadStorage surfaces from the
			// constructor, unlike the methods below, which only trace their errors.
			m_configuration = TextStorageService.LoadStorage();
		}

		/// <summary>
		/// Each GetValue gets the identity's current value as its fallback, so a missing key leaves
		/// that property unchanged. A failure part way through stops the sequence: for example,
		/// unparsable SSL text leaves Server and Port already updated but UserName untouched.
		/// </summary>
		public void LoadLoginIdentitySettings(LogOnIdentity loginIdentity)
		{
			try
			{
				TextStorageSection loginSection = m_configuration.GetSection(LOGIN_SECTION);
				loginIdentity.Server = loginSection.GetValue(LOGIN_SERVER, loginIdentity.Server);
				loginIdentity.Port = loginSection.GetValue(LOGIN_PORT, loginIdentity.Port);
				// bool.ToString writes "True" or "False"; Boolean.Parse accepts these in any
				// letter case and throws on any other text, which the catch below traces.
				loginIdentity.UseSSL = Boolean.Parse(loginSection.GetValue(LOGIN_SSL, loginIdentity.UseSSL.ToString()));
				loginIdentity.UserName = loginSection.GetValue(LOGIN_USER, loginIdentity.UserName);
			}
			catch (Exception ex)
			{
				TraceEx.WriteException(ex);
			}
		}
		
		/// <summary>
		/// If any SetValue throws, Save is skipped and the error is only traced, so the caller
		/// cannot tell whether the identity was stored.
		/// </summary>
		public void SaveLoginIdentitySettings(LogOnIdentity loginIdentity)
		{
			try
			{
				TextStorageSection loginSection = m_configuration.GetSection(LOGIN_SECTION);
				loginSection.SetValue(LOGIN_SERVER, loginIdentity.Server);
				loginSection.SetValue(LOGIN_PORT, loginIdentity.Port);
				loginSection.SetValue(LOGIN_SSL, loginIdentity.UseSSL.ToString());
				loginSection.SetValue(LOGIN_USER, loginIdentity.UserName);
				m_configuration.Save();
			}
			catch (Exception ex)
			{
				TraceEx.WriteException(ex);
			}
		}

		/// <summary>
		/// A missing key and unparsable text both give false; the second case is traced first.
		/// </summary>
		public bool LoadLocalModeSetting()
		{
			bool local;
			
			try
			{
				TextStorageSection loginSection = m_configuration.GetSection(LOGIN_SECTION);
				local = Boolean.Parse(loginSection.GetValue(LOGIN_LOCAL_MODE, false.ToString()));
			}
			catch (Exception ex)
			{
				TraceEx.WriteException(ex);
				local = false;
			}
			
			return local;
		}

		/// <summary>
		/// Writes only the local mode key, but Save persists the whole storage.
		/// </summary>
		public void SaveLocalModeSetting(bool localMode)
		{
			try
			{
				TextStorageSection loginSection = m_configuration.GetSection(LOGIN_SECTION);
				loginSection.SetValue(LOGIN_LOCAL_MODE, localMode.ToString());
				m_configuration.Save();
			}
			catch (Exception ex)
			{
				TraceEx.WriteException(ex);
			}
		}

		/// <summary>
		/// Uses the same fallback pattern as the login loader: the filter's current values act as
		/// defaults, and a parse failure leaves earlier fields updated and later ones unchanged.
		/// </summary>
		public void LoadWorkOrderFilterSettings(WorkOrderFilter workOrderFilter)
		{
            try
            {
                TextStorageSection workOrderSection = m_configuration.GetSection(WORK_ORDER_SECTION);
                workOrderFilter.AssignedTo = workOrderSection.GetValue(WORK_ORDER_ASSIGNED_TO, workOrderFilter.AssignedTo);
                // Invariant culture is used both here and in the save method, so the number text
                // reads back the same whatever the device culture is; for example, 1000 is always
                // stored as "1000".
                workOrderFilter.WorkOrderLimit = Int32.Parse(workOrderSection.GetValue(WORK_ORDER_LIMIT, workOrderFilter.WorkOrderLimit.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
                workOrderFilter.Priority.High = Boolean.Parse(workOrderSection.GetValue(WORK_ORDER_PRIORITY_HIGH, workOrderFilter.Priority.High.ToString()));
                workOrderFilter.Priority.Medium = Boolean.Parse(workOrderSection.GetValue(WORK_ORDER_PRIORITY_MEDIUM, workOrderFilter.Priority.Medium.ToString()));
                workOrderFilter.Priority.Low = Boolean.Parse(workOrderSection.GetValue(WORK_ORDER_PRIORITY_LOW, workOrderFilter.Priority.Low.ToString()));
                workOrderFilter.Status.NotStarted = Boolean.Parse(workOrderSection.GetValue(WORK_ORDER_STATUS_NOT_STARTED, workOrderFilter.Status.NotStarted.ToString()));
                workOrderFilter.Status.InProgress = Boolean.Parse(workOrderSection.GetValue(WORK_ORDER_STATUS_IN_PROGRESS, workOrderFilter.Status.InProgress.ToString()));
                workOrderFilter.Status.Completed = Boolean.Parse(workOrderSection.GetValue(WORK_ORDER_STATUS_COMPLETED, workOrderFilter.Status.Completed.ToString()));
                workOrderFilter.Status.Canceled = Boolean.Parse(workOrderSection.GetValue(WORK_ORDER_STATUS_CANCELED, workOrderFilter.Status.Canceled.ToString()));
            }
			catch (Exception ex)
			{
				TraceEx.WriteException(ex);
			}
		}

		/// <summary>
		/// Keys are written in the same order the loader reads them; Save runs only if every
		/// SetValue succeeds.
		/// </summary>
		public void SaveWorkOrderFilterSettings(WorkOrderFilter workOrderFilter)
		{
			try
			{
				TextStorageSection workOrderSection = m_configuration.GetSection(WORK_ORDER_SECTION);
				workOrderSection.SetValue(WORK_ORDER_ASSIGNED_TO, workOrderFilter.AssignedTo);
				workOrderSection.SetValue(WORK_ORDER_LIMIT, workOrderFilter.WorkOrderLimit.ToString(CultureInfo.InvariantCulture));
				workOrderSection.SetValue(WORK_ORDER_PRIORITY_HIGH, workOrderFilter.Priority.High.ToString());
				workOrderSection.SetValue(WORK_ORDER_PRIORITY_MEDIUM, workOrderFilter.Priority.Medium.ToString());
				workOrderSection.SetValue(WORK_ORDER_PRIORITY_LOW, workOrderFilter.Priority.Low.ToString());
				workOrderSection.SetValue(WORK_ORDER_STATUS_NOT_STARTED, workOrderFilter.Status.NotStarted.ToString());
				workOrderSection.SetValue(WORK_ORDER_STATUS_IN_PROGRESS, workOrderFilter.Status.InProgress.ToString());
				workOrderSection.SetValue(WORK_ORDER_STATUS_COMPLETED, workOrderFilter.Status.Completed.ToString());
				workOrderSection.SetValue(WORK_ORDER_STATUS_CANCELED, workOrderFilter.Status.Canceled.ToString());
				m_configuration.Save();
			}
			catch (Exception ex)
			{
				TraceEx.WriteException(ex);
			}
		}

		/// <summary>
		/// Unlike the other loaders, the two flags default to false rather than to the object's
		/// current values. Room GUIDs are appended to ReceiveRooms without clearing it, so calling
		/// this on a populated selection adds to the entries already there.
		/// </summary>
		public void LoadSyncSelectionSettings(SyncSelection syncSelection)
		{
			try
			{
				TextStorageSection synchronizeSection = m_configuration.GetSection(SYNCHRONIZE_SECTION);
				syncSelection.ReceiveWorkOrders = Boolean.Parse(synchronizeSection.GetValue(SYNCHRONIZE_WORK_ORDERS, false.ToString()));
				syncSelection.ReceiveProductCatalog = Boolean.Parse(synchronizeSection.GetValue(SYNCHRONIZE_PRODUCT_CATALOG, false.ToString()));
				string[] rooms = synchronizeSection.GetValueArray(SYNCHRONIZE_ROOMS, new String[0]);
				foreach(string room in rooms)
				{
					// new Guid(string) throws FormatException on malformed text; the rooms added
					// before it stay in the collection and the rest are skipped.
					syncSelection.ReceiveRooms.Add(new Guid(room));
				}
			}
			catch (Exception ex)
			{
				TraceEx.WriteException(ex);
			}
		}

		public void SaveSyncSelectionSettings(SyncSelection syncSelection)
		{
			try
			{
				// Guid.ToString's default format is the same text that the loader's Guid(string)
				// constructor parses back.
				List<String> rooms = new List<string>();
				foreach(Guid room in syncSelection.ReceiveRooms)
				{
					rooms.Add(room.ToString());
				}

				TextStorageSection synchronizeSection = m_configuration.GetSection(SYNCHRONIZE_SECTION);
				synchronizeSection.SetValue(SYNCHRONIZE_WORK_ORDERS, syncSelection.ReceiveWorkOrders.ToString());
				synchronizeSection.SetValue(SYNCHRONIZE_PRODUCT_CATALOG, syncSelection.ReceiveProductCatalog.ToString());
				// The array is stored in the enumeration order of ReceiveRooms; an empty selection
				// stores an empty array.
				synchronizeSection.SetValueArray(SYNCHRONIZE_ROOMS, rooms.ToArray());
				m_configuration.Save();
			}
			catch (Exception ex)
			{
				TraceEx.WriteException(ex);
			}
		}

		/// <summary>
		/// A missing key or unparsable text gives false.
		/// </summary>
		public bool LoadShowRacksOnlyFilterSetting()
		{
			bool showRacksOnly;

			try
			{
				TextStorageSection showRacksOnlySection = m_configuration.GetSection(FLOOR_EQUIPMENT_FILTER_SECTION);
				showRacksOnly = Boolean.Parse(showRacksOnlySection.GetValue(FLOOR_EQUIPMENT_SHOW_RACKS_ONLY, false.ToString()));
			}
			catch (Exception ex)
			{
				TraceEx.WriteException(ex);
				showRacksOnly = false;
			}

			return showRacksOnly;
		}

		public void SaveShowRacksOnlyFilterSetting(bool showRacksOnly)
		{
			try
			{
				TextStorageSection showRacksOnlySection = m_configuration.GetSection(FLOOR_EQUIPMENT_FILTER_SECTION);
				showRacksOnlySection.SetValue(FLOOR_EQUIPMENT_SHOW_RACKS_ONLY, showRacksOnly.ToString());
				m_configuration.Save();
			}
			catch (Exception ex)
			{
				TraceEx.WriteException(ex);
			}
		}

		/// <summary>
		/// A missing key gives true, but any exception while reading or parsing gives false.
		/// </summary>
		public bool LoadEnableAlarmNotificationSetting()
		{
			bool alarmNotification;
			
			try
			{
				TextStorageSection alarmNotificationSection = m_configuration.GetSection(ALARM_NOTIFICATION_SECTION);
				alarmNotification = Boolean.Parse(alarmNotificationSection.GetValue(ALARM_NOTIFICATION_ON, true.ToString()));
			}
			catch (Exception ex)
			{
				TraceEx.WriteException(ex);
				alarmNotification = false;
			}
			
			return alarmNotification;
		}

		public void SaveEnableAlarmNotificationSetting(bool notification)
		{
			try
			{
				TextStorageSection alarmNotificationSection = m_configuration.GetSection(ALARM_NOTIFICATION_SECTION);
				alarmNotificationSection.SetValue(ALARM_NOTIFICATION_ON, notification.ToString());
				m_configuration.Save();
			}
			catch (Exception ex)
			{
				TraceEx.WriteException(ex);
			}
		}

		/// <summary>
		/// Appends the stored GUIDs to the caller's collection without clearing it; a malformed
		/// entry stops the loop after the earlier items have been added.
		/// </summary>
		public void LoadCatalogQuickListSetting(ICollection<Guid> quickList)
		{
			try
			{
				TextStorageSection catalogQuickListSection = m_configuration.GetSection(QUICK_LIST_SECTION);
				string[] items = catalogQuickListSection.GetValueArray(QUICK_LIST_ITEMS, new String[0]);
				foreach(string item in items)
				{
					quickList.Add(new Guid(item));
				}
			}
			catch (Exception ex)
			{
				TraceEx.WriteException(ex);
			}
		}

		/// <summary>
		/// Items are saved in the collection's enumeration order, which is also the order the
		/// loader adds them back.
		/// </summary>
		public void SaveCatalogQuickListSetting(ICollection<Guid> quickList)
		{
			try
			{
				List<String> items = new List<String>();
				foreach(Guid item in quickList)
				{
					items.Add(item.ToString());
				}

				TextStorageSection catalogQuickListSection = m_configuration.GetSection(QUICK_LIST_SECTION);
				catalogQuickListSection.SetValueArray(QUICK_LIST_ITEMS, items.ToArray());
				m_configuration.Save();
			}
			catch (Exception ex)
			{
				TraceEx.WriteException(ex);
			}
		}

		/// <summary>
		/// Returns the stored port name, or an empty string when the key is absent or reading
		/// fails; a caller cannot tell these two cases apart.
		/// </summary>
		public string LoadBluetoothScannerSetting()
		{
			try
			{
				TextStorageSection bluetoothScannerSection = m_configuration.GetSection(BLUETOOTH_SCANNER_SECTION);
				return bluetoothScannerSection.GetValue(BLUETOOTH_SCANNER_PORT_NAME, string.Empty);
			}
			catch (Exception ex)
			{
				TraceEx.WriteException(ex);
				return string.Empty;
			}
		}

		/// <summary>
		/// portName is stored as given, with no check on its content.
		/// </summary>
		public void SaveBluetoothScannerSetting(string portName)
		{
			try
			{
				TextStorageSection bluetoothScannerSection = m_configuration.GetSection(BLUETOOTH_SCANNER_SECTION);
				bluetoothScannerSection.SetValue(BLUETOOTH_SCANNER_PORT_NAME, portName);
				m_configuration.Save();
			}
			catch (Exception ex)
			{
				TraceEx.WriteException(ex);
			}
		}
	}
}
