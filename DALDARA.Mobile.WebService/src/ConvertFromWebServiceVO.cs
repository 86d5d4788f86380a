/*
 * Turns value objects received from the web service into the app's model objects and enums.
 * Integer and string codes go through small switch mappers. On an unknown code each mapper logs
 * through TraceEx and returns a fallback. Optional fields that are absent get a default, and
 * absent strings become empty rather than null. ConvertWorkOrder, ConvertWorkOrderTask and
 * ConvertAlarm call these mappers and ConvertDate field by field, then pass the results to the
 * model constructors. The class holds no state, so its methods can be called in any order.
 */
using System;
using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.Model;

namespace DALDARA.Mobile.WebService
{
	public static class ConvertFromWebServiceVO
	{
		/// <summary>
		/// Reads the value as milliseconds since the Unix epoch in UTC and returns it shifted into
		/// the device's current local time zone; for example 86400000 adds exactly one day to the
		/// epoch before the shift, and negative values land before the epoch.
		/// </summary>
		public static DateTime ConvertDate(long date)
		{
			DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
			return TimeZone.CurrentTimeZone.ToLocalTime(dateTime.AddMilliseconds(date));
		}

		/// <summary>
		/// Codes 1 to 3 map to Low, Medium and High; any other code, including 0, is logged and
		/// treated as Medium, the same value ConvertWorkOrder uses when the priority is absent.
		/// </summary>
		public static WorkOrderPriority ConvertWorkOrderPriority(int priority)
		{
			switch (priority)
			{
				case 1:
					return WorkOrderPriority.Low;
				case 2:
					return WorkOrderPriority.Medium;
				case 3:
					return WorkOrderPriority.High;
				default:
					TraceEx.WriteLine("Priority out of range");
					return WorkOrderPriority.Medium;
			}
		}

		/// <summary>
		/// Codes 0 to 3 map in order to NotStarted, InProgress, Completed and Canceled; an unknown
		/// code is logged and becomes NotStarted. ConvertWorkOrderTaskStatus uses the same
		/// numbering for tasks.
		/// </summary>
		public static WorkOrderStatus ConvertWorkOrderStatus(int status)
		{
			switch(status)
			{
				case 0:
					return WorkOrderStatus.NotStarted;
				case 1:
					return WorkOrderStatus.InProgress;
				case 2:
					return WorkOrderStatus.Completed;
				case 3:
					return WorkOrderStatus.Canceled;
				default:
					TraceEx.WriteLine("Work order status out of range");
					return WorkOrderStatus.NotStarted;
			}
		}

		public static WorkOrderTaskStatus ConvertWorkOrderTaskStatus(int status)
		{
			switch(status)
			{
				case 0:
					return WorkOrderTaskStatus.NotStarted;
				case 1:
					return WorkOrderTaskStatus.InProgress;
				case 2:
					return WorkOrderTaskStatus.Completed;
				case 3:
					return WorkOrderTaskStatus.Canceled;
				default:
					TraceEx.WriteLine("Work order task status out of range");
					return WorkOrderTaskStatus.NotStarted;
			}
		}

		/// <summary>
		/// The guid string is required: new Guid throws on null or on text that is not a GUID.
		/// Every other field is optional and falls back to 0, an empty string, the current local
		/// time, Medium or NotStarted.
		/// </summary>
		public static DALDARA.Mobile.Model.WorkOrder ConvertWorkOrder(WorkOrder workOrder)
		{
			Guid guid = new Guid(workOrder.guid);
			int orderNumber = workOrder.orderNumber != null ? workOrder.orderNumber.Value : 0;
			string assignedTo = workOrder.assignedTo != null ? workOrder.assignedTo : "";
			// Each bare LF becomes CRLF, so "a\nb" is stored as "a\r\nb".
			string comment = workOrder.comment != null ? workOrder.comment.Replace("\n", "\r\n") : "";
			string summary = workOrder.summary != null ? workOrder.summary : "";
			DateTime neededByDate = workOrder.neededByDate != null ? ConvertDate(workOrder.neededByDate.Value) : DateTime.Now;
			WorkOrderPriority priority = workOrder.priority != null ? ConvertWorkOrderPriority(workOrder.priority.Value) : WorkOrderPriority.Medium;
			WorkOrderStatus status = workOrder.status != null ? ConvertWorkOrderStatus(workOrder.status.Value) : WorkOrderStatus.NotStarted;

			return new DALDARA.Mobile.Model.WorkOrder(guid, orderNumber, assignedTo, comment, summary, neededByDate, priority, status);
		}

		/// <summary>
		/// Finds the concrete task subtype with a series of type tests and copies only the fields
		/// that subtype carries. Every other field keeps the default set below. The guid must be a
		/// valid GUID string, and so must any item UUID that is present.
		/// </summary>
		public static DALDARA.Mobile.Model.WorkOrderTask ConvertWorkOrderTask(WorkOrderTask workOrderTask)
		{
			Guid guid = new Guid(workOrderTask.guid);
			int orderNumber = workOrderTask.orderNumber != null ? workOrderTask.orderNumber.Value : 0;
			WorkOrderTaskStatus status = workOrderTask.status != null ? ConvertWorkOrderTaskStatus(workOrderTask.status.Value) : WorkOrderTaskStatus.NotStarted;

			// These defaults apply to any field the matched subtype does not supply, and to every
			// field when no subtype matches.
			WorkOrderTaskType workOrderTaskType = WorkOrderTaskType.UnknownTask;
			string equipmentName = "";
			string sourceItemName = "";
			Guid sourceItemUUID = Guid.Empty;
			string destinationItemName = "";
			Guid destinationItemUUID = Guid.Empty;
			PowerPhase powerPhase = PowerPhase.L1_L2_L3;
			string text = "";

			// The type tests are not chained with else, so if an object matched more than one, the
			// last matching block would set the task type and overwrite the fields it assigns.
			WorkOrderAddTask workOrderAddTask = workOrderTask as WorkOrderAddTask;
			if (workOrderAddTask != null)
			{
				workOrderTaskType = WorkOrderTaskType.AddTask;
				equipmentName = workOrderAddTask.equipmentName != null ? workOrderAddTask.equipmentName : "";
				// For an add task the new item goes into the destination slots, and the source
				// slots stay empty.
				destinationItemName = workOrderAddTask.newItemName != null ? workOrderAddTask.newItemName : "";
				destinationItemUUID = workOrderAddTask.newItemUUID != null ? new Guid(workOrderAddTask.newItemUUID) : Guid.Empty;
			}

			WorkOrderConnectCableTask workOrderConnectCableTask = workOrderTask as WorkOrderConnectCableTask;
			if (workOrderConnectCableTask != null)
			{
				workOrderTaskType = WorkOrderTaskType.ConnectCableTask;
				equipmentName = workOrderConnectCableTask.equipmentName != null ? workOrderConnectCableTask.equipmentName : "";
				sourceItemName = workOrderConnectCableTask.cableSourceItemName != null ? workOrderConnectCableTask.cableSourceItemName : "";
				sourceItemUUID = workOrderConnectCableTask.cableSourceItemUUID != null ? new Guid(workOrderConnectCableTask.cableSourceItemUUID) : Guid.Empty;
				destinationItemName = workOrderConnectCableTask.cableDestinationItemName != null ? workOrderConnectCableTask.cableDestinationItemName : "";
				destinationItemUUID = workOrderConnectCableTask.cableDestinationItemUUID != null ? new Guid(workOrderConnectCableTask.cableDestinationItemUUID) : Guid.Empty;
				// Only connect-cable tasks carry a power phase; every other task keeps L1_L2_L3.
				powerPhase = ConvertPowerPhase(workOrderConnectCableTask.powerPhase);
			}

			WorkOrderDisconnectCableTask workOrderDisconnectCableTask = workOrderTask as WorkOrderDisconnectCableTask;
			if (workOrderDisconnectCableTask != null)
			{
				// A disconnect task contributes only its type; equipment, items and text all stay
				// at their defaults.
				workOrderTaskType = WorkOrderTaskType.DisconnectCableTask;
			}

			WorkOrderMoveTask workOrderMoveTask = workOrderTask as WorkOrderMoveTask;
			if (workOrderMoveTask != null)
			{
				workOrderTaskType = WorkOrderTaskType.MoveTask;
				equipmentName = workOrderMoveTask.equipmentName != null ? workOrderMoveTask.equipmentName : "";
				sourceItemName = workOrderMoveTask.sourceItemName != null ? workOrderMoveTask.sourceItemName : "";
				sourceItemUUID = workOrderMoveTask.sourceItemUUID != null ? new Guid(workOrderMoveTask.sourceItemUUID) : Guid.Empty;
				destinationItemName = workOrderMoveTask.destinationItemName != null ? workOrderMoveTask.destinationItemName : "";
				destinationItemUUID = workOrderMoveTask.destinationItemUUID != null ? new Guid(workOrderMoveTask.destinationItemUUID) : Guid.Empty;
			}

			WorkOrderRemoveTask workOrderRemoveTask = workOrderTask as WorkOrderRemoveTask;
			if (workOrderRemoveTask != null)
			{
				workOrderTaskType = WorkOrderTaskType.RemoveTask;
				equipmentName = workOrderRemoveTask.equipmentName != null ? workOrderRemoveTask.equipmentName : "";
				// A remove task stores the removed item in the source slots and leaves the
				// destination empty.
				sourceItemName = workOrderRemoveTask.removeItemName != null ? workOrderRemoveTask.removeItemName : "";
				sourceItemUUID = workOrderRemoveTask.removeItemUUID != null ? new Guid(workOrderRemoveTask.removeItemUUID) : Guid.Empty;
			}

			WorkOrderSystemTask workOrderSystemTask = workOrderTask as WorkOrderSystemTask;
			if (workOrderSystemTask != null)
			{
				workOrderTaskType = WorkOrderTaskType.SystemTask;
				// System and user tasks carry free text only, with no equipment or item fields.
				text = workOrderSystemTask.text != null ? workOrderSystemTask.text : "";
			}

			WorkOrderUserTask workOrderUserTask = workOrderTask as WorkOrderUserTask;
			if (workOrderUserTask != null)
			{
				workOrderTaskType = WorkOrderTaskType.UserTask;
				text = workOrderUserTask.text != null ? workOrderUserTask.text : "";
			}

			// An unmatched task is still built and returned with type UnknownTask; it is logged,
			// not rejected.
			if (workOrderTaskType == WorkOrderTaskType.UnknownTask)
			{
				TraceEx.WriteLine("Invalid or unknown work order task recieved from server");
			}

			return new DALDARA.Mobile.Model.WorkOrderTask(guid, workOrderTaskType, orderNumber, status, equipmentName, sourceItemName, sourceItemUUID, destinationItemName, destinationItemUUID, powerPhase, text);
		}

		/// <summary>
		/// Matching is exact and case-sensitive, so "l1" or " L1" do not match. A null or
		/// unrecognised string is logged and returns None. An empty string also returns None, but
		/// without a log entry.
		/// </summary>
		public static PowerPhase ConvertPowerPhase(string powerPhase)
		{
			if (powerPhase != null)
			{
				switch (powerPhase)
				{
					case "L1":
						return PowerPhase.L1;
					case "L2":
						return PowerPhase.L2;
					case "L3":
						return PowerPhase.L3;
					case "L1_L2":
						return PowerPhase.L1_L2;
					case "L1_L3":
						return PowerPhase.L1_L3;
					case "L2_L3":
						return PowerPhase.L2_L3;
					case "L1_L2_L3":
						return PowerPhase.L1_L2_L3;

					// NOTE: getting empty string sometimes and we don't know why.
					case "":
						return PowerPhase.None;
				}
			}
			TraceEx.WriteLine("Unknown power phase");
			return PowerPhase.None;
		}

		public static AlarmState ConvertAlarmState(int alarmState)
		{
			switch (alarmState)
			{
				case 0:
					return AlarmState.Active;
				case 1:
					return AlarmState.Resolved;
				default:
					TraceEx.WriteLine("Unknown alarm state");
					return AlarmState.Active;
			}
		}

		/// <summary>
		/// Codes 0 to 4 map in order to Error, Failure, Critical, Warning and Informational; an
		/// unknown code is logged and becomes Error, matching the default ConvertAlarm uses when
		/// severity is absent.
		/// </summary>
		public static AlarmSeverity ConvertAlarmSeverity(int alarmSeverity)
		{
			switch (alarmSeverity)
			{
				case 0:
					return AlarmSeverity.Error;
				case 1:
					return AlarmSeverity.Failure;
				case 2:
					return AlarmSeverity.Critical;
				case 3:
					return AlarmSeverity.Warning;
				case 4:
					return AlarmSeverity.Informational;
				default:
					TraceEx.WriteLine("Unknown alarm severity");
					return AlarmSeverity.Error;
			}
		}

		/// <summary>
		/// Code 3 maps to None, but an unknown code falls back to RackEquipmentContainer, which is
		/// also the default ConvertAlarm uses when the type is absent.
		/// </summary>
		public static AlarmEquipmentType ConvertEquipmentType(int equipmentType)
		{
			switch (equipmentType)
			{
				case 0:
					return AlarmEquipmentType.RackEquipmentContainer;
				case 1:
					return AlarmEquipmentType.RackEquipment;
				case 2:
					return AlarmEquipmentType.FloorEquipment;
				case 3:
					return AlarmEquipmentType.None;
				default:
					TraceEx.WriteLine("Unknown Equipment Type");
					return AlarmEquipmentType.RackEquipmentContainer;
			}
		}

		/// <summary>
		/// alarmId is passed through unchanged and may be null. The other fields fall back to
		/// Active, Error, the current local time, empty strings or Guid.Empty. A missing
		/// resolvedTime becomes DateTime.MinValue. A present equipmentId must be a valid GUID
		/// string, or new Guid throws.
		/// </summary>
		public static Alarm ConvertAlarm(AlarmVO alarm)
		{
			string alarmId = alarm.alarmId;
			AlarmState alarmState = alarm.alarmState != null ? ConvertAlarmState(alarm.alarmState.Value) : AlarmState.Active;
			AlarmSeverity alarmSeverity = alarm.alarmSeverity != null ? ConvertAlarmSeverity(alarm.alarmSeverity.Value) : AlarmSeverity.Error;
			DateTime activeTime = alarm.activeTime != null ? ConvertDate(alarm.activeTime.Value) : DateTime.Now;
			DateTime resolvedTime = alarm.resolvedTime != null ? ConvertDate(alarm.resolvedTime.Value) : DateTime.MinValue;
			string description = alarm.description != null ? alarm.description : "";
			string recommendedAction = alarm.recommendedAction != null ? alarm.recommendedAction : "";
			string sensorID = alarm.sensorID != null ? alarm.sensorID : "";
			string deviceId = alarm.deviceId != null ? alarm.deviceId : "";
			AlarmEquipmentType equipmentIdType = alarm.equipmentIdType != null ? ConvertEquipmentType(alarm.equipmentIdType.Value) : AlarmEquipmentType.RackEquipmentContainer;
			Guid equipmentId = alarm.equipmentId != null ? new Guid(alarm.equipmentId) : Guid.Empty;

			return new Alarm(alarmId, alarmState, alarmSeverity, activeTime, resolvedTime, description, recommendedAction, sensorID, deviceId, equipmentIdType, equipmentId);
		}
	}
}
