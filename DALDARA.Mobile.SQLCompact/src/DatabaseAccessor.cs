/*
 * LogOn must run first: it opens the connection and creates the SQLCommandFactory that every other
 * method uses, and LogOff disposes both. Reads give a factory command and a RowReader lambda to
 * ReadAll, which maps each row by column position into a model object; First and AddAll shape the
 * result. Writes build a new model object holding the changed fields, execute the matching
 * command, then queue events. Rack equipment and blade enclosures sit in separate tables, so
 * IsContainer and GetParentIdentifiers probe both. A location travels as a three-Guid array:
 * parent, room, floor equipment.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Globalization;

using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.Model;

namespace DALDARA.Mobile.SQLCompact
{
	/// <summary>
	/// The local database behind SQLCompactAdapter: reads model objects through SQLCommandFactory
	/// and writes local changes. Each change queues (MainDispatcher.AddPending) the model events
	/// the server's listener would deliver online; the adapter dispatches or clears them.
	/// </summary>
	internal class DatabaseAccessor
	{
		/// <summary>
		/// Maps the reader's current row to one T; ReadAll calls it once per row.
		/// </summary>
		private delegate T RowReader<T>(SqlCeDataReader reader);

		private string m_databaseName;
		/// <summary>
		/// Null before LogOn and after LogOff.
		/// </summary>
		private SqlCeConnection m_connection;
		/// <summary>
		/// Non-null only between BeginTransaction and CommitTransaction or RollbackTransaction;
		/// m_commands.Transaction is kept equal to it.
		/// </summary>
		private SqlCeTransaction m_transaction;
		private SQLCommandFactory m_commands;

		/// <summary>
		/// Uses the default file from SQLCompactFiles.DatabaseFile.
		/// </summary>
		public DatabaseAccessor()
			: this(SQLCompactFiles.DatabaseFile)
		{
		}

		public DatabaseAccessor(string databaseName)
		{
			m_databaseName = databaseName;
		}

		#region Log on, transactions

		/// <summary>
		/// Opens the database with the user's password (a wrong one throws SqlCeException 25028)
		/// and checks the stored synchronization info against the server, port and user
		/// </summary>
		public LogOnResult LogOn(LogOnIdentity logOnIdentity)
		{
			// A repeated LogOn first rolls back any open transaction and disposes the earlier
			// connection and commands.
			LogOff();
			m_connection = new SqlCeConnection(SQLCompactFiles.ConnectionString(m_databaseName, logOnIdentity.Password));
			try
			{
				m_connection.Open();
				m_commands = new SQLCommandFactory(m_connection);
				// Each row becomes seven strings. Column 3 is a byte written as invariant-culture
				// text so that all fields fit one array; it is parsed back to int and cast to
				// UserRole when the result is built.
				List<string[]> rows = ReadAll(m_commands.SelectSyncronizeInfo(), r => new string[] {
					r.GetString(0), r.GetString(1), r.GetString(2), r.GetByte(3).ToString(CultureInfo.InvariantCulture), r.GetString(4), r.GetString(5), r.GetString(6) });
				if (rows.Count == 0)
					throw new DataSourceException("Local database holds no synchronization info.", DataSourceStatus.MissingData);
				// Only the first synchronization row is used.
				string[] info = rows[0];
				// The server name is compared ordinally ignoring case; the port and the user name
				// must match exactly.
				if (!string.Equals(info[0], logOnIdentity.Server, StringComparison.OrdinalIgnoreCase) || info[1] != logOnIdentity.Port)
					throw new DataSourceException("Local database was synchronized with another server.", DataSourceStatus.InvalidServer);
				if (info[2] != logOnIdentity.UserName)
					throw new DataSourceException("Local database was synchronized by another user.", DataSourceStatus.InvalidUser);
				return new LogOnResult(true, (UserRole)int.Parse(info[3], CultureInfo.InvariantCulture), info[4], info[5], info[6], false);
			}
			catch (Exception)
			{
				// Any failure, including the checks above, leaves the object logged off before the
				// exception is rethrown with its original stack.
				LogOff();
				throw;
			}
		}

		public void LogOff()
		{
			// The transaction is dropped before the connection it belongs to is disposed. Every
			// step checks for null, so LogOff can run repeatedly or before any LogOn.
			RollbackTransaction();
			if (m_commands != null)
			{
				m_commands.Dispose();
				m_commands = null;
			}
			if (m_connection != null)
			{
				m_connection.Dispose();
				m_connection = null;
			}
		}

		public void BeginTransaction()
		{
			// Requires a successful LogOn. Setting the factory's Transaction makes the commands it
			// builds after this point join the transaction.
			m_transaction = m_connection.BeginTransaction();
			m_commands.Transaction = m_transaction;
		}

		public void CommitTransaction()
		{
			// Requires an open transaction from BeginTransaction; with none, m_transaction is null
			// and this line throws.
			m_transaction.Commit();
			EndTransaction();
		}

		/// <summary>
		/// Rolls back the open transaction, if any
		/// </summary>
		public void RollbackTransaction()
		{
			if (m_transaction != null)
			{
				m_transaction.Rollback();
				EndTransaction();
			}
		}

		private void EndTransaction()
		{
			// Shared tail of commit and rollback. It detaches the factory so later commands run
			// outside any transaction.
			m_transaction.Dispose();
			m_transaction = null;
			m_commands.Transaction = null;
		}
		#endregion

		#region Work orders

		public void GetFilteredWorkOrders(WorkOrderFilter workOrderFilter, ICollection<WorkOrder> workOrders)
		{
			// All work orders are read into memory first (identifier in column 0, the other fields
			// from column 1), then filtered in reading order.
			foreach (WorkOrder workOrder in ReadAll(m_commands.SelectAllWorkOrders(), r => ReadWorkOrder(r, r.GetGuid(0), 1)))
			{
				// A limit of 0 or less means no limit. Items already in the collection count
				// toward the limit: with a limit of 10 and 3 items passed in, at most 7 more are
				// added.
				if (workOrderFilter.WorkOrderLimit > 0 && workOrders.Count >= workOrderFilter.WorkOrderLimit)
					break;
				if (workOrderFilter.WorkOrderIncluded(workOrder))
					workOrders.Add(workOrder);
			}
		}

		public void GetWorkOrderTasks(WorkOrder workOrder, ICollection<WorkOrderTask> tasks)
		{
			AddAll(tasks, ReadAll(m_commands.SelectWorkOrderTasksForParent(workOrder.Identifier), ReadWorkOrderTask));
		}

		public void UpdateWorkOrderTask(WorkOrderTask task, WorkOrderTaskStatus status)
		{
			// The task object passed in is left unchanged; a copy carrying the new status is
			// written and sent in the queued event.
			WorkOrderTask updated = new WorkOrderTask(task.Identifier, task.TaskType, task.OrderNumber, status, task.ItemName, task.SourceItemLocation,
				task.SourceItemIdentifier, task.DestinationItemLocation, task.DestinationItemIdentifier, task.PowerPhase, task.Text);
			m_commands.UpdateWorkOrderTask(updated).ExecuteNonQuery();
			MainDispatcher.AddPending(new WorkOrderTaskUpdatedEvent(updated));
		}

		public void UpdateWorkOrder(WorkOrder workOrder, string comment, WorkOrderStatus status)
		{
			// Only the comment and the status differ from the work order passed in; that object
			// itself is not modified.
			WorkOrder updated = new WorkOrder(workOrder.Identifier, workOrder.OrderNumber, workOrder.AssignedTo, comment, workOrder.Summary,
				workOrder.NeededByDate, workOrder.Priority, status);
			m_commands.UpdateWorkOrder(updated).ExecuteNonQuery();
			MainDispatcher.AddPending(new WorkOrderUpdatedEvent(updated));
		}
		#endregion

		#region Rooms and floor equipment

		public void GetRooms(ICollection<Room> rooms)
		{
			// Columns: identifier, two strings, then the room type as a byte.
			AddAll(rooms, ReadAll(m_commands.SelectAllRooms(), r => new Room(r.GetGuid(0), r.GetString(1), r.GetString(2), (RoomType)r.GetByte(3))));
		}

		/// <summary>
		/// The room, or null
		/// </summary>
		public Room GetRoom(Guid identifier)
		{
			// This query does not return the identifier, so the columns start one position earlier
			// than in GetRooms.
			return First(ReadAll(m_commands.SelectRoom(identifier), r => new Room(identifier, r.GetString(0), r.GetString(1), (RoomType)r.GetByte(2))));
		}

		public void GetFloorEquipment(Room room, ICollection<FloorEquipment> floorEquipment)
		{
			// Column 0 is the identifier, followed by the type byte and the string and number
			// fields in constructor order.
			AddAll(floorEquipment, ReadAll(m_commands.SelectFloorEquipmentForParent(room.Identifier), r => new FloorEquipment(r.GetGuid(0),
				(FloorEquipmentType)r.GetByte(1), r.GetString(2), r.GetString(3), r.GetString(4), r.GetString(5), r.GetString(6), r.GetString(7),
				r.GetInt32(8), r.GetString(9), r.GetString(10), r.GetByte(11))));
		}

		/// <summary>
		/// The floor equipment, or null
		/// </summary>
		public FloorEquipment GetFloorEquipment(Guid identifier)
		{
			// This query returns a string column before the type byte, so indices 0 and 1 are
			// swapped compared with the per-room read above.
			return First(ReadAll(m_commands.SelectFloorEquipment(identifier), r => new FloorEquipment(identifier,
				(FloorEquipmentType)r.GetByte(1), r.GetString(0), r.GetString(2), r.GetString(3), r.GetString(4), r.GetString(5), r.GetString(6),
				r.GetInt32(7), r.GetString(8), r.GetString(9), r.GetByte(10))));
		}

		public FloorEquipment GetFloorEquipmentByBarcode(string barcode)
		{
			List<Guid> identifiers = ReadAll(m_commands.SelectFloorEquipmentByBarcode(barcode), r => r.GetGuid(0));
			// When several rows match the barcode, the first identifier wins and the full record
			// is reloaded by identifier.
			return identifiers.Count > 0 ? GetFloorEquipment(identifiers[0]) : null;
		}

		public void UpdateFloorEquipment(FloorEquipment floorEquipment, string label, string barcode)
		{
			FloorEquipment f = floorEquipment;
			// Only the label and barcode change; every other field is carried over from the object
			// passed in.
			FloorEquipment updated = new FloorEquipment(f.Identifier, f.FloorEquipmentType, label, barcode, f.DeviceId, f.ModelName, f.LogicName,
				f.RowLocationName, f.RowRank, f.Manufacturer, f.PartNumber, f.UHeight);
			m_commands.UpdateFloorEquipment(updated).ExecuteNonQuery();
			MainDispatcher.AddPending(new RackUpdatedEvent(updated));
		}

		public Room GetParentRoom(FloorEquipment floorEquipment)
		{
			// Null when no parent row exists or the parent room cannot be loaded.
			List<Guid> parents = ReadAll(m_commands.SelectParentRoomIdentifierForFloorEquipment(floorEquipment.Identifier), r => r.GetGuid(0));
			return parents.Count > 0 ? GetRoom(parents[0]) : null;
		}
		#endregion

		#region Rack equipment and containers

		public void GetRackEquipment(Room room, ICollection<RackEquipment> rackEquipment)
		{
			// The same query serves rooms and floor equipment, keyed by the parent identifier;
			// only plain rack equipment columns are read.
			AddAll(rackEquipment, ReadAll(m_commands.SelectRackEquipmentForParent(room.Identifier), r => ReadRackEquipment(r, r.GetGuid(0), 1, false)));
		}

		public void GetRackEquipment(FloorEquipment floorEquipment, ICollection<RackEquipment> rackEquipment)
		{
			AddAll(rackEquipment, ReadAll(m_commands.SelectRackEquipmentForParent(floorEquipment.Identifier), r => ReadRackEquipment(r, r.GetGuid(0), 1, false)));
		}

		/// <summary>
		/// The rack equipment or container, or null
		/// </summary>
		public RackEquipment GetRackEquipment(Guid identifier)
		{
			// The plain rack equipment table is tried first, then the container table with its
			// extra columns; the result is null when neither has the identifier.
			RackEquipment rackEquipment = First(ReadAll(m_commands.SelectRackEquipment(identifier), r => ReadRackEquipment(r, identifier, 0, false)));
			return rackEquipment ?? First(ReadAll(m_commands.SelectRackEquipmentContainer(identifier), r => ReadRackEquipment(r, identifier, 0, true)));
		}

		public RackEquipment GetRackEquipmentByBarcode(string barcode)
		{
			// When no plain rack equipment matches, the container table is searched with inline
			// SQL. The command is bound to the current transaction, so it sees uncommitted writes.
			List<Guid> identifiers = ReadAll(m_commands.SelectRackEquipmentByBarcode(barcode), r => r.GetGuid(0));
			if (identifiers.Count == 0)
			{
				using (SqlCeCommand command = new SqlCeCommand("SELECT Identifier FROM RackEquipmentContainer WHERE (Barcode = @barcode);", m_connection))
				{
					command.Transaction = m_transaction;
					command.Parameters.Add("@barcode", System.Data.SqlDbType.NVarChar, 255).Value = barcode;
					identifiers = ReadAll(command, r => r.GetGuid(0));
				}
			}
			// Resolving through GetRackEquipment covers both tables.
			return identifiers.Count > 0 ? GetRackEquipment(identifiers[0]) : null;
		}

		public void GetRackEquipmentContainer(Room room, ICollection<Equipment> rackEquipmentContainer)
		{
			// The cast is needed because this collection's element type is Equipment.
			AddAll(rackEquipmentContainer, ReadAll(m_commands.SelectRackEquipmentContainerForPerent(room.Identifier), r => (Equipment)ReadRackEquipment(r, r.GetGuid(0), 1, true)));
		}

		public void GetRackEquipmentContainer(FloorEquipment floorEquipment, ICollection<RackEquipment> rackEquipmentContainer)
		{
			AddAll(rackEquipmentContainer, ReadAll(m_commands.SelectRackEquipmentContainerForPerent(floorEquipment.Identifier), r => ReadRackEquipment(r, r.GetGuid(0), 1, true)));
		}

		public void UpdateRackEquipment(RackEquipment rackEquipment, string label, string barcode, PowerRedundancy powerRedundancy, int uHeight)
		{
			RackEquipment r = rackEquipment;
			// Only the label, barcode, redundancy and height change. The private
			// UpdateRackEquipment decides which table to write and queues the update event.
			UpdateRackEquipment(Copy(r, label, barcode, powerRedundancy, uHeight, r.Stage, r.LinkedEquipmentIdentifier, r.LinkedEquipmentLocation, r.RackMountPosition, r.BottomUPosition));
		}

		public void UpdateRackEquipmentContainer(RackEquipment rackEquipment, string label, string barcode)
		{
			// A container keeps its stored redundancy and height; only the label and barcode
			// change.
			UpdateRackEquipment(rackEquipment, label, barcode, rackEquipment.PowerRedundancy, rackEquipment.UHeight);
		}

		public void DeleteRackEquipment(RackEquipment rackEquipment)
		{
			// The parents are read before any row is removed, because the removal event needs them
			// afterwards. An unknown identifier returns without a change or an event.
			Guid[] parents = GetParentIdentifiers(rackEquipment.Identifier);
			if (parents == null)
				return;
			if (IsContainer(rackEquipment.Identifier))
			{
				// Each blade goes through DeleteRackEquipmentContainerItem, so its properties,
				// tags and routes are removed and a removal event is queued for it before the
				// enclosure row goes.
				foreach (RackEquipmentContainerItem blade in ReadAll(m_commands.SelectRackEquipmentContainerItemsInEnclosure(rackEquipment.Identifier), ReadBlade))
				{
					DeleteRackEquipmentContainerItem(blade);
				}
				m_commands.DeleteRackEquipmentContainer(rackEquipment.Identifier).ExecuteNonQuery();
			}
			else
			{
				m_commands.DeleteRackEquipment(rackEquipment.Identifier).ExecuteNonQuery();
			}
			// GetPowerCables returns the cables where this equipment is either the consumer or the
			// distributor.
			foreach (PowerCable cable in GetPowerCables(rackEquipment.Identifier))
			{
				m_commands.DeletePowerCable(cable.Identifier).ExecuteNonQuery();
			}
			// Properties, tag relations, routes and the device are removed last, and the removal
			// event is then queued on the old floor equipment or room.
			DeleteChildren(rackEquipment);
			AddRackEquipmentEvent(parents, rackEquipment, false);
		}

		public void DeleteRackEquipmentContainer(RackEquipment rackEquipment)
		{
			DeleteRackEquipment(rackEquipment);
		}

		public FloorEquipment GetParentFloorEquipment(RackEquipment rackEquipment)
		{
			Guid[] parents = GetParentIdentifiers(rackEquipment.Identifier);
			// Index 2 is the floor equipment; it is Guid.Empty when the equipment stands directly
			// in a room, which gives null here.
			return parents != null && parents[2] != Guid.Empty ? GetFloorEquipment(parents[2]) : null;
		}

		public Room GetParentRoom(RackEquipment rackEquipment)
		{
			Guid[] parents = GetParentIdentifiers(rackEquipment.Identifier);
			// Index 1 is the room.
			return parents != null ? GetRoom(parents[1]) : null;
		}

		public void MoveRackEquipment(RackEquipment rackEquipment, Room destinationRoom)
		{
			// In a room, both the parent and the room are the room, and there is no floor
			// equipment; the equipment goes to the front with bottom U position 1.
			MoveRackEquipment(rackEquipment, new Guid[] { destinationRoom.Identifier, destinationRoom.Identifier, Guid.Empty }, RackMountPosition.Front, 1);
		}

		public void MoveRackEquipment(RackEquipment rackEquipment, FloorEquipment destinationFloorEquipment, RackMountPosition rackMountPosition, int bottomUPosition)
		{
			Room room = GetParentRoom(destinationFloorEquipment);
			// When the floor equipment has no room, Guid.Empty is stored as the room.
			Guid roomIdentifier = room != null ? room.Identifier : Guid.Empty;
			MoveRackEquipment(rackEquipment, new Guid[] { destinationFloorEquipment.Identifier, roomIdentifier, destinationFloorEquipment.Identifier }, rackMountPosition, bottomUPosition);
		}

		/// <summary>
		/// Moves to the new parent, room and floor equipment (Guid.Empty in a room) given as in the tables
		/// </summary>
		private void MoveRackEquipment(RackEquipment rackEquipment, Guid[] destination, RackMountPosition rackMountPosition, int bottomUPosition)
		{
			Guid[] parents = GetParentIdentifiers(rackEquipment.Identifier);
			// The stored record is reloaded, so the copy below starts from the database values
			// rather than from the object passed in.
			RackEquipment r = GetRackEquipment(rackEquipment.Identifier);
			if (parents == null || r == null)
				throw new DataSourceException("Rack equipment could not be found in local database.", DataSourceStatus.MissingData);
			// The copy keeps every field of the stored record except the mount position and the
			// bottom U position.
			RackEquipment moved = Copy(r, r.Label, r.Barcode, r.PowerRedundancy, r.UHeight, r.Stage, r.LinkedEquipmentIdentifier, r.LinkedEquipmentLocation, rackMountPosition, bottomUPosition);
			if (IsContainer(r.Identifier))
				m_commands.UpdateRackEquipmentContainerLocation(destination[0], destination[1], destination[2], moved).ExecuteNonQuery();
			else
				m_commands.UpdateRackEquipmentLocation(destination[0], destination[1], destination[2], moved).ExecuteNonQuery();
			// The removal event uses the old parents and old record; the addition event uses the
			// destination and the moved copy.
			AddRackEquipmentEvent(parents, r, false);
			AddRackEquipmentEvent(destination, moved, true);
		}

		public RackEquipment AddRackEquipment(CatalogItem catalogItem, Room destinationRoom)
		{
			// Same room placement as in MoveRackEquipment: parent and room are the room, no floor
			// equipment, front, bottom U position 1.
			return AddRackEquipment(catalogItem, new Guid[] { destinationRoom.Identifier, destinationRoom.Identifier, Guid.Empty }, RackMountPosition.Front, 1);
		}

		public RackEquipment AddRackEquipment(CatalogItemBladeEnclosure catalogItem, Room destinationRoom)
		{
			// The cast forwards to the general overload, whose type test below still recognizes
			// the enclosure.
			return AddRackEquipment((CatalogItem)catalogItem, destinationRoom);
		}

		public RackEquipment AddRackEquipment(CatalogItem catalogItem, FloorEquipment destinationFloorEquipment, RackMountPosition rackMountPosition, int bottomUPosition)
		{
			Room room = GetParentRoom(destinationFloorEquipment);
			return AddRackEquipment(catalogItem, new Guid[] { destinationFloorEquipment.Identifier, room != null ? room.Identifier : Guid.Empty, destinationFloorEquipment.Identifier },
				rackMountPosition, bottomUPosition);
		}

		/// <summary>
		/// New existing equipment built from the catalog item, as the server adds it
		/// </summary>
		private RackEquipment AddRackEquipment(CatalogItem catalogItem, Guid[] destination, RackMountPosition rackMountPosition, int bottomUPosition)
		{
			CatalogItemRackEquipment rackItem = catalogItem as CatalogItemRackEquipment;
			CatalogItemBladeEnclosure enclosure = catalogItem as CatalogItemBladeEnclosure;
			// A fresh Guid and stage Existing are used, with empty label, barcode, device and
			// link. Catalog items that are neither rack equipment nor an enclosure get zero height
			// and phase bits and no mount positions. The power phases are always just L1.
			RackEquipment rackEquipment = new RackEquipment(Guid.NewGuid(), catalogItem.RackEquipmentPowerType, catalogItem.RackEquipmentType, "",
				catalogItem.Manufacturer, catalogItem.PartNumber, "", "", catalogItem.ModelName, "", Guid.Empty, EquipmentStage.Existing,
				rackMountPosition, bottomUPosition, rackItem != null ? rackItem.UHeight : 0, PowerRedundancy.None, rackItem != null ? rackItem.PhaseVoltageBits : 0,
				rackItem != null ? rackItem.AvailableRackMountPositions : null, new PowerPhase[] { PowerPhase.L1 },
				enclosure != null ? enclosure.BayCount : 0, enclosure != null ? enclosure.SupportBladeHeight : BladeEnclosureHeight.Unspecified,
				enclosure != null ? enclosure.Family : "");
			// Enclosures go to the container table, everything else to the rack equipment table.
			if (enclosure != null)
				m_commands.InsertRackEquipmentContainer(destination[0], destination[1], destination[2], rackEquipment).ExecuteNonQuery();
			else
				m_commands.InsertRackEquipment(destination[0], destination[1], destination[2], rackEquipment).ExecuteNonQuery();
			AddRackEquipmentEvent(destination, rackEquipment, true);
			return rackEquipment;
		}
		#endregion

		#region Blades

		public void GetRackEquipmentContainerItem(RackEquipment rackEquipmentContainer, ICollection<RackEquipmentContainerItem> items)
		{
			AddAll(items, ReadAll(m_commands.SelectRackEquipmentContainerItemsInEnclosure(rackEquipmentContainer.Identifier), ReadBlade));
		}

		public void GetRackEquipmentContainerItem(Room room, ICollection<RackEquipmentContainerItem> items)
		{
			AddAll(items, ReadAll(m_commands.SelectRackEquipmentContainerItemsInEnclosure(room.Identifier), ReadBlade));
		}

		/// <summary>
		/// The blade, or null
		/// </summary>
		public RackEquipmentContainerItem GetRackEquipmentContainerItem(Guid identifier)
		{
			return First(ReadAll(m_commands.SelectRackEquipmentContainerItem(identifier), ReadBlade));
		}

		public RackEquipmentContainerItem GetBladeByBarcode(string barcode)
		{
			return First(ReadAll(m_commands.SelectBladeByBarcode(barcode), ReadBlade));
		}

		/// <summary>
		/// Adds a blade to a container or a store room; the caller queues the event for a room
		/// </summary>
		public RackEquipmentContainerItem AddRackEquipmentContainerItem(CatalogItem catalogItem, Guid parentIdentifier, BladePosition bladePosition)
		{
			CatalogItemBlade bladeItem = catalogItem as CatalogItemBlade;
			// The stored bay is one higher than BladePosition.Bay; for example Bay 0 is written as
			// 1.
			RackEquipmentContainerItem blade = new RackEquipmentContainerItem(Guid.NewGuid(), catalogItem.RackEquipmentPowerType, "", "",
				catalogItem.Manufacturer, catalogItem.ModelName, catalogItem.PartNumber, EquipmentStage.Existing,
				bladeItem != null ? bladeItem.Height : BladeHeight.Unspecified, bladeItem != null ? bladeItem.Width : BladeWidth.Unspecified,
				bladePosition.Slot, bladePosition.Bay + 1, bladePosition.PositionInEnclosure, bladeItem != null ? bladeItem.Family : "", Guid.Empty, "", "");
			m_commands.InsertRackEquipmentContainerItem(parentIdentifier, blade).ExecuteNonQuery();
			// A parent identifier that does not load as a room is treated as an enclosure, and the
			// event is queued here.
			if (GetRoom(parentIdentifier) == null)
				AddBladeEvent(parentIdentifier, blade, true);
			return blade;
		}

		public void DeleteRackEquipmentContainerItem(RackEquipmentContainerItem blade)
		{
			// An unknown blade returns without a change or an event; the parent is read before the
			// row is deleted so that the event can name it.
			List<Guid> parents = ReadAll(m_commands.SelectParentIdentifiersForRackEquipmentContainerItem(blade.Identifier), r => r.GetGuid(0));
			if (parents.Count == 0)
				return;
			m_commands.DeleteRackEquipmentContainerItem(blade.Identifier).ExecuteNonQuery();
			DeleteChildren(blade);
			AddBladeEvent(parents[0], blade, false);
		}

		public void UpdateRackEquipmentContainerItem(RackEquipmentContainerItem blade, string label, string barcode)
		{
			m_commands.UpdateRackEquipmentContainerItem(blade.Identifier, label, barcode).ExecuteNonQuery();
			// The blade is reloaded after the write, so the event carries the stored row with the
			// new label and barcode.
			MainDispatcher.AddPending(new RackEquipmentContainerItemUpdatedEvent(GetRackEquipmentContainerItem(blade.Identifier)));
		}

		public void MoveBlade(RackEquipmentContainerItem blade, Room destinationRoom)
		{
			// A move into a room keeps the blade's current slot and bay.
			MoveBlade(blade, destinationRoom.Identifier, (byte)blade.Slot, blade.BayPositionNumber);
		}

		public void MoveBlade(RackEquipmentContainerItem blade, Guid containerIdentifier, byte slot, int bay)
		{
			List<Guid> parents = ReadAll(m_commands.SelectParentIdentifiersForRackEquipmentContainerItem(blade.Identifier), r => r.GetGuid(0));
			if (parents.Count == 0)
				throw new DataSourceException("Blade could not be found in local database.", DataSourceStatus.MissingData);
			// The old parent gets a removal event with the old blade object; the new parent gets
			// an addition event with the reloaded blade.
			m_commands.UpdateRackEquipmentContainerItemParent(blade.Identifier, containerIdentifier, slot, bay).ExecuteNonQuery();
			AddBladeEvent(parents[0], blade, false);
			AddBladeEvent(containerIdentifier, GetRackEquipmentContainerItem(blade.Identifier), true);
		}

		/// <summary>
		/// The parent of a blade: a store room or a blade enclosure
		/// </summary>
		public void GetParentForRackEquipmentContainerItem(Guid identifier, out Room room, out RackEquipment rackEquipment)
		{
			room = null;
			rackEquipment = null;
			// With no parent row, both outputs stay null. A room is tried first; only when the
			// identifier is not a room is it loaded as rack equipment.
			List<Guid> parents = ReadAll(m_commands.SelectParentIdentifiersForRackEquipmentContainerItem(identifier), r => r.GetGuid(0));
			if (parents.Count > 0)
			{
				room = GetRoom(parents[0]);
				if (room == null)
					rackEquipment = GetRackEquipment(parents[0]);
			}
		}

		public Room GetGetParentRoom(RackEquipmentContainerItem blade)
		{
			Room room;
			RackEquipment enclosure;
			GetParentForRackEquipmentContainerItem(blade.Identifier, out room, out enclosure);
			// A blade in an enclosure gives the enclosure's room; a blade in a store room gives
			// that room; otherwise the result is null.
			return enclosure != null ? GetParentRoom(enclosure) : room;
		}

		public FloorEquipment GetParentFloorEquipment(RackEquipmentContainerItem blade)
		{
			Room room;
			RackEquipment enclosure;
			GetParentForRackEquipmentContainerItem(blade.Identifier, out room, out enclosure);
			// A blade in a store room has no floor equipment, so the result is null.
			return enclosure != null ? GetParentFloorEquipment(enclosure) : null;
		}
		#endregion

		#region Planned changes

		public bool ExecuteChange(Equipment equipment, bool updateTask)
		{
			return PlannedChange(equipment, true, updateTask);
		}

		public bool CancelChange(Equipment equipment, bool updateTask)
		{
			return PlannedChange(equipment, false, updateTask);
		}

		/// <summary>
		/// Carries out or cancels the pending add, delete or move of the equipment as the server
		/// does, and sets the matching work order tasks completed or canceled. False when the
		/// linked equipment of a move is missing.
		/// </summary>
		private bool PlannedChange(Equipment equipment, bool execute, bool updateTask)
		{
			// The type of the object passed in decides whether the blade table or the rack
			// equipment tables are searched; a record that cannot be found gives false.
			Equipment current = Load(equipment.Identifier, equipment is RackEquipmentContainerItem);
			if (current == null)
				return false;
			WorkOrderTaskType taskType;
			Guid source = Guid.Empty, destination = Guid.Empty;
			switch (current.Stage)
			{
				case EquipmentStage.PendingAdd:
				case EquipmentStage.PendingDelete:
					// Executing a pending add and cancelling a pending delete both keep the
					// equipment as Existing. Executing a delete or cancelling an add removes it.
					bool add = current.Stage == EquipmentStage.PendingAdd;
					if (add == execute)
						SetStage(current, EquipmentStage.Existing);
					else
						Delete(current);
					taskType = add ? WorkOrderTaskType.AddTask : WorkOrderTaskType.RemoveTask;
					if (add)
						destination = current.Identifier;
					else
						source = current.Identifier;
					break;
				case EquipmentStage.PendingMoveSource:
				case EquipmentStage.PendingMoveDestination:
					Equipment linked = Load(current.LinkedEquipmentIdentifier, current is RackEquipmentContainerItem);
					if (linked == null)
						return false;
					// Whichever side is in PendingMoveSource counts as the source, so the outcome
					// is the same whether the source or the destination was passed in.
					Equipment sourceEquipment = current.Stage == EquipmentStage.PendingMoveSource ? current : linked;
					Equipment destinationEquipment = sourceEquipment == current ? linked : current;
					// Executing deletes the source and keeps the destination; cancelling does the
					// reverse. SetStage also clears the link on the side that remains.
					Delete(execute ? sourceEquipment : destinationEquipment);
					SetStage(execute ? destinationEquipment : sourceEquipment, EquipmentStage.Existing);
					taskType = WorkOrderTaskType.MoveTask;
					source = sourceEquipment.Identifier;
					destination = destinationEquipment.Identifier;
					break;
				default:
					// Any other stage, such as Existing, has no planned change and throws.
					throw new InvalidOperationException("No planned change for " + current.DisplayName);
			}
			if (updateTask)
			{
				foreach (WorkOrderTask task in ReadAll(m_commands.SelectWorkOrderTasksRelatedToSourceAndDestination(taskType, source, destination), ReadWorkOrderTask))
				{
					// Each task update goes through UpdateWorkOrderTask, which writes a copy of
					// the task and queues its own event.
					UpdateWorkOrderTask(task, execute ? WorkOrderTaskStatus.Completed : WorkOrderTaskStatus.Canceled);
				}
			}
			return true;
		}

		private Equipment Load(Guid identifier, bool blade)
		{
			// Blades come from the blade table; anything else is looked up as plain rack equipment
			// or a container.
			return blade ? (Equipment)GetRackEquipmentContainerItem(identifier) : GetRackEquipment(identifier);
		}

		private void Delete(Equipment equipment)
		{
			// Anything that is not a blade is cast to RackEquipment.
			if (equipment is RackEquipmentContainerItem)
				DeleteRackEquipmentContainerItem((RackEquipmentContainerItem)equipment);
			else
				DeleteRackEquipment((RackEquipment)equipment);
		}

		/// <summary>
		/// Sets the stage and clears the link
		/// </summary>
		private void SetStage(Equipment equipment, EquipmentStage stage)
		{
			RackEquipment r = equipment as RackEquipment;
			if (r == null)
			{
				// Blades are written with a dedicated command, and the event carries the reloaded
				// row.
				m_commands.UpdateRackEquipmentContainerItemStageAndLink(equipment.Identifier, Guid.Empty, "", stage).ExecuteNonQuery();
				MainDispatcher.AddPending(new RackEquipmentContainerItemUpdatedEvent(GetRackEquipmentContainerItem(equipment.Identifier)));
			}
			else
			{
				// Rack equipment keeps every other field; the link becomes Guid.Empty and the
				// linked location becomes "".
				UpdateRackEquipment(Copy(r, r.Label, r.Barcode, r.PowerRedundancy, r.UHeight, stage, Guid.Empty, "", r.RackMountPosition, r.BottomUPosition));
			}
		}
		#endregion

		#region Custom properties, devices, tags

		public void GetCustomProperties(FloorEquipment floorEquipment, ICollection<CustomProperty> customProperties)
		{
			AddAll(customProperties, GetCustomProperties(floorEquipment.Identifier));
		}

		public void GetCustomProperties(Equipment equipment, ICollection<CustomProperty> customProperties)
		{
			AddAll(customProperties, GetCustomProperties(equipment.Identifier));
		}

		public CustomProperty[] AddCatalogProperties(Equipment equipment, ICollection<CatalogProperty> catalogProperties)
		{
			List<CustomProperty> added = new List<CustomProperty>();
			foreach (CatalogProperty catalogProperty in catalogProperties)
			{
				// Each property goes through AddCustomProperty, so a same-named property is
				// replaced and one event is queued per property; the result keeps the catalog
				// order.
				added.Add(AddCustomProperty(equipment, catalogProperty.Name, catalogProperty.Value));
			}
			return added.ToArray();
		}

		public CustomProperty AddCustomProperty(FloorEquipment floorEquipment, string name, string value)
		{
			CustomProperty customProperty = InsertCustomProperty(floorEquipment.Identifier, name, value);
			MainDispatcher.AddPending(new CustomPropertyAddedEvent(floorEquipment, customProperty));
			return customProperty;
		}

		public CustomProperty AddCustomProperty(Equipment equipment, string name, string value)
		{
			CustomProperty customProperty = InsertCustomProperty(equipment.Identifier, name, value);
			// Equipment that is not RackEquipment is cast to a blade; any other type throws
			// InvalidCastException here.
			if (equipment is RackEquipment)
				MainDispatcher.AddPending(new CustomPropertyAddedEvent((RackEquipment)equipment, customProperty));
			else
				MainDispatcher.AddPending(new CustomPropertyAddedEvent((RackEquipmentContainerItem)equipment, customProperty));
			return customProperty;
		}

		/// <summary>
		/// A property replaces one of the same name, as on the server
		/// </summary>
		private CustomProperty InsertCustomProperty(Guid parentIdentifier, string name, string value)
		{
			// A null value is stored as "".
			CustomProperty customProperty = new CustomProperty(parentIdentifier, name, value ?? "");
			m_commands.DeleteCustomProperty(customProperty).ExecuteNonQuery();
			// The insert must follow the delete, or the delete would remove the row just written.
			m_commands.InsertCustomProperty(customProperty).ExecuteNonQuery();
			return customProperty;
		}

		public void DeleteCustomProperty(CustomProperty customProperty)
		{
			m_commands.DeleteCustomProperty(customProperty).ExecuteNonQuery();
			Guid owner = customProperty.ParentIdentifier;
			// The owner is probed as floor equipment, then rack equipment or container, then
			// blade. When none loads, the row is still deleted but no event is queued.
			FloorEquipment floorEquipment = GetFloorEquipment(owner);
			RackEquipment rackEquipment = floorEquipment == null ? GetRackEquipment(owner) : null;
			RackEquipmentContainerItem blade = floorEquipment == null && rackEquipment == null ? GetRackEquipmentContainerItem(owner) : null;
			if (floorEquipment != null)
				MainDispatcher.AddPending(new CustomPropertyRemovedEvent(floorEquipment, customProperty));
			else if (rackEquipment != null)
				MainDispatcher.AddPending(new CustomPropertyRemovedEvent(rackEquipment, customProperty));
			else if (blade != null)
				MainDispatcher.AddPending(new CustomPropertyRemovedEvent(blade, customProperty));
		}

		/// <summary>
		/// The device, or null
		/// </summary>
		public Device GetDevice(string identifier)
		{
			// All seven columns are strings passed in order.
			return First(ReadAll(m_commands.SelectDeviceById(identifier), r => new Device(r.GetString(0), r.GetString(1), r.GetString(2),
				r.GetString(3), r.GetString(4), r.GetString(5), r.GetString(6))));
		}

		public void GetTagsForEquipment(FloorEquipment floorEquipment, ICollection<TagItem> tagItems)
		{
			GetTagsForEquipment(floorEquipment.Identifier, tagItems);
		}

		public void GetTagsForEquipment(RackEquipment rackEquipment, ICollection<TagItem> tagItems)
		{
			GetTagsForEquipment(rackEquipment.Identifier, tagItems);
		}

		public void GetTagsForEquipment(RackEquipmentContainerItem blade, ICollection<TagItem> tagItems)
		{
			GetTagsForEquipment(blade.Identifier, tagItems);
		}

		private void GetTagsForEquipment(Guid identifier, ICollection<TagItem> tagItems)
		{
			// Each related tag is read by a second query; a tag identifier with no matching tag
			// row adds nothing.
			foreach (Guid tag in ReadAll(m_commands.SelectTagIdentifiersForParentEquipment(identifier), r => r.GetGuid(0)))
			{
				AddAll(tagItems, ReadAll(m_commands.SelectTag(tag), r => new TagItem(tag, (TagType)r.GetByte(0), r.GetString(1), r.GetString(2))));
			}
		}

		/// <summary>
		/// The tags in a category; with null, the categories
		/// </summary>
		public void GetTagItemsInCatalog(TagItem tagItem, ICollection<TagItem> tagItems)
		{
			// Guid.Empty is the key for the top level, which holds the categories.
			AddAll(tagItems, ReadAll(m_commands.SelectTagsInCatalog(tagItem != null ? tagItem.Identifier : Guid.Empty),
				r => new TagItem(r.GetGuid(0), (TagType)r.GetByte(1), r.GetString(2), r.GetString(3))));
		}

		public void AssignTagToEquipment(FloorEquipment floorEquipment, TagItem tagItem)
		{
			// The relation row is written first, then the event is queued for the floor equipment.
			m_commands.InsertTagRelation(floorEquipment.Identifier, tagItem.Identifier).ExecuteNonQuery();
			MainDispatcher.AddPending(new TagItemAssignedEvent(floorEquipment, tagItem));
		}

		public void AssignTagToEquipment(RackEquipment rackEquipment, TagItem tagItem)
		{
			m_commands.InsertTagRelation(rackEquipment.Identifier, tagItem.Identifier).ExecuteNonQuery();
			MainDispatcher.AddPending(new TagItemAssignedEvent(rackEquipment, tagItem));
		}

		public void AssignTagToEquipment(RackEquipmentContainerItem blade, TagItem tagItem)
		{
			m_commands.InsertTagRelation(blade.Identifier, tagItem.Identifier).ExecuteNonQuery();
			MainDispatcher.AddPending(new TagItemAssignedEvent(blade, tagItem));
		}

		public void UnassignTagFromEquipment(FloorEquipment floorEquipment, TagItem tagItem)
		{
			m_commands.DeleteTagRelation(floorEquipment.Identifier, tagItem.Identifier).ExecuteNonQuery();
			MainDispatcher.AddPending(new TagItemUnassignedEvent(floorEquipment, tagItem));
		}

		public void UnassignTagFromEquipment(RackEquipment rackEquipment, TagItem tagItem)
		{
			m_commands.DeleteTagRelation(rackEquipment.Identifier, tagItem.Identifier).ExecuteNonQuery();
			MainDispatcher.AddPending(new TagItemUnassignedEvent(rackEquipment, tagItem));
		}

		public void UnassignTagFromEquipment(RackEquipmentContainerItem blade, TagItem tagItem)
		{
			m_commands.DeleteTagRelation(blade.Identifier, tagItem.Identifier).ExecuteNonQuery();
			MainDispatcher.AddPending(new TagItemUnassignedEvent(blade, tagItem));
		}
		#endregion

		#region Power cables, connector routes

		public void GetPowerCables(RackEquipment rackEquipment, ICollection<PowerCable> powerCables)
		{
			AddAll(powerCables, GetPowerCables(rackEquipment.Identifier));
		}

		private List<PowerCable> GetPowerCables(Guid identifier)
		{
			// The PowerCable constructor takes identifier, distributor and consumer in that order.
			// Here the equipment is the consumer, so column 0 is the distributor; in the second
			// query below it is the consumer.
			List<PowerCable> cables = ReadAll(m_commands.SelectPowerCablesForPowerConsumer(identifier),
				r => new PowerCable(r.GetGuid(1), r.GetGuid(0), identifier, (PowerPhase)r.GetByte(2)));
			cables.AddRange(ReadAll(m_commands.SelectPowerCablesForPowerDistributor(identifier),
				r => new PowerCable(r.GetGuid(1), identifier, r.GetGuid(0), (PowerPhase)r.GetByte(2))));
			return cables;
		}

		public PowerCable ConnectPowerConnection(RackEquipment powerDistributor, RackEquipment powerConsumer, PowerPhase powerPhase)
		{
			PowerCable powerCable = new PowerCable(Guid.NewGuid(), powerDistributor.Identifier, powerConsumer.Identifier, powerPhase);
			m_commands.InsertPowerCable(powerCable).ExecuteNonQuery();
			MainDispatcher.AddPending(new PowerCableConnectedEvent(powerDistributor, powerConsumer, powerCable));
			return powerCable;
		}

		public void DisconnectPowerConnection(PowerCable powerCable)
		{
			// The cable's ends are read before the row is deleted: index 0 is the distributor and
			// index 1 the consumer. The event is queued only if both still load.
			List<Guid[]> ends = ReadAll(m_commands.SelectParentIdentifiersForPowerCable(powerCable.Identifier), r => new Guid[] { r.GetGuid(0), r.GetGuid(1) });
			m_commands.DeletePowerCable(powerCable.Identifier).ExecuteNonQuery();
			RackEquipment powerDistributor = ends.Count > 0 ? GetRackEquipment(ends[0][0]) : null;
			RackEquipment powerConsumer = ends.Count > 0 ? GetRackEquipment(ends[0][1]) : null;
			if (powerDistributor != null && powerConsumer != null)
				MainDispatcher.AddPending(new PowerCableDisconnectedEvent(powerDistributor, powerConsumer, powerCable));
		}

		public void GetConnectorRoutes(Equipment equipment, ICollection<ConnectorRoute> connections)
		{
			// Columns: a number, then two strings; the equipment's identifier is used as each
			// route's owner.
			AddAll(connections, ReadAll(m_commands.SelectConnectorRoutesForParent(equipment.Identifier),
				r => new ConnectorRoute(equipment.Identifier, r.GetInt32(0), r.GetString(1), r.GetString(2))));
		}
		#endregion

		#region Catalog

		/// <summary>
		/// The sub-categories and items of a category, as DatabaseBuilder filed them (the root is "")
		/// </summary>
		public void GetCatalogItems(CatalogCategory category, ICollection<CatalogCategory> catalogCategories, ICollection<CatalogItem> catalogItems)
		{
			string path = category.CategoryPath;
			// Each subcategory is built from the parent path plus its own name from column 0.
			AddAll(catalogCategories, ReadAll(m_commands.SelectSubcategoriesForCategory(path), r => new CatalogCategory(path, r.GetString(0))));
			AddAll(catalogItems, ReadAll(m_commands.SelectCatalogItemsForCategory(path), ReadCatalogItem));
		}

		public void GetFilteredCatalogItems(string filterText, ICollection<CatalogItem> catalogItems)
		{
			AddAll(catalogItems, ReadAll(m_commands.SelectFilteredCatalogItems(filterText), ReadCatalogItem));
		}

		public void GetSelectedCatalogItems(ICollection<Guid> catalogIdentifiers, ICollection<CatalogItem> catalogItems)
		{
			foreach (Guid identifier in catalogIdentifiers)
			{
				// Each identifier is queried separately; an unknown identifier adds nothing.
				AddAll(catalogItems, ReadAll(m_commands.SelectProductCatalogItem(identifier), ReadCatalogItem));
			}
		}
		#endregion

		#region Helpers

		private static List<T> ReadAll<T>(SqlCeCommand command, RowReader<T> read)
		{
			List<T> rows = new List<T>();
			// The reader is disposed on return or on an exception, after all rows have been
			// collected into the list.
			using (SqlCeDataReader reader = command.ExecuteReader())
			{
				while (reader.Read())
					rows.Add(read(reader));
			}
			return rows;
		}

		private static T First<T>(List<T> rows) where T : class
		{
			// Returns null for an empty list.
			return rows.Count > 0 ? rows[0] : null;
		}

		/// <summary>
		/// The constraint U : T lets, for example, a List&lt;RackEquipment&gt; fill an
		/// ICollection&lt;Equipment&gt;.
		/// </summary>
		private static void AddAll<T, U>(ICollection<T> collection, List<U> items) where U : T
		{
			foreach (U item in items)
				collection.Add(item);
		}

		private static WorkOrder ReadWorkOrder(SqlCeDataReader r, Guid identifier, int o)
		{
			// The index o is where the order number sits. Example: with o = 1, the order number is
			// column 1, the dates are column 5 and the status is column 7.
			return new WorkOrder(identifier, r.GetInt32(o), r.GetString(o + 1), r.GetString(o + 2), r.GetString(o + 3), r.GetDateTime(o + 4),
				(WorkOrderPriority)r.GetByte(o + 5), (WorkOrderStatus)r.GetByte(o + 6));
		}

		private static WorkOrderTask ReadWorkOrderTask(SqlCeDataReader r)
		{
			return new WorkOrderTask(r.GetGuid(0), (WorkOrderTaskType)r.GetByte(1), r.GetInt32(2), (WorkOrderTaskStatus)r.GetByte(3), r.GetString(4),
				r.GetString(5), r.GetGuid(6), r.GetString(7), r.GetGuid(8), (PowerPhase)r.GetByte(9), r.GetString(10));
		}

		/// <summary>
		/// Rack equipment from the columns of SelectRackEquipment starting at o, with the container columns after them
		/// </summary>
		private static RackEquipment ReadRackEquipment(SqlCeDataReader r, Guid identifier, int o, bool container)
		{
			// Example with o = 0 and a container: the power type is column 0, the stage column 10,
			// the phase bits column 15 and the family column 20. Without a container, columns o+18
			// to o+20 are not read, and the bay count 0, Unspecified and "" are used instead.
			return new RackEquipment(identifier, (RackEquipmentPowerType)r.GetByte(o), (RackEquipmentType)r.GetByte(o + 1), r.GetString(o + 2),
				r.GetString(o + 3), r.GetString(o + 4), r.GetString(o + 5), r.GetString(o + 6), r.GetString(o + 7), r.GetString(o + 8), r.GetGuid(o + 9),
				(EquipmentStage)r.GetByte(o + 10), (RackMountPosition)r.GetByte(o + 11), r.GetByte(o + 12), r.GetByte(o + 13),
				(PowerRedundancy)r.GetByte(o + 14), r.GetInt64(o + 15), TableColumnConverter.BitmaskToRackMountPositions(r.GetByte(o + 16)),
				TableColumnConverter.BitmaskToPhases(r.GetByte(o + 17)), container ? r.GetByte(o + 18) : 0,
				container ? (BladeEnclosureHeight)r.GetByte(o + 19) : BladeEnclosureHeight.Unspecified, container ? r.GetString(o + 20) : "");
		}

		private static RackEquipmentContainerItem ReadBlade(SqlCeDataReader r)
		{
			// Columns are passed out of table order; column 10 supplies both the bay position and
			// the position in the enclosure arguments.
			return new RackEquipmentContainerItem(r.GetGuid(0), (RackEquipmentPowerType)r.GetByte(1), r.GetString(2), r.GetString(5), r.GetString(6),
				r.GetString(7), r.GetString(3), (EquipmentStage)r.GetByte(4), (BladeHeight)r.GetByte(8), (BladeWidth)r.GetByte(9),
				(RackEquipmentContainerItemSlot)r.GetByte(11), r.GetByte(10), r.GetByte(10), r.GetString(12), r.GetGuid(13), r.GetString(14), r.GetString(15));
		}

		private CatalogItem ReadCatalogItem(SqlCeDataReader r)
		{
			Guid identifier = r.GetGuid(0);
			// Each item's properties come from a second query on the same connection, run while
			// the outer reader is still on this row.
			List<CatalogProperty> properties = ReadAll(m_commands.SelectCustomPropertiesForParent(identifier), p => new CatalogProperty(p.GetString(0), p.GetString(1)));
			// Column 6 picks the result type: blade, enclosure, or plain rack equipment. A null
			// family becomes "".
			RackEquipmentType type = (RackEquipmentType)r.GetByte(6);
			RackEquipmentPowerType powerType = (RackEquipmentPowerType)r.GetByte(5);
			string family = r.IsDBNull(12) ? "" : r.GetString(12);
			if (type == RackEquipmentType.RackEquipmentContainerItem)
				return new CatalogItemBlade(identifier, r.GetString(1), r.GetString(2), r.GetString(3), r.GetString(4), powerType, type, properties,
					((int)r.GetByte(10)).AsBladeHeight(), ((int)r.GetByte(11)).AsBladeWidth(), family);
			// Only enclosures and plain rack equipment use the mount position bitmask, so it is
			// read after the blade case has returned.
			ICollection<RackMountPosition> positions = TableColumnConverter.BitmaskToRackMountPositions(r.GetByte(9));
			if (type == RackEquipmentType.RackEquipmentContainer)
				return new CatalogItemBladeEnclosure(identifier, r.GetString(1), r.GetString(2), r.GetString(3), r.GetString(4), powerType, type,
					r.GetByte(7), r.GetInt64(8), positions, properties, r.GetByte(13), family, (BladeEnclosureHeight)r.GetByte(14));
			return new CatalogItemRackEquipment(identifier, r.GetString(1), r.GetString(2), r.GetString(3), r.GetString(4), powerType, type,
				r.GetByte(7), r.GetInt64(8), positions, properties);
		}

		private static RackEquipment Copy(RackEquipment r, string label, string barcode, PowerRedundancy powerRedundancy, int uHeight, EquipmentStage stage,
			Guid linkedIdentifier, string linkedLocation, RackMountPosition rackMountPosition, int bottomUPosition)
		{
			// The identifier and catalog fields come from r; only the arguments given replace the
			// stored label, barcode, link, stage, position, height and redundancy.
			return new RackEquipment(r.Identifier, r.RackEquipmentPowerType, r.RackEquipmentType, label, r.Manufacturer, r.PartNumber, barcode, r.DeviceId,
				r.ModelName, linkedLocation, linkedIdentifier, stage, rackMountPosition, bottomUPosition, uHeight, powerRedundancy, r.PowerPhaseVoltageBits,
				r.AvailableRackMountPositions, r.PowerPhases, r.BayCount, r.BladeEnclosureHeight, r.Family);
		}

		/// <summary>
		/// Writes the changed rack equipment or container and queues its update
		/// </summary>
		private void UpdateRackEquipment(RackEquipment updated)
		{
			// The container check picks the table to update; the event is queued after the write
			// either way.
			if (IsContainer(updated.Identifier))
				m_commands.UpdateRackEquipmentContainer(updated).ExecuteNonQuery();
			else
				m_commands.UpdateRackEquipment(updated).ExecuteNonQuery();
			MainDispatcher.AddPending(new RackEquipmentUpdatedEvent(updated));
		}

		private bool IsContainer(Guid identifier)
		{
			// The container parent query is reused as the test: any row means the identifier is in
			// the container table.
			return ReadAll(m_commands.SelectParentIdentifiersForRackEquipmentContainer(identifier), r => r.GetGuid(0)).Count > 0;
		}

		/// <summary>
		/// Parent, room and floor equipment (Guid.Empty in a room) of rack equipment or a container, or null
		/// </summary>
		private Guid[] GetParentIdentifiers(Guid identifier)
		{
			RowReader<Guid[]> read = r => new Guid[] { r.GetGuid(0), r.GetGuid(1), r.GetGuid(2) };
			// The rack equipment table is tried first and the container table second; only the
			// first row is used.
			List<Guid[]> rows = ReadAll(m_commands.SelectParentIdentifiersForRackEquipment(identifier), read);
			if (rows.Count == 0)
				rows = ReadAll(m_commands.SelectParentIdentifiersForRackEquipmentContainer(identifier), read);
			return rows.Count > 0 ? rows[0] : null;
		}

		private List<CustomProperty> GetCustomProperties(Guid identifier)
		{
			// The owner's identifier is set on each property, since the query returns only name
			// and value.
			return ReadAll(m_commands.SelectCustomPropertiesForParent(identifier), r => new CustomProperty(identifier, r.GetString(0), r.GetString(1)));
		}

		/// <summary>
		/// Deletes what belongs to deleted equipment: properties, tag relations, routes and its device
		/// </summary>
		private void DeleteChildren(Equipment equipment)
		{
			foreach (CustomProperty customProperty in GetCustomProperties(equipment.Identifier))
				m_commands.DeleteCustomProperty(customProperty).ExecuteNonQuery();
			foreach (Guid tag in ReadAll(m_commands.SelectTagIdentifiersForParentEquipment(equipment.Identifier), r => r.GetGuid(0)))
				m_commands.DeleteTagRelation(equipment.Identifier, tag).ExecuteNonQuery();
			// The routes are collected first and then deleted one by one.
			List<ConnectorRoute> routes = new List<ConnectorRoute>();
			GetConnectorRoutes(equipment, routes);
			foreach (ConnectorRoute route in routes)
				m_commands.DeleteConnectorRoute(route).ExecuteNonQuery();
			// The device row is deleted only when DeviceId is non-empty.
			if (equipment.DeviceId.Length > 0)
				m_commands.DeleteDevice(equipment.DeviceId).ExecuteNonQuery();
		}

		/// <summary>
		/// Queues the added or removed event of rack equipment on its floor equipment, or its room
		/// </summary>
		private void AddRackEquipmentEvent(Guid[] parents, RackEquipment rackEquipment, bool added)
		{
			// Floor equipment takes precedence. When its identifier is empty or it cannot be
			// loaded, the room at index 1 is used, and when neither loads, no event is queued.
			FloorEquipment floorEquipment = parents[2] != Guid.Empty ? GetFloorEquipment(parents[2]) : null;
			Room room = floorEquipment == null ? GetRoom(parents[1]) : null;
			if (floorEquipment != null)
				MainDispatcher.AddPending(added ? (IDispatchable)new RackEquipmentAddedEvent(floorEquipment, rackEquipment) : new RackEquipmentRemovedEvent(floorEquipment, rackEquipment));
			else if (room != null)
				MainDispatcher.AddPending(added ? (IDispatchable)new RackEquipmentAddedEvent(room, rackEquipment) : new RackEquipmentRemovedEvent(room, rackEquipment));
		}

		/// <summary>
		/// Queues the added or removed event of a blade on its store room or enclosure
		/// </summary>
		private void AddBladeEvent(Guid parentIdentifier, RackEquipmentContainerItem blade, bool added)
		{
			// The room is tried first, then rack equipment; when neither loads, no event is
			// queued.
			Room room = GetRoom(parentIdentifier);
			RackEquipment enclosure = room == null ? GetRackEquipment(parentIdentifier) : null;
			if (room != null)
				MainDispatcher.AddPending(added ? (IDispatchable)new RackEquipmentContainerItemAddedEvent(room, blade) : new RackEquipmentContainerItemRemovedEvent(room, blade));
			else if (enclosure != null)
				MainDispatcher.AddPending(added ? (IDispatchable)new RackEquipmentContainerItemAddedEvent(enclosure, blade) : new RackEquipmentContainerItemRemovedEvent(enclosure, blade));
		}
		#endregion
	}
}
