/*
 * Maps Model work orders, tasks and filter settings onto the wire value objects: enum values
 * become fixed integer codes, dates become epoch milliseconds and comments get LF line ends. The
 * filter conversion reuses the status and priority switches, so filters and stored records use the
 * same numbers. The task conversion picks a subclass per task type, which the base value object
 * lists for the XML serializer. All methods are static and keep no state.
 */
using System;
using System.Collections.Generic;
using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.Model;

namespace DALDARA.Mobile.WebService
{
	/// <summary>
	/// Turns Model objects into the value objects the web services take; the inverse of ConvertFromWebServiceVO.
	/// </summary>
	public static class ConvertToWebServiceVO
	{
		/// <summary>
		/// Milliseconds since 1970 UTC, as the server counts dates.
		/// </summary>
		private static long ConvertDate(DateTime dateTime)
		{
			DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
			// Unspecified and Local kinds are read as local time, and Utc values pass unchanged.
			// The cast drops fractional milliseconds. Example: 1970-01-02 00:00 UTC gives
			// 86,400,000.
			return (long)(TimeZone.CurrentTimeZone.ToUniversalTime(dateTime) - epoch).TotalMilliseconds;
		}

		/// <summary>
		/// Medium and any unlisted value fall to 2, so the codes run 1 for low, 2 for medium and 3
		/// for high.
		/// </summary>
		private static int ConvertWorkOrderPriority(WorkOrderPriority priority)
		{
			switch (priority)
			{
				case WorkOrderPriority.Low:
					return 1;
				case WorkOrderPriority.High:
					return 3;
				default:
					return 2;
			}
		}

		/// <summary>
		/// An unknown value is traced and sent as 0, the same code as NotStarted, instead of
		/// throwing.
		/// </summary>
		public static int ConvertWorkOrderStatus(WorkOrderStatus status)
		{
			switch (status)
			{
				case WorkOrderStatus.NotStarted:
					return 0;
				case WorkOrderStatus.InProgress:
					return 1;
				case WorkOrderStatus.Completed:
					return 2;
				case WorkOrderStatus.Canceled:
					return 3;
				default:
					TraceEx.WriteLine("Work order status out of range");
					return 0;
			}
		}

		public static int ConvertWorkOrderTaskStatus(WorkOrderTaskStatus status)
		{
			switch (status)
			{
				case WorkOrderTaskStatus.NotStarted:
					return 0;
				case WorkOrderTaskStatus.InProgress:
					return 1;
				case WorkOrderTaskStatus.Completed:
					return 2;
				case WorkOrderTaskStatus.Canceled:
					return 3;
				default:
					TraceEx.WriteLine("Work order task status out of range");
					return 0;
			}
		}

		public static IFilterData ConvertWorkOrderFilter(WorkOrderFilter workOrderFilter)
		{
			IFilterData filterData = new IFilterData();
			filterData.limit = workOrderFilter.WorkOrderLimit;
			filterData.assignedTo = workOrderFilter.AssignedTo;
			filterData.summary = workOrderFilter.Summary;

			// Only checked boxes add codes, so with none checked the array is empty rather than
			// null. Example: NotStarted and Completed checked gives {0, 2}.
			List<int> statuses = new List<int>();
			if (workOrderFilter.Status.NotStarted) statuses.Add(ConvertWorkOrderStatus(WorkOrderStatus.NotStarted));
			if (workOrderFilter.Status.InProgress) statuses.Add(ConvertWorkOrderStatus(WorkOrderStatus.InProgress));
			if (workOrderFilter.Status.Completed) statuses.Add(ConvertWorkOrderStatus(WorkOrderStatus.Completed));
			if (workOrderFilter.Status.Canceled) statuses.Add(ConvertWorkOrderStatus(WorkOrderStatus.Canceled));
			filterData.statuses = statuses.ToArray();

			List<int> priorities = new List<int>();
			// The checks run from high to low, so all three checked gives {3, 2, 1}.
			if (workOrderFilter.Priority.High) priorities.Add(ConvertWorkOrderPriority(WorkOrderPriority.High));
			if (workOrderFilter.Priority.Medium) priorities.Add(ConvertWorkOrderPriority(WorkOrderPriority.Medium));
			if (workOrderFilter.Priority.Low) priorities.Add(ConvertWorkOrderPriority(WorkOrderPriority.Low));
			filterData.priorities = priorities.ToArray();

			filterData.dateEnabled = workOrderFilter.Date.Enabled;
			// Both dates are converted even when the date filter is off, so these fields always
			// carry a value and the enabled flag travels beside them.
			filterData.startDate = ConvertDate(workOrderFilter.Date.StartDate);
			filterData.endDate = ConvertDate(workOrderFilter.Date.EndDate);

			filterData.orderNumberEnabled = workOrderFilter.OrderNumber.Enabled;
			filterData.startOrderNumber = workOrderFilter.OrderNumber.StartOrderNumber;
			filterData.endOrderNumber = workOrderFilter.OrderNumber.EndOrderNumber;

			return filterData;
		}

		/// <summary>
		/// The work order as its identifier with the comment and status to store.
		/// </summary>
		public static WorkOrder ConvertWorkOrder(DALDARA.Mobile.Model.WorkOrder workOrder, string comment, WorkOrderStatus status)
		{
			WorkOrder result = new WorkOrder();
			result.guid = workOrder.Identifier.ToString();
			// A null comment is sent as an empty string, and CRLF becomes LF, so "a\r\nb" is sent
			// as "a\nb".
			result.comment = comment != null ? comment.Replace("\r\n", "\n") : "";
			result.status = ConvertWorkOrderStatus(status);
			// XmlSerializer writes the value-type status element only when its Specified flag is
			// true.
			result.statusSpecified = true;
			return result;
		}

		/// <summary>
		/// The task as its identifier and the status to store, in the value object class of its task type.
		/// </summary>
		public static WorkOrderTask ConvertWorkOrderTask(DALDARA.Mobile.Model.WorkOrderTask workOrderTask, WorkOrderTaskStatus status)
		{
			WorkOrderTask result;
			switch (workOrderTask.TaskType)
			{
				case WorkOrderTaskType.AddTask:
					result = new WorkOrderAddTask();
					break;
				case WorkOrderTaskType.ConnectCableTask:
					result = new WorkOrderConnectCableTask();
					break;
				case WorkOrderTaskType.DisconnectCableTask:
					result = new WorkOrderDisconnectCableTask();
					break;
				case WorkOrderTaskType.MoveTask:
					result = new WorkOrderMoveTask();
					break;
				case WorkOrderTaskType.RemoveTask:
					result = new WorkOrderRemoveTask();
					break;
				case WorkOrderTaskType.SystemTask:
					result = new WorkOrderSystemTask();
					break;
				case WorkOrderTaskType.UserTask:
					result = new WorkOrderUserTask();
					break;
				// An unlisted task type falls back to the base task class.
				default:
					result = new WorkOrderTask();
					break;
			}
			// Only the identifier and status are filled in, and every other field keeps its
			// default.
			result.guid = workOrderTask.Identifier.ToString();
			result.status = ConvertWorkOrderTaskStatus(status);
			result.statusSpecified = true;
			return result;
		}
	}
}
