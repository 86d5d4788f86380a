/*
 * Checks model rules without a server. Adapter emits at run time a class that implements
 * IDataSourceAdapter and forwards every call, by method name and arguments, to a handler delegate.
 * LogOn passes such an adapter to ModelFacade.LogOn with a fixed identity. Rack, Server and Order
 * build fixed model objects that the tests vary by identifier, label, number, assignee or status.
 * Signals and errors are gathered in BlockingCollections and taken with a five-second timeout
 * rather than read at once.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Reflection.Emit;
using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.Model;
using Xunit;

namespace DALDARA.Mobile.Tests
{
	/// <summary>
	/// Model rules: identity, dispatched change events, the work order filter and the mapping of adapter failures.
	/// The tests log on to DataSource, which is static: tests that do so share the "DataSource" collection.
	/// </summary>
	[Collection("DataSource")]
	public class ModelTests
	{
		/// <summary>
		/// An IDataSourceAdapter built at run time whose calls go to a handler by method name.
		/// </summary>
		private static IDataSourceAdapter Adapter(Func<string, object[], object> handler)
		{
			// A new assembly name on every call lets each test emit its own adapter type, so
			// handlers never share a type.
			TypeBuilder type = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("ModelTestsAdapter" + Guid.NewGuid().ToString("N")), AssemblyBuilderAccess.Run)
				.DefineDynamicModule("Adapter").DefineType("Adapter", TypeAttributes.Public, typeof(object), new[] { typeof(IDataSourceAdapter) });
			// Public so that the handler can be set by reflection after creation; the emitted type
			// gets only the default constructor.
			FieldBuilder field = type.DefineField("Handler", handler.GetType(), FieldAttributes.Public);
			// One method is emitted per interface method and bound to it by DefineMethodOverride
			// below.
			foreach (MethodInfo method in typeof(IDataSourceAdapter).GetMethods())
			{
				Type[] parameters = method.GetParameters().Select(p => p.ParameterType).ToArray();
				// Virtual, Final and NewSlot give a sealed method that can fill the interface
				// slot.
				MethodBuilder body = type.DefineMethod(method.Name, MethodAttributes.Public | MethodAttributes.Virtual | MethodAttributes.Final | MethodAttributes.HideBySig | MethodAttributes.NewSlot, method.ReturnType, parameters);
				ILGenerator il = body.GetILGenerator();
				// The stack is built for handler.Invoke: the delegate from the field, the method
				// name, then an object array sized to the parameter count.
				il.Emit(OpCodes.Ldarg_0);
				il.Emit(OpCodes.Ldfld, field);
				il.Emit(OpCodes.Ldstr, method.Name);
				il.Emit(OpCodes.Ldc_I4, parameters.Length);
				il.Emit(OpCodes.Newarr, typeof(object));
				// Each argument is stored at its index. Dup keeps the array for the next store,
				// and Ldarg uses i + 1 because argument 0 is this. A by-ref argument is read
				// through its reference, and value types are boxed. For example,
				// GetRackEquipment(rack, list) gives args[0] as the rack and args[1] as the list.
				for (int i = 0; i < parameters.Length; ++i)
				{
					il.Emit(OpCodes.Dup);
					il.Emit(OpCodes.Ldc_I4, i);
					il.Emit(OpCodes.Ldarg, i + 1);
					if (parameters[i].IsByRef)
						il.Emit(OpCodes.Ldind_Ref);
					else if (parameters[i].IsValueType)
						il.Emit(OpCodes.Box, parameters[i]);
					il.Emit(OpCodes.Stelem_Ref);
				}
				il.Emit(OpCodes.Callvirt, handler.GetType().GetMethod("Invoke"));
				// A void method drops the handler's result. Otherwise Unbox_Any casts a reference
				// result, or unboxes a value result, to the declared return type.
				if (method.ReturnType == typeof(void))
					il.Emit(OpCodes.Pop);
				else
					il.Emit(OpCodes.Unbox_Any, method.ReturnType);
				il.Emit(OpCodes.Ret);
				type.DefineMethodOverride(body, method);
			}
			object adapter = Activator.CreateInstance(type.CreateType());
			// The handler goes in after creation, through the public field defined above.
			adapter.GetType().GetField("Handler").SetValue(adapter, handler);
			return (IDataSourceAdapter)adapter;
		}

		private static LogOnResult LogOn(Func<string, object[], object> handler)
		{
			Gui.Invoke(delegate { });
			// Every test logs on with the same fixed identity; only the handler decides what the
			// adapter answers.
			return ModelFacade.LogOn(new LogOnIdentity("127.0.0.1", "8080", "user", "pw", false), Adapter(handler));
		}

		private static FloorEquipment Rack(Guid id)
		{
			return new FloorEquipment(id, FloorEquipmentType.Rack, "R1", "B-R1", "", "Rack", "", "Row A", 1, "", "", 42);
		}

		private static RackEquipment Server(Guid id, string label)
		{
			return new RackEquipment(id, RackEquipmentPowerType.PowerConsumer, RackEquipmentType.RackEquipment, label, "", "", "", "", "1U", "", Guid.Empty,
				EquipmentStage.Existing, RackMountPosition.Front, 1, 1, PowerRedundancy.N, 1, null, null);
		}

		private static WorkOrder Order(int number, string assignedTo, WorkOrderStatus status)
		{
			return new WorkOrder(Guid.NewGuid(), number, assignedTo, "", "Move servers", new DateTime(2024, 5, 10), WorkOrderPriority.High, status);
		}

		[Fact]
		public void IdentifiableListMatchesFreshInstancesByIdentifier()
		{
			// fresh shares stored's identifier but carries a different label, so any match below
			// can only come from the identifier.
			RackEquipment stored = Server(Guid.NewGuid(), "a");
			RackEquipment fresh = Server(stored.Identifier, "b");
			IdentifiableList<RackEquipment> list = new IdentifiableList<RackEquipment> { Server(Guid.NewGuid(), "c"), stored };

			Assert.True(list.Contains(fresh));
			// Index 1, because stored sits behind the other server in the list.
			Assert.Equal(1, list.IndexOf(fresh));
			// Extract hands back the stored instance rather than fresh, and takes it out of the
			// list. Remove then finds nothing, and one item is left.
			Assert.Same(stored, list.Extract(fresh));
			Assert.False(list.Remove(fresh));
			Assert.Single(list);
		}

		[Fact]
		public void DispatchedRackEquipmentEventsUpdateTheCachedRackAndFireSignals()
		{
			Guid rackId = Guid.NewGuid();
			RackEquipment server = Server(Guid.NewGuid(), "server");
			// The handler answers LogOn with success and the ReadWrite role, and fills
			// GetRackEquipment for a rack with the one server. Every other call returns null.
			LogOn((name, args) =>
			{
				if (name == "GetRackEquipment" && args[0] is FloorEquipment)
					((ICollection<RackEquipment>)args[1]).Add(server);
				return name == "LogOn" ? new LogOnResult(true, UserRole.ReadWrite, "", "", "", true) : null;
			});
			FloorEquipment rack = Rack(rackId);
			// The rack is registered in the cache, because the events below carry separate rack
			// instances with the same identifier.
			IdentifiableRegistryCache.Add(rack);
			// The first read loads the server through the handler, so later events change a list
			// that is already filled.
			Assert.Single(rack.GetRackEquipment(null));

			RackEquipment added = Server(Guid.NewGuid(), "added");
			BlockingCollection<string> fired = new BlockingCollection<string>();
			using (rack.OnRackEquipmentAdded.Connect(r => fired.Add("added " + r.Label)))
			using (rack.OnRackEquipmentRemoved.Connect(r => fired.Add("removed " + r.Label)))
			using (server.OnUpdated.Connect(e => fired.Add("updated " + e.Label)))
			{
				// Every event carries fresh instances that share only their identifiers with the
				// rack and server cached here.
				MainDispatcher.Dispatch(new RackEquipmentAddedEvent(Rack(rackId), added));
				MainDispatcher.Dispatch(new RackEquipmentUpdatedEvent(Server(server.Identifier, "renamed")));
				MainDispatcher.Dispatch(new RackEquipmentRemovedEvent(Rack(rackId), Server(server.Identifier, "renamed")));

				string[] seen = new string[4];
				for (int i = 0; i < seen.Length; ++i)
					Assert.True(fired.TryTake(out seen[i], 5000));
				// Four signals in this order: the add, the server's update, the removal, then one
				// more update signal bearing the new label.
				Assert.Equal(new[] { "added added", "updated renamed", "removed renamed", "updated renamed" }, seen);
			}
			// Afterwards the rack holds only the added item, and the removed server object has
			// kept its new label.
			Assert.Equal(new[] { added }, rack.GetRackEquipment(null));
			Assert.Equal("renamed", server.DisplayName);
		}

		[Fact]
		public void WorkOrderFilterStatusesDefaultToOpenOrdersAndNoneSelectedMeansAll()
		{
			WorkOrderFilter filter = new WorkOrderFilter();
			// A new filter includes orders that are not started or in progress, and excludes
			// completed ones.
			Assert.True(filter.WorkOrderIncluded(Order(1, "ann", WorkOrderStatus.InProgress)));
			Assert.False(filter.WorkOrderIncluded(Order(1, "ann", WorkOrderStatus.Completed)));

			// Clearing both default statuses leaves none selected, which counts as all, so a
			// completed order passes.
			filter.Status.NotStarted = false;
			filter.Status.InProgress = false;
			Assert.True(filter.WorkOrderIncluded(Order(1, "ann", WorkOrderStatus.Completed)));
		}

		[Fact]
		public void WorkOrderFilterNeedsEveryEnabledCriterion()
		{
			WorkOrderFilter filter = new WorkOrderFilter();
			filter.AssignedTo = "ann";
			filter.OrderNumber.Enabled = true;
			filter.OrderNumber.StartOrderNumber = 10;
			filter.OrderNumber.EndOrderNumber = 20;
			filter.Date.Enabled = true;
			filter.Date.StartDate = new DateTime(2024, 5, 1);
			filter.Date.EndDate = new DateTime(2024, 5, 10);

			// Number 20 is the range's end and the order's date equals the end date, so both
			// bounds are inclusive. joann contains ann, so the assignee passes.
			Assert.True(filter.WorkOrderIncluded(Order(20, "joann", WorkOrderStatus.NotStarted)));
			// Ann fails where joann passed, so the assignee is matched as a case-sensitive
			// substring.
			Assert.False(filter.WorkOrderIncluded(Order(20, "Ann", WorkOrderStatus.NotStarted)));
			Assert.False(filter.WorkOrderIncluded(Order(21, "ann", WorkOrderStatus.NotStarted)));
			filter.Date.EndDate = new DateTime(2024, 5, 9);
			// Moving the end one day earlier excludes an order that passes every other criterion,
			// so each enabled criterion is needed.
			Assert.False(filter.WorkOrderIncluded(Order(20, "ann", WorkOrderStatus.NotStarted)));
		}

		/// <summary>
		/// Pairs each exception thrown by the adapter's LogOn with the status expected on
		/// DataSource.OnDataError. The two database errors are told apart by native error number,
		/// and the DataSourceException carries its own status.
		/// </summary>
		public static IEnumerable<object[]> Failures()
		{
			yield return new object[] { new SqlCeException("The password does not match", 25028, null), DataSourceStatus.UnauthorizedUser };
			yield return new object[] { new SqlCeException("The database file cannot be found", 25046, null), DataSourceStatus.DatabaseError };
			yield return new object[] { new DataSourceException("not in local database", DataSourceStatus.MissingData), DataSourceStatus.MissingData };
			yield return new object[] { new WebException("timed out", WebExceptionStatus.Timeout), DataSourceStatus.NetworkTimeout };
		}

		[Theory]
		[MemberData(nameof(Failures))]
		public void LogOnFailuresOfTheAdapterMapToDataSourceStatus(Exception failure, DataSourceStatus expected)
		{
			BlockingCollection<DataSourceStatus> errors = new BlockingCollection<DataSourceStatus>();
			using (DataSource.OnDataError.Connect(errors.Add))
			{
				// Only LogOn throws. The failure must come back as an unsuccessful result instead
				// of an exception, with the status sent on OnDataError.
				LogOnResult result = LogOn((name, args) => { if (name == "LogOn") throw failure; return null; });

				Assert.False(result.Success);
				DataSourceStatus status;
				Assert.True(errors.TryTake(out status, 5000));
				Assert.Equal(expected, status);
			}
		}
	}
}
