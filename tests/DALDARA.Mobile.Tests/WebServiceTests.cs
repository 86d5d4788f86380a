/*
 * Checks the web-service conversions without a server. Every value of five enums must survive
 * encoding and decoding. A work order value object and a move task convert to model objects and
 * back. WebTools.GetUserRole derives the role from permission names. UserWith builds a user with
 * one role that holds one named permission.
 */
using System;
using DALDARA.Mobile.Model;
using DALDARA.Mobile.WebService;
using Xunit;

namespace DALDARA.Mobile.Tests
{
	/// <summary>
	/// Web service part: encoding and value-object conversion against the decoder, and the log-on permission rule.
	/// </summary>
	public class WebServiceTests
	{
		[Fact]
		public void EncodedValuesDecodeUnchanged()
		{
			// Enum.GetValues yields every defined member, so any member without a round trip fails
			// here.
			foreach (PowerRedundancy value in Enum.GetValues(typeof(PowerRedundancy)))
			{
				Assert.Equal(value, WebServiceDecoder.GetPowerRedundancy(WebServiceEncoder.GetPowerRedundancy(value)));
			}
			foreach (RackMountPosition value in Enum.GetValues(typeof(RackMountPosition)))
			{
				Assert.Equal(value, WebServiceDecoder.GetRackMountPosition(WebServiceEncoder.GetRackMountPosition(value)));
			}
			foreach (PowerPhase value in Enum.GetValues(typeof(PowerPhase)))
			{
				Assert.Equal(value, WebServiceDecoder.GetPowerPhase(WebServiceEncoder.GetPowerPhase(value)));
			}
			foreach (WorkOrderStatus value in Enum.GetValues(typeof(WorkOrderStatus)))
			{
				Assert.Equal(value, ConvertFromWebServiceVO.ConvertWorkOrderStatus(ConvertToWebServiceVO.ConvertWorkOrderStatus(value)));
			}
			foreach (WorkOrderTaskStatus value in Enum.GetValues(typeof(WorkOrderTaskStatus)))
			{
				Assert.Equal(value, ConvertFromWebServiceVO.ConvertWorkOrderTaskStatus(ConvertToWebServiceVO.ConvertWorkOrderTaskStatus(value)));
			}
		}

		[Fact]
		public void WorkOrderValueObjectConvertsToModelWorkOrderWithTasks()
		{
			Guid guid = Guid.NewGuid();
			Guid source = Guid.NewGuid();
			DALDARA.Mobile.WebService.WorkOrder vo = new DALDARA.Mobile.WebService.WorkOrder();
			vo.guid = guid.ToString();
			vo.orderNumber = 7;
			// A bare line feed in the value object becomes CRLF in the model, and turns back into
			// a bare line feed on the way out.
			vo.comment = "a\nb";
			// Priority 3 converts to High.
			vo.priority = 3;
			vo.status = ConvertToWebServiceVO.ConvertWorkOrderStatus(WorkOrderStatus.InProgress);
			WorkOrderMoveTask task = new WorkOrderMoveTask();
			task.guid = Guid.NewGuid().ToString();
			task.status = ConvertToWebServiceVO.ConvertWorkOrderTaskStatus(WorkOrderTaskStatus.Completed);
			task.sourceItemUUID = source.ToString();

			DALDARA.Mobile.Model.WorkOrder workOrder = ConvertFromWebServiceVO.ConvertWorkOrder(vo);
			DALDARA.Mobile.Model.WorkOrderTask modelTask = ConvertFromWebServiceVO.ConvertWorkOrderTask(task);

			Assert.Equal(guid, workOrder.Identifier);
			Assert.Equal(7, workOrder.OrderNumber);
			Assert.Equal("a\r\nb", workOrder.Comment);
			Assert.Equal(WorkOrderPriority.High, workOrder.Priority);
			Assert.Equal(WorkOrderStatus.InProgress, workOrder.Status);
			Assert.Equal(WorkOrderTaskType.MoveTask, modelTask.TaskType);
			Assert.Equal(WorkOrderTaskStatus.Completed, modelTask.Status);
			Assert.Equal(source, modelTask.SourceItemIdentifier);

			// The conversion back takes the new status as an argument. statusSpecified must be set
			// so that the status is serialized, and the task keeps its move-task type.
			DALDARA.Mobile.WebService.WorkOrder update = ConvertToWebServiceVO.ConvertWorkOrder(workOrder, workOrder.Comment, WorkOrderStatus.Canceled);
			DALDARA.Mobile.WebService.WorkOrderTask taskUpdate = ConvertToWebServiceVO.ConvertWorkOrderTask(modelTask, WorkOrderTaskStatus.Canceled);
			Assert.Equal("a\nb", update.comment);
			Assert.True(update.statusSpecified && taskUpdate.statusSpecified);
			Assert.IsType<WorkOrderMoveTask>(taskUpdate);
			Assert.Equal(WorkOrderTaskStatus.Canceled, ConvertFromWebServiceVO.ConvertWorkOrderTask(taskUpdate).Status);
		}

		[Fact]
		public void UserRoleComesFromPermissions()
		{
			UserRole role;
			// A null user, or one with neither the read-only nor the read-write permission, gives
			// false. Each of those two permissions gives its matching role.
			Assert.False(WebTools.GetUserRole(null, out role));
			Assert.False(WebTools.GetUserRole(UserWith("PERM_OTHER"), out role));
			Assert.True(WebTools.GetUserRole(UserWith("PERM_SMA_READONLY"), out role));
			Assert.Equal(UserRole.ReadOnly, role);
			Assert.True(WebTools.GetUserRole(UserWith("PERM_SMA_READWRITE"), out role));
			Assert.Equal(UserRole.ReadWrite, role);
		}

		private static User UserWith(string permissionName)
		{
			Permission permission = new Permission();
			permission.name = permissionName;
			Role role = new Role();
			role.permissions = new Permission[] { permission };
			User user = new User();
			user.roles = new Role[] { role };
			return user;
		}
	}
}
