/*
 * Hands out SqlCeCommand objects for every query and update the mobile data layer runs against the
 * local database, with one cached command per statement. Each public method builds its command on
 * first use, declares typed parameters and prepares it once. Every later call only rebinds the
 * current transaction and the argument values, then returns the same instance. All commands share
 * the connection given to the constructor and the transaction set through the Transaction
 * property, so the transaction must be set before a command is fetched. The factory keeps
 * ownership of every command it returns, and Dispose releases them.
 */
using System;
using System.Data;

using System.Data.SqlServerCe;

namespace DALDARA.Mobile.SQLCompact
{
    /// <summary>
    /// Every method returns the one shared instance for its statement, so fetching the same
    /// statement again rebinds the first command's parameters. Two results from the same method can
    /// never be used side by side with different arguments: execute or finish reading one before
    /// asking for the next. Nothing here takes a lock, so the factory belongs to one thread at a
    /// time, as its connection does.
    /// </summary>
    class SQLCommandFactory : IDisposable
    {
        /// <summary>
        /// Connection every cached command is created on. It is set once in the constructor and
        /// never opened, closed or disposed here, so its lifetime belongs to the caller and must
        /// outlast every command this factory hands out.
        /// </summary>
        SqlCeConnection m_sqlConnection;
        /// <summary>
        /// Transaction copied onto each command when the command is fetched, not when it is
        /// executed. It stays null unless the caller assigns one through Transaction, and changing
        /// it later does not reach commands already handed out until they are fetched again.
        /// </summary>
        SqlCeTransaction m_sqlTransaction;

        #region Prepared Statements

        /// <summary>
        /// Each field caches one statement and stays null until its method is first called. A
        /// created field is never reset, so the SQL text and parameter list fixed on first use
        /// serve for the factory's whole lifetime.
        /// </summary>
        private SqlCeCommand m_selectSynchronizeInfo;
        private SqlCeCommand m_selectAllWorkOrders;
        private SqlCeCommand m_selectWorkOrderTasksForParent;
        private SqlCeCommand m_updateWorkOrderTask;
        private SqlCeCommand m_updateWorkOrder;
        private SqlCeCommand m_selectAllRooms;
        private SqlCeCommand m_selectFloorEquipmentForParent;
        private SqlCeCommand m_updateFloorEquipment;
        private SqlCeCommand m_selectRackEquipmentForParent;
        private SqlCeCommand m_updateRackEquipment;
        private SqlCeCommand m_selectParentRoomIdentifierForFloorEquipment;
        private SqlCeCommand m_selectRoom;
        private SqlCeCommand m_selectParentFloorEquipmentIdentifierForRackEquipment;
        private SqlCeCommand m_selectFloorEquipment;
        private SqlCeCommand m_selectParentRoomIdentifierForRackEquipment;
        private SqlCeCommand m_selectParentIdentifiersForRackEquipment;
        private SqlCeCommand m_deleteRackEquipment;
        private SqlCeCommand m_updateRackEquipmentLocation;
        private SqlCeCommand m_selectRackEquipment;
        private SqlCeCommand m_insertRackEquipment;
        private SqlCeCommand m_selectCustomPropertiesForParent;
        private SqlCeCommand m_updateRackEquipmentContainer;
        private SqlCeCommand m_updateRackEquipmentContainerItem;
        private SqlCeCommand m_selectParentRoomIdentifierForRackEquipmentContainer;
        private SqlCeCommand m_selectParentFloorEquipmentIdentifierForRackEquipmentContainer;
        /// <summary>
        /// Backs SelectParentIdentifiersForRackEquipmentContainer, the three-column ancestor
        /// lookup, despite the singular in its own name.
        /// </summary>
        private SqlCeCommand m_selectParentIdentifierForRackEquipmentContainer;
        private SqlCeCommand m_deleteRackEquipmentContainer;
        private SqlCeCommand m_updateRackEquipmentContainerLocation;
        private SqlCeCommand m_selectRackEquipmentContainer;
        private SqlCeCommand m_insertRackEquipmentContainer;
        /// <summary>
        /// Backs SelectRackEquipmentContainerForPerent, the list of containers under one parent.
        /// </summary>
        private SqlCeCommand m_selectRackEquipmentContainerForParent;
        /// <summary>
        /// Backs SelectParentIdentifiersForRackEquipmentContainerItem, which reads only the single
        /// ParentIdentifier column of an item.
        /// </summary>
        private SqlCeCommand m_selectParentIdentifierForRackEquipmentContainerItem;
        private SqlCeCommand m_selectDeviceById;
        private SqlCeCommand m_deleteDevice;
        private SqlCeCommand m_selectTagIdentifiersForParentEquipment;
        private SqlCeCommand m_selectTag;
        private SqlCeCommand m_selectTagsInCatalog;
        private SqlCeCommand m_insertTagRelation;
        /// <summary>
        /// Backs DeleteTagRelation; it removes TagRelation link rows, not CatalogTag records.
        /// </summary>
        private SqlCeCommand m_deleteTagItem;
        private SqlCeCommand m_insertCustomProperty;
        private SqlCeCommand m_deleteCustomProperty;
        private SqlCeCommand m_selectPowerCablesForPowerConsumer;
        private SqlCeCommand m_selectPowerCablesForPowerDistributor;
        private SqlCeCommand m_insertPowerCable;
        private SqlCeCommand m_deletePowerCable;
        private SqlCeCommand m_selectParentIdentifiersForPowerCable;
        private SqlCeCommand m_selectConnectorRoutesForParent;
        private SqlCeCommand m_insertConnectorRoute;
        private SqlCeCommand m_deleteConnectorRoute;
        private SqlCeCommand m_selectSubCategoriesForCategory;
        private SqlCeCommand m_selectCatalogItemsForCategory;
        private SqlCeCommand m_selectFilteredCatalogItems;
        private SqlCeCommand m_selectProductCatalogItem;
        private SqlCeCommand m_selectRackEquipmentByBarcode;
        private SqlCeCommand m_selectFloorEquipmentByBarcode;
        private SqlCeCommand m_selectWorkOrderTasksRelatedToSourceAndDestination;
        private SqlCeCommand m_selectParentWorkOrderIdentifierForTask;
        private SqlCeCommand m_selectWorkOrder;
        private SqlCeCommand m_selectRackEquipmentContainerItem;
        private SqlCeCommand m_selectRackEquipmentContainerItemsInEnclosure;
        private SqlCeCommand m_insertRackEquipmentContainerItem;
        private SqlCeCommand m_updateRackEquipmentContainerItemParent;
        private SqlCeCommand m_updateRackEquipmentContainerItemStageAndLink;
        private SqlCeCommand m_deleteRackEquipmentContainerItem;
        /// <summary>
        /// Backs SelectBladeByBarcode, which searches RackEquipmentContainerItems rather than
        /// RackEquipment.
        /// </summary>
        private SqlCeCommand m_selectBladeByBarcode;

        #endregion

        /// <summary>
        /// Only stores the connection and builds no command, so construction costs nothing.
        /// Commands are created and prepared on each method's first call, and that is when the
        /// connection is first used.
        /// </summary>
        public SQLCommandFactory(SqlCeConnection sqlConnection)
        {
            this.m_sqlConnection = sqlConnection;
        }

        /// <summary>
        /// Runs only when Dispose was never called. It passes false, and Dispose(false) skips the
        /// whole cleanup block, so finalization leaves the cached commands untouched.
        /// </summary>
        ~SQLCommandFactory()
        {
            Dispose(false);
        }


        /// <summary>
        /// Set this before fetching commands that should run inside a transaction, and set it back
        /// after commit or rollback. Each method copies the current value onto its command at fetch
        /// time, so a command keeps the transaction it was last fetched with until it is fetched
        /// again.
        /// </summary>
        public SqlCeTransaction Transaction
        {
            get { return m_sqlTransaction; }
            set { this.m_sqlTransaction = value; }
        }

        #region SynchronizeManager

        /// <summary>
        /// Reads every row of SynchronizeInfo with no filter. The columns arrive as Server, Port,
        /// Username, UserRole, CoreVersion, ChangeVersion, CapacityVersion, and readers depend on
        /// that ordinal order, so reordering the list here means changing every consumer.
        /// </summary>
        public SqlCeCommand SelectSyncronizeInfo()
        {
            // Lazy creation: the first call finds the field null, then builds and prepares the
            // command. Every later call skips straight to rebinding the transaction.
            if (this.m_selectSynchronizeInfo == null)
            {
                // The verbatim string keeps the line breaks and indentation inside the SQL text.
                // They are only whitespace to the query parser and do not change the statement.
                this.m_selectSynchronizeInfo = new SqlCeCommand(
                    @"SELECT Server, Port, Username, UserRole, CoreVersion, ChangeVersion, CapacityVersion
                                   FROM SynchronizeInfo;",
                    this.m_sqlConnection
                );
                // Prepared once, right after creation. A statement without parameters needs no
                // parameter declarations first, unlike every parameterised method below.
                this.m_selectSynchronizeInfo.Prepare();
            }

            // Reassigned on every call because the command outlives any single transaction.
            // Without this line, a command fetched after a commit would keep the transaction it
            // had from an earlier fetch.
            this.m_selectSynchronizeInfo.Transaction = this.m_sqlTransaction;

            // The same instance is returned every time. Callers should not dispose it, because
            // this factory's Dispose does that and the field keeps pointing at it.
            return this.m_selectSynchronizeInfo;
        }

        #endregion

        #region WorkOrderManager

        /// <summary>
        /// Returns every work order, highest OrderNumber first, through ORDER BY OrderNumber DESC.
        /// Identifier is at ordinal 0, ahead of the seven columns that SelectWorkOrder also
        /// returns.
        /// </summary>
        public SqlCeCommand SelectAllWorkOrders()
        {
            if (this.m_selectAllWorkOrders == null)
            {
                this.m_selectAllWorkOrders = new SqlCeCommand(
                    @"SELECT Identifier, OrderNumber, AssignedTo, Comment, Summary, NeededByDate, Priority, Status
                                   FROM WorkOrder
                                   ORDER BY OrderNumber DESC;",
                    this.m_sqlConnection
                );
                this.m_selectAllWorkOrders.Prepare();
            }

            this.m_selectAllWorkOrders.Transaction = m_sqlTransaction;

            return this.m_selectAllWorkOrders;
        }

        /// <summary>
        /// Lists the tasks of one work order by their ParentIdentifier. The eleven-column list is
        /// identical to the one in SelectWorkOrderTasksRelatedToSourceAndDestination, so one row
        /// reader can map results from either by ordinal. An identifier that matches nothing yields
        /// an empty reader.
        /// </summary>
        public SqlCeCommand SelectWorkOrderTasksForParent(Guid parentIdentifier)
        {
            if (this.m_selectWorkOrderTasksForParent == null)
            {
                this.m_selectWorkOrderTasksForParent = new SqlCeCommand(
                    @"SELECT Identifier, TaskType, OrderNumber, Status, ItemName, SourceItemLocation, SourceItemIdentifier, DestinationItemLocation, DestinationItemIdentifier, PowerPhase, Text
                                   FROM WorkOrderTask
                                   WHERE (ParentIdentifier = @parentIdentifier);",
                    this.m_sqlConnection
                );
                // Declared with its SQL type before Prepare, so the prepared statement knows the
                // parameter is a GUID. Its value is filled in on each call further down.
                this.m_selectWorkOrderTasksForParent.Parameters.Add("@parentIdentifier", SqlDbType.UniqueIdentifier);
                this.m_selectWorkOrderTasksForParent.Prepare();
            }

            this.m_selectWorkOrderTasksForParent.Transaction = this.m_sqlTransaction;
            // Parameters are addressed by position here, so each index must follow the order of
            // the Add calls above; the names play no part in this assignment.
            this.m_selectWorkOrderTasksForParent.Parameters[0].Value = parentIdentifier;

            return this.m_selectWorkOrderTasksForParent;
        }

        /// <summary>
        /// Writes only the Status column of one task, chosen by Identifier, and leaves every other
        /// task column as it was. An unknown identifier updates zero rows, which shows up only in
        /// the affected-row count the caller gets on execution.
        /// </summary>
        public SqlCeCommand UpdateWorkOrderTask(DALDARA.Mobile.Model.WorkOrderTask workOrderTask)
        {
            if (this.m_updateWorkOrderTask == null)
            {
                this.m_updateWorkOrderTask = new SqlCeCommand(
                    @"UPDATE WorkOrderTask
                                   SET Status = @status
                                   WHERE (Identifier = @identifier);",
                    this.m_sqlConnection
                );
                // Added in binding order: status at index 0, identifier at index 1, which is how
                // the values are assigned below.
                this.m_updateWorkOrderTask.Parameters.Add("@status", SqlDbType.TinyInt);
                this.m_updateWorkOrderTask.Parameters.Add("@identifier", SqlDbType.UniqueIdentifier);
                this.m_updateWorkOrderTask.Prepare();
            }

            this.m_updateWorkOrderTask.Transaction = m_sqlTransaction;
            // The status enum is stored as its number in a TinyInt column. If the enum's numbers
            // went above 255, the cast would wrap in unchecked code, so 256 would be stored as 0.
            this.m_updateWorkOrderTask.Parameters[0].Value = (byte)workOrderTask.Status;
            this.m_updateWorkOrderTask.Parameters[1].Value = workOrderTask.Identifier;

            return this.m_updateWorkOrderTask;
        }

        /// <summary>
        /// Writes Comment and Status of one work order, chosen by Identifier. Order number,
        /// assignee, summary, needed-by date and priority are not touched, so they keep whatever
        /// the last synchronisation stored.
        /// </summary>
        public SqlCeCommand UpdateWorkOrder(DALDARA.Mobile.Model.WorkOrder workOrder)
        {
            if (this.m_updateWorkOrder == null)
            {
                this.m_updateWorkOrder = new SqlCeCommand(
                    @"UPDATE WorkOrder
                                   SET Comment = @comment, Status = @status
                                   WHERE (Identifier = @identifier);",
                    this.m_sqlConnection
                ); ;
                // Comment is declared as NVarChar of 3000, the widest text declaration in this
                // factory apart from the 3000-wide custom property value and connector route.
                this.m_updateWorkOrder.Parameters.Add("@comment", SqlDbType.NVarChar, 3000);
                this.m_updateWorkOrder.Parameters.Add("@status", SqlDbType.TinyInt);
                this.m_updateWorkOrder.Parameters.Add("@identifier", SqlDbType.UniqueIdentifier);
                this.m_updateWorkOrder.Prepare();
            }

            this.m_updateWorkOrder.Transaction = m_sqlTransaction;
            this.m_updateWorkOrder.Parameters[0].Value = workOrder.Comment;
            this.m_updateWorkOrder.Parameters[1].Value = (byte)workOrder.Status;
            // The identifier is bound last, at index 2, because it was added last, even though the
            // model property order would suggest otherwise.
            this.m_updateWorkOrder.Parameters[2].Value = workOrder.Identifier;

            return this.m_updateWorkOrder;
        }

        #endregion
        #region FacilityMapManager

        /// <summary>
        /// Returns all rooms in no particular order, since the statement has no ORDER BY. Any
        /// display ordering is up to the caller. The columns are Identifier, Label, Location,
        /// RoomType.
        /// </summary>
        public SqlCeCommand SelectAllRooms()
        {
            if (this.m_selectAllRooms == null)
            {
                this.m_selectAllRooms = new SqlCeCommand(
                    @"SELECT Identifier, Label, Location, RoomType
                                   FROM Room;",
                    this.m_sqlConnection
                );
                this.m_selectAllRooms.Prepare();
            }

            this.m_selectAllRooms.Transaction = m_sqlTransaction;

            return this.m_selectAllRooms;
        }

        /// <summary>
        /// Lists floor equipment whose ParentIdentifier equals the argument. Its twelve columns
        /// start Identifier, EquipmentType, Label, Barcode, DeviceId. SelectFloorEquipmentByBarcode
        /// puts DeviceId before Label and omits Barcode, so readers for the two queries must use
        /// different ordinals.
        /// </summary>
        public SqlCeCommand SelectFloorEquipmentForParent(Guid parentIdentifier)
        {
            if (this.m_selectFloorEquipmentForParent == null)
            {
                this.m_selectFloorEquipmentForParent = new SqlCeCommand(
                    @"SELECT Identifier, EquipmentType, Label, Barcode, DeviceId, ModelName, LogicName, RowLocationName, RowRank, Manufacturer, PartNumber, UHeight
                                   FROM FloorEquipment
                                   WHERE (ParentIdentifier = @parentIdentifier);",
                    this.m_sqlConnection
                );
                this.m_selectFloorEquipmentForParent.Parameters.Add("@parentIdentifier", SqlDbType.UniqueIdentifier);
                this.m_selectFloorEquipmentForParent.Prepare();
            }

            this.m_selectFloorEquipmentForParent.Transaction = m_sqlTransaction;
            this.m_selectFloorEquipmentForParent.Parameters[0].Value = parentIdentifier;

            return this.m_selectFloorEquipmentForParent;
        }

        /// <summary>
        /// Changes only Label and Barcode of one floor equipment row. SelectFloorEquipmentByBarcode
        /// matches the Barcode written here exactly, so a rescanned code becomes findable as soon
        /// as this update runs.
        /// </summary>
        public SqlCeCommand UpdateFloorEquipment(DALDARA.Mobile.Model.FloorEquipment floorEquipment)
        {
            if (this.m_updateFloorEquipment == null)
            {
                this.m_updateFloorEquipment = new SqlCeCommand(
                    @"UPDATE FloorEquipment
                                   SET Label = @label, Barcode = @barcode
                                   WHERE (Identifier = @identifier);",
                    this.m_sqlConnection
                );
                // Both text values are declared with a size of 255 characters, the usual width for
                // labels and barcodes throughout this factory.
                this.m_updateFloorEquipment.Parameters.Add("@label", SqlDbType.NVarChar, 255);
                this.m_updateFloorEquipment.Parameters.Add("@barcode", SqlDbType.NVarChar, 255);
                this.m_updateFloorEquipment.Parameters.Add("@identifier", SqlDbType.UniqueIdentifier);
                this.m_updateFloorEquipment.Prepare();
            }

            this.m_updateFloorEquipment.Transaction = m_sqlTransaction;
            this.m_updateFloorEquipment.Parameters[0].Value = floorEquipment.Label;
            this.m_updateFloorEquipment.Parameters[1].Value = floorEquipment.Barcode;
            this.m_updateFloorEquipment.Parameters[2].Value = floorEquipment.Identifier;

            return this.m_updateFloorEquipment;
        }

        /// <summary>
        /// Lists rack equipment by ParentIdentifier only. RoomIdentifier and
        /// FloorEquipmentIdentifier are not consulted, so passing a room's identifier returns just
        /// the rows whose immediate parent is that room. It returns nineteen columns. After
        /// Identifier they follow the same order as SelectRackEquipment, so one mapper works for
        /// both with an offset of one.
        /// </summary>
        public SqlCeCommand SelectRackEquipmentForParent(Guid parentIdentifier)
        {
            if (this.m_selectRackEquipmentForParent == null)
            {
                this.m_selectRackEquipmentForParent = new SqlCeCommand(
                    @"SELECT Identifier, EquipmentPowerType, EquipmentType, Label, Manufacturer, PartNumber, Barcode, DeviceId, ModelName, LinkedEquipmentLocation, LinkedEquipmentIdentifier, Stage, RackMountPosition, BottomUPosition, UHeight, PowerRedundancy, PhaseVoltageBits, AvailableRackMountPositions, PowerPhases
                                   FROM RackEquipment
                                   WHERE (ParentIdentifier = @parentIdentifier);",
                    this.m_sqlConnection
                );
                // One GUID parameter, bound to index 0 on every call before the command is
                // returned.
                this.m_selectRackEquipmentForParent.Parameters.Add("@parentIdentifier", SqlDbType.UniqueIdentifier);
                this.m_selectRackEquipmentForParent.Prepare();
            }

            this.m_selectRackEquipmentForParent.Transaction = m_sqlTransaction;
            this.m_selectRackEquipmentForParent.Parameters[0].Value = parentIdentifier;

            return this.m_selectRackEquipmentForParent;
        }

        /// <summary>
        /// Writes ten descriptive columns of one RackEquipmentContainer row from a RackEquipment
        /// model. Parent, room, floor equipment, mount positions and type columns are not part of
        /// it; UpdateRackEquipmentContainerLocation handles placement. The statement and parameter
        /// list match UpdateRackEquipment column for column, differing only in the table name.
        /// </summary>
        public SqlCeCommand UpdateRackEquipmentContainer(DALDARA.Mobile.Model.RackEquipment rackEquipmentContainer)
        {
            if (this.m_updateRackEquipmentContainer == null)
            {
                this.m_updateRackEquipmentContainer = new SqlCeCommand(
                    @"UPDATE RackEquipmentContainer
                                   SET Label = @label, Manufacturer = @manufacturer, PartNumber = @partNumber, Barcode = @barcode, ModelName = @modelName, LinkedEquipmentLocation = @linkedEquipmentLocation, LinkedEquipmentIdentifier = @linkedEquipmentIdentifier, Stage = @stage, PowerRedundancy = @powerRedundancy, UHeight = @uHeight
                                   WHERE (Identifier = @identifier);",
                    this.m_sqlConnection
                );
                this.m_updateRackEquipmentContainer.Parameters.Add("@label", SqlDbType.NVarChar, 255);
                this.m_updateRackEquipmentContainer.Parameters.Add("@manufacturer", SqlDbType.NVarChar, 255);
                this.m_updateRackEquipmentContainer.Parameters.Add("@partNumber", SqlDbType.NVarChar, 255);
                this.m_updateRackEquipmentContainer.Parameters.Add("@barcode", SqlDbType.NVarChar, 255);
                this.m_updateRackEquipmentContainer.Parameters.Add("@modelName", SqlDbType.NVarChar, 255);
                this.m_updateRackEquipmentContainer.Parameters.Add("@linkedEquipmentLocation", SqlDbType.NVarChar, 255);
                // LinkedEquipmentIdentifier is a GUID while LinkedEquipmentLocation is text. Both
                // are written in the same statement, so a row never keeps an old location next to
                // a new link identifier.
                this.m_updateRackEquipmentContainer.Parameters.Add("@linkedEquipmentIdentifier", SqlDbType.UniqueIdentifier);
                // Stage, PowerRedundancy and UHeight are declared as TinyInt, so every value bound
                // to them must lie between 0 and 255.
                this.m_updateRackEquipmentContainer.Parameters.Add("@stage", SqlDbType.TinyInt);
                this.m_updateRackEquipmentContainer.Parameters.Add("@powerRedundancy", SqlDbType.TinyInt);
                this.m_updateRackEquipmentContainer.Parameters.Add("@uHeight", SqlDbType.TinyInt);
                this.m_updateRackEquipmentContainer.Parameters.Add("@identifier", SqlDbType.UniqueIdentifier);
                this.m_updateRackEquipmentContainer.Prepare();
            }

            this.m_updateRackEquipmentContainer.Transaction = m_sqlTransaction;
            this.m_updateRackEquipmentContainer.Parameters[0].Value = rackEquipmentContainer.Label;
            this.m_updateRackEquipmentContainer.Parameters[1].Value = rackEquipmentContainer.Manufacturer;
            this.m_updateRackEquipmentContainer.Parameters[2].Value = rackEquipmentContainer.PartNumber;
            this.m_updateRackEquipmentContainer.Parameters[3].Value = rackEquipmentContainer.Barcode;
            this.m_updateRackEquipmentContainer.Parameters[4].Value = rackEquipmentContainer.ModelName;
            this.m_updateRackEquipmentContainer.Parameters[5].Value = rackEquipmentContainer.LinkedEquipmentLocation;
            this.m_updateRackEquipmentContainer.Parameters[6].Value = rackEquipmentContainer.LinkedEquipmentIdentifier;
            this.m_updateRackEquipmentContainer.Parameters[7].Value = rackEquipmentContainer.Stage;
            this.m_updateRackEquipmentContainer.Parameters[8].Value = rackEquipmentContainer.PowerRedundancy;
            this.m_updateRackEquipmentContainer.Parameters[9].Value = rackEquipmentContainer.UHeight;
            // Identifier is bound at index 10, the last Add, even though its placeholder appears
            // only in the WHERE clause.
            this.m_updateRackEquipmentContainer.Parameters[10].Value = rackEquipmentContainer.Identifier;

            return this.m_updateRackEquipmentContainer;
        }

        /// <summary>
        /// Same shape as UpdateRackEquipmentContainer but against RackEquipment. Ten descriptive
        /// columns are set from the model, and the row is chosen by Identifier. Placement columns
        /// stay unchanged; UpdateRackEquipmentLocation writes those.
        /// </summary>
        public SqlCeCommand UpdateRackEquipment(DALDARA.Mobile.Model.RackEquipment rackEquipment)
        {
            if (this.m_updateRackEquipment == null)
            {
                this.m_updateRackEquipment = new SqlCeCommand(
                    @"UPDATE RackEquipment
                                   SET Label = @label, Manufacturer = @manufacturer, PartNumber = @partNumber, Barcode = @barcode, ModelName = @modelName, LinkedEquipmentLocation = @linkedEquipmentLocation, LinkedEquipmentIdentifier = @linkedEquipmentIdentifier, Stage = @stage, PowerRedundancy = @powerRedundancy, UHeight = @uHeight
                                   WHERE (Identifier = @identifier);",
                    this.m_sqlConnection
                );
                this.m_updateRackEquipment.Parameters.Add("@label", SqlDbType.NVarChar, 255);
                this.m_updateRackEquipment.Parameters.Add("@manufacturer", SqlDbType.NVarChar, 255);
                this.m_updateRackEquipment.Parameters.Add("@partNumber", SqlDbType.NVarChar, 255);
                this.m_updateRackEquipment.Parameters.Add("@barcode", SqlDbType.NVarChar, 255);
                this.m_updateRackEquipment.Parameters.Add("@modelName", SqlDbType.NVarChar, 255);
                this.m_updateRackEquipment.Parameters.Add("@linkedEquipmentLocation", SqlDbType.NVarChar, 255);
                this.m_updateRackEquipment.Parameters.Add("@linkedEquipmentIdentifier", SqlDbType.UniqueIdentifier);
                this.m_updateRackEquipment.Parameters.Add("@stage", SqlDbType.TinyInt);
                this.m_updateRackEquipment.Parameters.Add("@powerRedundancy", SqlDbType.TinyInt);
                this.m_updateRackEquipment.Parameters.Add("@uHeight", SqlDbType.TinyInt);
                this.m_updateRackEquipment.Parameters.Add("@identifier", SqlDbType.UniqueIdentifier);
                this.m_updateRackEquipment.Prepare();
            }

            this.m_updateRackEquipment.Transaction = m_sqlTransaction;
            // Indices 0 to 10 line up with the eleven Add calls above. Inserting a parameter in
            // the middle of the Add sequence means shifting every later index here.
            this.m_updateRackEquipment.Parameters[0].Value = rackEquipment.Label;
            this.m_updateRackEquipment.Parameters[1].Value = rackEquipment.Manufacturer;
            this.m_updateRackEquipment.Parameters[2].Value = rackEquipment.PartNumber;
            this.m_updateRackEquipment.Parameters[3].Value = rackEquipment.Barcode;
            this.m_updateRackEquipment.Parameters[4].Value = rackEquipment.ModelName;
            this.m_updateRackEquipment.Parameters[5].Value = rackEquipment.LinkedEquipmentLocation;
            this.m_updateRackEquipment.Parameters[6].Value = rackEquipment.LinkedEquipmentIdentifier;
            this.m_updateRackEquipment.Parameters[7].Value = rackEquipment.Stage;
            this.m_updateRackEquipment.Parameters[8].Value = rackEquipment.PowerRedundancy;
            this.m_updateRackEquipment.Parameters[9].Value = rackEquipment.UHeight;
            this.m_updateRackEquipment.Parameters[10].Value = rackEquipment.Identifier;

            return this.m_updateRackEquipment;
        }

        /// <summary>
        /// Takes the identifier, label and barcode as plain arguments instead of a model, and
        /// changes only those two columns of one RackEquipmentContainerItems row.
        /// SelectBladeByBarcode later matches the stored barcode exactly.
        /// </summary>
        public SqlCeCommand UpdateRackEquipmentContainerItem(Guid identifier, string label, string barcode)
        {
            if (this.m_updateRackEquipmentContainerItem == null)
            {
                this.m_updateRackEquipmentContainerItem = new SqlCeCommand(
                    @"UPDATE RackEquipmentContainerItems
                                   SET Label = @label, Barcode = @barcode
                                   WHERE (Identifier = @identifier);",
                    this.m_sqlConnection
                ); ;
                this.m_updateRackEquipmentContainerItem.Parameters.Add("@label", SqlDbType.NVarChar, 255);
                this.m_updateRackEquipmentContainerItem.Parameters.Add("@barcode", SqlDbType.NVarChar, 255);
                this.m_updateRackEquipmentContainerItem.Parameters.Add("@identifier", SqlDbType.UniqueIdentifier);
                this.m_updateRackEquipmentContainerItem.Prepare();
            }

            this.m_updateRackEquipmentContainerItem.Transaction = m_sqlTransaction;
            // Arguments are bound in Add order: label at 0, barcode at 1, identifier at 2.
            this.m_updateRackEquipmentContainerItem.Parameters[0].Value = label;
            this.m_updateRackEquipmentContainerItem.Parameters[1].Value = barcode;
            this.m_updateRackEquipmentContainerItem.Parameters[2].Value = identifier;

            return this.m_updateRackEquipmentContainerItem;
        }

        /// <summary>
        /// Reads the ParentIdentifier column of one floor equipment row, which this method treats
        /// as the room. With ExecuteScalar the caller gets the GUID, or null when no row has that
        /// identifier.
        /// </summary>
        public SqlCeCommand SelectParentRoomIdentifierForFloorEquipment(Guid floorEquipmentIdentifier)
        {
            if (this.m_selectParentRoomIdentifierForFloorEquipment == null)
            {
                this.m_selectParentRoomIdentifierForFloorEquipment = new SqlCeCommand(
                    @"SELECT ParentIdentifier
                                   FROM FloorEquipment
                                   WHERE (Identifier = @identifier);",
                    this.m_sqlConnection
                );
                this.m_selectParentRoomIdentifierForFloorEquipment.Parameters.Add("@identifier", SqlDbType.UniqueIdentifier);
                this.m_selectParentRoomIdentifierForFloorEquipment.Prepare();
            }

            this.m_selectParentRoomIdentifierForFloorEquipment.Transaction = m_sqlTransaction;
            this.m_selectParentRoomIdentifierForFloorEquipment.Parameters[0].Value = floorEquipmentIdentifier;

            return this.m_selectParentRoomIdentifierForFloorEquipment;
        }

        /// <summary>
        /// Fetches Label, Location and RoomType of one room. Identifier is left out of the columns
        /// because the caller already holds it. It can follow
        /// SelectParentRoomIdentifierForFloorEquipment to go from a floor equipment row to its
        /// room's details.
        /// </summary>
        public SqlCeCommand SelectRoom(Guid roomIdentifier)
        {
            if (this.m_selectRoom == null)
            {
                this.m_selectRoom = new SqlCeCommand(
                    @"SELECT Label, Location, RoomType
                                  FROM Room
                                  WHERE (Identifier = @identifier);",
                    this.m_sqlConnection
                );
                this.m_selectRoom.Parameters.Add("@identifier", SqlDbType.UniqueIdentifier);
                this.m_selectRoom.Prepare();
            }

            this.m_selectRoom.Transaction = m_sqlTransaction;
            this.m_selectRoom.Parameters[0].Value = roomIdentifier;

            return this.m_selectRoom;
        }

        /// <summary>
        /// Reads the FloorEquipmentIdentifier column of RackEquipment, not ParentIdentifier. Rack
        /// equipment keeps its floor equipment ancestor in a column of its own, and this lookup
        /// returns that column independently of the immediate parent.
        /// </summary>
        public SqlCeCommand SelectParentFloorEquipmentIdentifierForRackEquipment(Guid equipmentIdentifier)
        {
            if (this.m_selectParentFloorEquipmentIdentifierForRackEquipment == null)
            {
                this.m_selectParentFloorEquipmentIdentifierForRackEquipment = new SqlCeCommand(
                    @"SELECT FloorEquipmentIdentifier
                                   FROM RackEquipment
                                   WHERE (Identifier = @identifier);",
                    this.m_sqlConnection
                );
                this.m_selectParentFloorEquipmentIdentifierForRackEquipment.Parameters.Add("@identifier", SqlDbType.UniqueIdentifier);
                this.m_selectParentFloorEquipmentIdentifierForRackEquipment.Prepare();
            }

            this.m_selectParentFloorEquipmentIdentifierForRackEquipment.Transaction = m_sqlTransaction;
            this.m_selectParentFloorEquipmentIdentifierForRackEquipment.Parameters[0].Value = equipmentIdentifier;

            return this.m_selectParentFloorEquipmentIdentifierForRackEquipment;
        }

        /// <summary>
        /// Single floor equipment row by Identifier. Its eleven columns start with Label, an order
        /// of their own that matches neither the for-parent query nor the barcode query.
        /// </summary>
        public SqlCeCommand SelectFloorEquipment(Guid floorEquipmentIdentifier)
        {
            if (this.m_selectFloorEquipment == null)
            {
                this.m_selectFloorEquipment = new SqlCeCommand(
                    @"SELECT Label, EquipmentType, Barcode, DeviceId, ModelName, LogicName, RowLocationName, RowRank, Manufacturer, PartNumber, UHeight
                                   FROM FloorEquipment
                                   WHERE (Identifier = @identifier);",
                    this.m_sqlConnection
                );
                this.m_selectFloorEquipment.Parameters.Add("@identifier", SqlDbType.UniqueIdentifier);
                this.m_selectFloorEquipment.Prepare();
            }

            this.m_selectFloorEquipment.Transaction = m_sqlTransaction;
            this.m_selectFloorEquipment.Parameters[0].Value = floorEquipmentIdentifier;

            return this.m_selectFloorEquipment;
        }

        /// <summary>
        /// Reads the RoomIdentifier stored on a rack equipment row. Only InsertRackEquipment and
        /// UpdateRackEquipmentLocation write that column, so the answer is as current as the last
        /// of those calls.
        /// </summary>
        public SqlCeCommand SelectParentRoomIdentifierForRackEquipment(Guid equipmentIdentifier)
        {
            if (this.m_selectParentRoomIdentifierForRackEquipment == null)
            {
                this.m_selectParentRoomIdentifierForRackEquipment = new SqlCeCommand(
                    @"SELECT RoomIdentifier
                                   FROM RackEquipment
                                   WHERE (Identifier = @identifier);",
                    this.m_sqlConnection
                );
                this.m_selectParentRoomIdentifierForRackEquipment.Parameters.Add("@identifier", SqlDbType.UniqueIdentifier);
                this.m_selectParentRoomIdentifierForRackEquipment.Prepare();
            }

            this.m_selectParentRoomIdentifierForRackEquipment.Transaction = m_sqlTransaction;
            this.m_selectParentRoomIdentifierForRackEquipment.Parameters[0].Value = equipmentIdentifier;

            return this.m_selectParentRoomIdentifierForRackEquipment;
        }

        /// <summary>
        /// Same lookup as the one for rack equipment, but against RackEquipmentContainer. Its
        /// RoomIdentifier is written only by InsertRackEquipmentContainer and
        /// UpdateRackEquipmentContainerLocation.
        /// </summary>
        public SqlCeCommand SelectParentRoomIdentifierForRackEquipmentContainer(Guid equipmentIdentifier)
        {
            if (this.m_selectParentRoomIdentifierForRackEquipmentContainer == null)
            {
                this.m_selectParentRoomIdentifierForRackEquipmentContainer = new SqlCeCommand(
                    @"SELECT RoomIdentifier
                                   FROM RackEquipmentContainer
                                   WHERE (Identifier = @identifier);",
                    this.m_sqlConnection
                );
                this.m_selectParentRoomIdentifierForRackEquipmentContainer.Parameters.Add("@identifier", SqlDbType.UniqueIdentifier);
                this.m_selectParentRoomIdentifierForRackEquipmentContainer.Prepare();
            }

            this.m_selectParentRoomIdentifierForRackEquipmentContainer.Transaction = m_sqlTransaction;
            this.m_selectParentRoomIdentifierForRackEquipmentContainer.Parameters[0].Value = equipmentIdentifier;

            return this.m_selectParentRoomIdentifierForRackEquipmentContainer;
        }

        /// <summary>
        /// Reads the floor equipment ancestor stored on a container row, independent of its
        /// ParentIdentifier. It mirrors SelectParentFloorEquipmentIdentifierForRackEquipment.
        /// </summary>
        public SqlCeCommand SelectParentFloorEquipmentIdentifierForRackEquipmentContainer(Guid equipmentIdentifier)
        {
            if (this.m_selectParentFloorEquipmentIdentifierForRackEquipmentContainer == null)
            {
                this.m_selectParentFloorEquipmentIdentifierForRackEquipmentContainer = new SqlCeCommand(
                    @"SELECT FloorEquipmentIdentifier
                                   FROM RackEquipmentContainer
                                   WHERE (Identifier = @identifier);",
                    this.m_sqlConnection
                );
                this.m_selectParentFloorEquipmentIdentifierForRackEquipmentContainer.Parameters.Add("@identifier", SqlDbType.UniqueIdentifier);
                this.m_selectParentFloorEquipmentIdentifierForRackEquipmentContainer.Prepare();
            }

            this.m_selectParentFloorEquipmentIdentifierForRackEquipmentContainer.Transaction = m_sqlTransaction;
            this.m_selectParentFloorEquipmentIdentifierForRackEquipmentContainer.Parameters[0].Value = equipmentIdentifier;

            return this.m_selectParentFloorEquipmentIdentifierForRackEquipmentContainer;
        }

        /// <summary>
        /// Returns all three stored ancestors of a container in one query: ParentIdentifier at
        /// ordinal 0, RoomIdentifier at 1, FloorEquipmentIdentifier at 2. It replaces three
        /// single-column round trips when a caller needs the full placement.
        /// </summary>
        public SqlCeCommand SelectParentIdentifiersForRackEquipmentContainer(Guid equipmentIdentifier)
        {
            if (this.m_selectParentIdentifierForRackEquipmentContainer == null)
            {
                this.m_selectParentIdentifierForRackEquipmentContainer = new SqlCeCommand(
                    @"SELECT ParentIdentifier, RoomIdentifier, FloorEquipmentIdentifier
                                   FROM RackEquipmentContainer
                                   WHERE (Identifier = @identifier);",
                    this.m_sqlConnection
                );
                this.m_selectParentIdentifierForRackEquipmentContainer.Parameters.Add("@identifier", SqlDbType.UniqueIdentifier);
                this.m_selectParentIdentifierForRackEquipmentContainer.Prepare();
            }

            this.m_selectParentIdentifierForRackEquipmentContainer.Transaction = m_sqlTransaction;
            this.m_selectParentIdentifierForRackEquipmentContainer.Parameters[0].Value = equipmentIdentifier;

            return this.m_selectParentIdentifierForRackEquipmentContainer;
        }

        /// <summary>
        /// The RackEquipment counterpart of the container query above, with the same three columns
        /// in the same ordinals 0, 1 and 2, so one reader routine serves both.
        /// </summary>
        public SqlCeCommand SelectParentIdentifiersForRackEquipment(Guid equipmentIdentifier)
        {
            if (this.m_selectParentIdentifiersForRackEquipment == null)
            {
                this.m_selectParentIdentifiersForRackEquipment = new SqlCeCommand(
                    @"SELECT ParentIdentifier, RoomIdentifier, FloorEquipmentIdentifier
                                   FROM RackEquipment
                                   WHERE (Identifier = @identifier);",
                    this.m_sqlConnection
                );
                this.m_selectParentIdentifiersForRackEquipment.Parameters.Add("@identifier", SqlDbType.UniqueIdentifier);
                this.m_selectParentIdentifiersForRackEquipment.Prepare();
            }

            this.m_selectParentIdentifiersForRackEquipment.Transaction = m_sqlTransaction;
            this.m_selectParentIdentifiersForRackEquipment.Parameters[0].Value = equipmentIdentifier;

            return this.m_selectParentIdentifiersForRackEquipment;
        }

        /// <summary>
        /// Deletes by Identifier from RackEquipmentContainer alone. Rows in other tables that refer
        /// to the container, such as its items, tags, custom properties or cables, are not part of
        /// this statement.
        /// </summary>
        public SqlCeCommand DeleteRackEquipmentContainer(Guid equipmentIdentifier)
        {
            if (this.m_deleteRackEquipmentContainer == null)
            {
                this.m_deleteRackEquipmentContainer = new SqlCeCommand(
                    @"DELETE FROM RackEquipmentContainer
                                   WHERE (Identifier = @identifier);",
                    this.m_sqlConnection
                );
                this.m_deleteRackEquipmentContainer.Parameters.Add("@identifier", SqlDbType.UniqueIdentifier);
                this.m_deleteRackEquipmentContainer.Prepare();
            }

            this.m_deleteRackEquipmentContainer.Transaction = m_sqlTransaction;
            this.m_deleteRackEquipmentContainer.Parameters[0].Value = equipmentIdentifier;

            return this.m_deleteRackEquipmentContainer;
        }

        /// <summary>
        /// Deletes one RackEquipment row by Identifier. No other table appears in the statement, so
        /// related tag, custom property or cable rows are handled, if at all, by separate commands.
        /// </summary>
        public SqlCeCommand DeleteRackEquipment(Guid equipmentIdentifier)
        {
            if (this.m_deleteRackEquipment == null)
            {
                this.m_deleteRackEquipment = new SqlCeCommand(
                    @"DELETE FROM RackEquipment
                                   WHERE (Identifier = @identifier);",
                    this.m_sqlConnection
                );
                this.m_deleteRackEquipment.Parameters.Add("@identifier", SqlDbType.UniqueIdentifier);
                this.m_deleteRackEquipment.Prepare();
            }

            this.m_deleteRackEquipment.Transaction = m_sqlTransaction;
            this.m_deleteRackEquipment.Parameters[0].Value = equipmentIdentifier;

            return this.m_deleteRackEquipment;
        }

        /// <summary>
        /// Moves a rack equipment row. The three ancestor GUIDs come from the arguments, while
        /// link, stage and both mount positions come from the model, so the model must already hold
        /// the new values. For example, a move to a new parent passes that parent's identifier plus
        /// its room and floor equipment, together with a model whose RackMountPosition and
        /// BottomUPosition describe the new spot.
        /// </summary>
        public SqlCeCommand UpdateRackEquipmentLocation(Guid parentIdentifier, Guid roomIdentifier, Guid floorEquipmentIdentifier, DALDARA.Mobile.Model.RackEquipment rackEquipment)
        {
            if (this.m_updateRackEquipmentLocation == null)
            {
                // Only the eight placement-related columns are set. Descriptive columns such as
                // Label, Barcode and UHeight stay as they were.
                this.m_updateRackEquipmentLocation = new SqlCeCommand(
                    @"UPDATE RackEquipment
                                   SET ParentIdentifier = @parentIdentifier, RoomIdentifier = @roomIdentifier, FloorEquipmentIdentifier = @floorEquipmentIdentifier, LinkedEquipmentLocation = @linkedEquipmentLocation, LinkedEquipmentIdentifier = @linkedEquipmentIdentifier, Stage = @stage, RackMountPosition = @rackMountPosition, BottomUPosition = @bottomUPosition
                                   WHERE (Identifier = @identifier);",
                    this.m_sqlConnection
                );
                this.m_updateRackEquipmentLocation.Parameters.Add("@parentIdentifier", SqlDbType.UniqueIdentifier);
                this.m_updateRackEquipmentLocation.Parameters.Add("@roomIdentifier", SqlDbType.UniqueIdentifier);
                this.m_updateRackEquipmentLocation.Parameters.Add("@floorEquipmentIdentifier", SqlDbType.UniqueIdentifier);
                this.m_updateRackEquipmentLocation.Parameters.Add("@linkedEquipmentLocation", SqlDbType.NVarChar, 255);
                this.m_updateRackEquipmentLocation.Parameters.Add("@linkedEquipmentIdentifier", SqlDbType.UniqueIdentifier);
                this.m_updateRackEquipmentLocation.Parameters.Add("@stage", SqlDbType.TinyInt);
                this.m_updateRackEquipmentLocation.Parameters.Add("@rackMountPosition", SqlDbType.TinyInt);
                this.m_updateRackEquipmentLocation.Parameters.Add("@bottomUPosition", SqlDbType.TinyInt);
                this.m_updateRackEquipmentLocation.Parameters.Add("@identifier", SqlDbType.UniqueIdentifier);
                this.m_updateRackEquipmentLocation.Prepare();
            }

            this.m_updateRackEquipmentLocation.Transaction = m_sqlTransaction;
            this.m_updateRackEquipmentLocation.Parameters[0].Value = parentIdentifier;
            this.m_updateRackEquipmentLocation.Parameters[1].Value = roomIdentifier;
            this.m_updateRackEquipmentLocation.Parameters[2].Value = floorEquipmentIdentifier;
            this.m_updateRackEquipmentLocation.Parameters[3].Value = rackEquipment.LinkedEquipmentLocation;
            this.m_updateRackEquipmentLocation.Parameters[4].Value = rackEquipment.LinkedEquipmentIdentifier;
            // Stage, RackMountPosition and BottomUPosition go into TinyInt parameters, so their
            // values must fit between 0 and 255.
            this.m_updateRackEquipmentLocation.Parameters[5].Value = rackEquipment.Stage;
            this.m_updateRackEquipmentLocation.Parameters[6].Value = rackEquipment.RackMountPosition;
            this.m_updateRackEquipmentLocation.Parameters[7].Value = rackEquipment.BottomUPosition;
            this.m_updateRackEquipmentLocation.Parameters[8].Value = rackEquipment.Identifier;

            return this.m_updateRackEquipmentLocation;
        }

        /// <summary>
        /// Single rack equipment row by Identifier, with the eighteen columns of
        /// SelectRackEquipmentForParent minus the leading Identifier. AvailableRackMountPositions
        /// and PowerPhases come back as the packed numbers the insert methods stored.
        /// </summary>
        public SqlCeCommand SelectRackEquipment(Guid equipmentIdentifier)
        {
            if (this.m_selectRackEquipment == null)
            {
                this.m_selectRackEquipment = new SqlCeCommand(
                    @"SELECT EquipmentPowerType, EquipmentType, Label, Manufacturer, PartNumber, Barcode, DeviceId, ModelName, LinkedEquipmentLocation, LinkedEquipmentIdentifier, Stage, RackMountPosition, BottomUPosition, UHeight, PowerRedundancy, PhaseVoltageBits, AvailableRackMountPositions, PowerPhases
                                   FROM RackEquipment
                                   WHERE (Identifier = @identifier);",
                    this.m_sqlConnection
                );
                this.m_selectRackEquipment.Parameters.Add("@identifier", SqlDbType.UniqueIdentifier);
                this.m_selectRackEquipment.Prepare();
            }

            this.m_selectRackEquipment.Transaction = m_sqlTransaction;
            this.m_selectRackEquipment.Parameters[0].Value = equipmentIdentifier;

            return this.m_selectRackEquipment;
        }

        /// <summary>
        /// Adds a rack equipment row. Its three ancestors are given as arguments and every other
        /// column comes from the model, including Identifier. The statement generates no key, so
        /// running it twice with the same model tries to store a second row with the same
        /// Identifier.
        /// </summary>
        public SqlCeCommand InsertRackEquipment(Guid parentIdentifier, Guid roomIdentifier, Guid floorEquipmentIdentifier, DALDARA.Mobile.Model.RackEquipment rackEquipment)
        {
            if (this.m_insertRackEquipment == null)
            {
                // The INSERT names every column explicitly, so the order of the VALUES list, not
                // the table's column order, decides where each parameter lands.
                this.m_insertRackEquipment = new SqlCeCommand(
                    @"INSERT INTO RackEquipment
                                   (ParentIdentifier, RoomIdentifier, FloorEquipmentIdentifier, Identifier, EquipmentPowerType, EquipmentType, Label, Manufacturer, PartNumber, Barcode, DeviceId, ModelName, LinkedEquipmentLocation, LinkedEquipmentIdentifier, Stage, RackMountPosition, BottomUPosition, UHeight, PowerRedundancy, PhaseVoltageBits, AvailableRackMountPositions, PowerPhases)
                                   VALUES (@parentIdentifier, @roomIdentifier, @floorEquipmentIdentifier, @identifier, @equipmentPowerType, @equipmentType, @label, @manufacturer, @partNumber, @barcode, @deviceId, @modelName, @linkedEquipmentLocation, @linkedEquipmentIdentifier, @stage, @rackMountPosition, @bottomUPosition, @uHeight, @powerRedundancy, @phaseVoltageBits, @availableRackMountPositions, @powerPhases);",
                    this.m_sqlConnection
                );
                this.m_insertRackEquipment.Parameters.Add("@parentIdentifier", SqlDbType.UniqueIdentifier);
                this.m_insertRackEquipment.Parameters.Add("@roomIdentifier", SqlDbType.UniqueIdentifier);
                this.m_insertRackEquipment.Parameters.Add("@floorEquipmentIdentifier", SqlDbType.UniqueIdentifier);
                this.m_insertRackEquipment.Parameters.Add("@identifier", SqlDbType.UniqueIdentifier);
                this.m_insertRackEquipment.Parameters.Add("@equipmentPowerType", SqlDbType.TinyInt);
                this.m_insertRackEquipment.Parameters.Add("@equipmentType", SqlDbType.TinyInt);
                this.m_insertRackEquipment.Parameters.Add("@label", SqlDbType.NVarChar, 255);
                this.m_insertRackEquipment.Parameters.Add("@manufacturer", SqlDbType.NVarChar, 255);
                this.m_insertRackEquipment.Parameters.Add("@partNumber", SqlDbType.NVarChar, 255);
                this.m_insertRackEquipment.Parameters.Add("@barcode", SqlDbType.NVarChar, 255);
                this.m_insertRackEquipment.Parameters.Add("@deviceId", SqlDbType.NVarChar, 255);
                this.m_insertRackEquipment.Parameters.Add("@modelName", SqlDbType.NVarChar, 255);
                this.m_insertRackEquipment.Parameters.Add("@linkedEquipmentLocation", SqlDbType.NVarChar, 255);
                this.m_insertRackEquipment.Parameters.Add("@linkedEquipmentIdentifier", SqlDbType.UniqueIdentifier);
                this.m_insertRackEquipment.Parameters.Add("@stage", SqlDbType.TinyInt);
                this.m_insertRackEquipment.Parameters.Add("@rackMountPosition", SqlDbType.TinyInt);
                this.m_insertRackEquipment.Parameters.Add("@bottomUPosition", SqlDbType.TinyInt);
                this.m_insertRackEquipment.Parameters.Add("@uHeight", SqlDbType.TinyInt);
                this.m_insertRackEquipment.Parameters.Add("@powerRedundancy", SqlDbType.TinyInt);
                // PhaseVoltageBits is the one Int among these parameters; every other number here
                // is TinyInt.
                this.m_insertRackEquipment.Parameters.Add("@phaseVoltageBits", SqlDbType.Int);
                this.m_insertRackEquipment.Parameters.Add("@availableRackMountPositions", SqlDbType.TinyInt);
                this.m_insertRackEquipment.Parameters.Add("@powerPhases", SqlDbType.TinyInt);
                this.m_insertRackEquipment.Prepare();
            }

            this.m_insertRackEquipment.Transaction = m_sqlTransaction;
            this.m_insertRackEquipment.Parameters[0].Value = parentIdentifier;
            this.m_insertRackEquipment.Parameters[1].Value = roomIdentifier;
            this.m_insertRackEquipment.Parameters[2].Value = floorEquipmentIdentifier;
            this.m_insertRackEquipment.Parameters[3].Value = rackEquipment.Identifier;
            // Enums and small numbers are cast to byte for the TinyInt columns. A value above 255
            // wraps in unchecked code, so a BottomUPosition of 260 would be stored as 4.
            this.m_insertRackEquipment.Parameters[4].Value = (byte)rackEquipment.RackEquipmentPowerType;
            this.m_insertRackEquipment.Parameters[5].Value = (byte)rackEquipment.RackEquipmentType;
            this.m_insertRackEquipment.Parameters[6].Value = rackEquipment.Label;
            this.m_insertRackEquipment.Parameters[7].Value = rackEquipment.Manufacturer;
            this.m_insertRackEquipment.Parameters[8].Value = rackEquipment.PartNumber;
            this.m_insertRackEquipment.Parameters[9].Value = rackEquipment.Barcode;
            this.m_insertRackEquipment.Parameters[10].Value = rackEquipment.DeviceId;
            this.m_insertRackEquipment.Parameters[11].Value = rackEquipment.ModelName;
            this.m_insertRackEquipment.Parameters[12].Value = rackEquipment.LinkedEquipmentLocation;
            this.m_insertRackEquipment.Parameters[13].Value = rackEquipment.LinkedEquipmentIdentifier;
            this.m_insertRackEquipment.Parameters[14].Value = (byte)rackEquipment.Stage;
            this.m_insertRackEquipment.Parameters[15].Value = (byte)rackEquipment.RackMountPosition;
            this.m_insertRackEquipment.Parameters[16].Value = (byte)rackEquipment.BottomUPosition;
            this.m_insertRackEquipment.Parameters[17].Value = (byte)rackEquipment.UHeight;
            this.m_insertRackEquipment.Parameters[18].Value = (byte)rackEquipment.PowerRedundancy;
            this.m_insertRackEquipment.Parameters[19].Value = rackEquipment.PowerPhaseVoltageBits;
            // TableColumnConverter packs each collection into a single number, which lands in a
            // TinyInt parameter. Readers of AvailableRackMountPositions and PowerPhases have to
            // unpack the same encoding.
            this.m_insertRackEquipment.Parameters[20].Value = TableColumnConverter.RackMountPositionsToBitmask(rackEquipment.AvailableRackMountPositions);
            this.m_insertRackEquipment.Parameters[21].Value = TableColumnConverter.PhasesToBitmask(rackEquipment.PowerPhases);

            return this.m_insertRackEquipment;
        }

        /// <summary>
        /// Returns Name and Value pairs for any owner GUID. The filter is ParentIdentifier alone
        /// with no owner type, so the same call serves whatever kind of record the identifier
        /// belongs to.
        /// </summary>
        public SqlCeCommand SelectCustomPropertiesForParent(Guid parentIdentifier)
        {
            if (this.m_selectCustomPropertiesForParent == null)
            {
                this.m_selectCustomPropertiesForParent = new SqlCeCommand(
                    @"SELECT Name, Value
                                   FROM CustomProperty
                                   WHERE (ParentIdentifier = @parentIdentifier);",
                    this.m_sqlConnection
                );
                this.m_selectCustomPropertiesForParent.Parameters.Add("@parentIdentifier", SqlDbType.UniqueIdentifier);
                this.m_selectCustomPropertiesForParent.Prepare();
            }

            this.m_selectCustomPropertiesForParent.Transaction = m_sqlTransaction;
            this.m_selectCustomPropertiesForParent.Parameters[0].Value = parentIdentifier;

            return this.m_selectCustomPropertiesForParent;
        }

        /// <summary>
        /// Lists containers under one parent, in twenty-two columns. These are the nineteen of
        /// SelectRackEquipmentForParent in the same order, followed by BayCount, Height and Family
        /// at ordinals 19, 20 and 21.
        /// </summary>
        public SqlCeCommand SelectRackEquipmentContainerForPerent(Guid parentIdentifier)
        {
            if (this.m_selectRackEquipmentContainerForParent == null)
            {
                this.m_selectRackEquipmentContainerForParent = new SqlCeCommand(
                    @"SELECT Identifier, EquipmentPowerType, EquipmentType, Label, Manufacturer
                                    , PartNumber, Barcode, DeviceId, ModelName, LinkedEquipmentLocation
                                    , LinkedEquipmentIdentifier, Stage, RackMountPosition, BottomUPosition
                                    , UHeight, PowerRedundancy, PhaseVoltageBits, AvailableRackMountPositions
                                    , PowerPhases, BayCount, Height, Family
                                   FROM RackEquipmentContainer
                                   WHERE (ParentIdentifier = @parentIdentifier);",
                   this.m_sqlConnection
                );
                this.m_selectRackEquipmentContainerForParent.Parameters.Add("@parentIdentifier", SqlDbType.UniqueIdentifier);
                this.m_selectRackEquipmentContainerForParent.Prepare();
            }

            this.m_selectRackEquipmentContainerForParent.Transaction = m_sqlTransaction;
            this.m_selectRackEquipmentContainerForParent.Parameters[0].Value = parentIdentifier;

            return this.m_selectRackEquipmentContainerForParent;
        }

        /// <summary>
        /// Same columns as the for-parent container query without the leading Identifier, so
        /// BayCount, Height and Family sit at ordinals 18, 19 and 20 here.
        /// </summary>
        public SqlCeCommand SelectRackEquipmentContainer(Guid equipmentIdentifier)
        {
            if (this.m_selectRackEquipmentContainer == null)
            {
                this.m_selectRackEquipmentContainer = new SqlCeCommand(
                    @"SELECT EquipmentPowerType, EquipmentType, Label, Manufacturer, PartNumber
                                    , Barcode, DeviceId, ModelName, LinkedEquipmentLocation
                                    , LinkedEquipmentIdentifier, Stage, RackMountPosition, BottomUPosition
                                    , UHeight, PowerRedundancy, PhaseVoltageBits, AvailableRackMountPositions
                                    , PowerPhases, BayCount, Height, Family
                                   FROM RackEquipmentContainer
                                   WHERE (Identifier = @identifier);",
                    this.m_sqlConnection
                );
                this.m_selectRackEquipmentContainer.Parameters.Add("@identifier", SqlDbType.UniqueIdentifier);
                this.m_selectRackEquipmentContainer.Prepare();
            }

            this.m_selectRackEquipmentContainer.Transaction = m_sqlTransaction;
            this.m_selectRackEquipmentContainer.Parameters[0].Value = equipmentIdentifier;

            return this.m_selectRackEquipmentContainer;
        }

        public SqlCeCommand SelectRackEquipmentContainerItem(Guid bladeIdentifier)
        {
            if (this.m_selectRackEquipmentContainerItem == null)
            {
                this.m_selectRackEquipmentContainerItem = new SqlCeCommand(
                    @"SELECT Identifier, EquipmentPowerType, Label, PartNumber, Stage, Barcode, Manufacturer, ModelName, 
                                    BladeHeight, BladeWidth,BayPositionNumber, BladeSlot, BladeFamily, LinkedEquipmentIdentifier,
                                    LinkedEquipmentLocation, DeviceId
                                   FROM RackEquipmentContainerItems
                                   WHERE (Identifier = @Id);",
                    this.m_sqlConnection
                );
                this.m_selectRackEquipmentContainerItem.Parameters.Add("@Id", SqlDbType.UniqueIdentifier);
                this.m_selectRackEquipmentContainerItem.Prepare();
            }

            this.m_selectRackEquipmentContainerItem.Transaction = m_sqlTransaction;
            this.m_selectRackEquipmentContainerItem.Parameters[0].Value = bladeIdentifier;

            return this.m_selectRackEquipmentContainerItem;
        }

        /// <summary>
        /// Matches Barcode exactly on RackEquipmentContainerItems. It may return several rows if
        /// the same barcode is stored on more than one item. The column list is identical to
        /// SelectRackEquipmentContainerItem, so the same mapper reads either.
        /// </summary>
        public SqlCeCommand SelectBladeByBarcode(string barcode)
        {
            if (this.m_selectBladeByBarcode == null)
            {
                this.m_selectBladeByBarcode = new SqlCeCommand(
                    @"SELECT Identifier, EquipmentPowerType, Label, PartNumber, Stage, Barcode, Manufacturer, ModelName, 
                                    BladeHeight, BladeWidth,BayPositionNumber, BladeSlot, BladeFamily, LinkedEquipmentIdentifier,
                                    LinkedEquipmentLocation, DeviceId
                                   FROM RackEquipmentContainerItems
                                   WHERE (Barcode = @barcode);",
                    this.m_sqlConnection
                );
                this.m_selectBladeByBarcode.Parameters.Add("@barcode", SqlDbType.NVarChar, 255);
                this.m_selectBladeByBarcode.Prepare();
            }

            this.m_selectBladeByBarcode.Transaction = m_sqlTransaction;
            this.m_selectBladeByBarcode.Parameters[0].Value = barcode;

            return this.m_selectBladeByBarcode;
        }


        /// <summary>
        /// Lists every item whose ParentIdentifier is the given container. It returns the same
        /// sixteen columns as the single-item query, so one mapper serves both.
        /// </summary>
        public SqlCeCommand SelectRackEquipmentContainerItemsInEnclosure(Guid parentIdentifier)
        {
            if (this.m_selectRackEquipmentContainerItemsInEnclosure == null)
            {
                this.m_selectRackEquipmentContainerItemsInEnclosure = new SqlCeCommand(
                    @"SELECT Identifier, EquipmentPowerType, Label, PartNumber, Stage, Barcode, Manufacturer, ModelName, 
                                    BladeHeight, BladeWidth, BayPositionNumber, BladeSlot, BladeFamily, LinkedEquipmentIdentifier,
                                    LinkedEquipmentLocation, DeviceId
                                   FROM RackEquipmentContainerItems
                                   WHERE (ParentIdentifier = @parentIdentifier);",
                    this.m_sqlConnection
                );
                this.m_selectRackEquipmentContainerItemsInEnclosure.Parameters.Add("@parentIdentifier", SqlDbType.UniqueIdentifier);
                this.m_selectRackEquipmentContainerItemsInEnclosure.Prepare();
            }

            this.m_selectRackEquipmentContainerItemsInEnclosure.Transaction = m_sqlTransaction;
            this.m_selectRackEquipmentContainerItemsInEnclosure.Parameters[0].Value = parentIdentifier;

            return this.m_selectRackEquipmentContainerItemsInEnclosure;
        }

        /// <summary>
        /// Items store only ParentIdentifier, unlike rack equipment, which also stores room and
        /// floor equipment. Finding an item's room therefore takes this lookup followed by
        /// SelectParentIdentifiersForRackEquipmentContainer on the container it returns.
        /// </summary>
        public SqlCeCommand SelectParentIdentifiersForRackEquipmentContainerItem(Guid equipmentIdentifier)
        {
            if (this.m_selectParentIdentifierForRackEquipmentContainerItem == null)
            {
                this.m_selectParentIdentifierForRackEquipmentContainerItem = new SqlCeCommand(
                    @"SELECT ParentIdentifier
                                   FROM RackEquipmentContainerItems
                                   WHERE (Identifier = @identifier);",
                    this.m_sqlConnection
                );
                this.m_selectParentIdentifierForRackEquipmentContainerItem.Parameters.Add("@identifier", SqlDbType.UniqueIdentifier);
                this.m_selectParentIdentifierForRackEquipmentContainerItem.Prepare();
            }

            this.m_selectParentIdentifierForRackEquipmentContainerItem.Transaction = m_sqlTransaction;
            this.m_selectParentIdentifierForRackEquipmentContainerItem.Parameters[0].Value = equipmentIdentifier;

            return this.m_selectParentIdentifierForRackEquipmentContainerItem;
        }

        /// <summary>
        /// Writes the same twenty-two values as InsertRackEquipment, but into
        /// RackEquipmentContainer, followed by BayCount, Height and Family. The caller supplies the
        /// three ancestors, and Identifier comes from the model, just as for plain rack equipment.
        /// </summary>
        public SqlCeCommand InsertRackEquipmentContainer(Guid parentIdentifier, Guid roomIdentifier, Guid floorEquipmentIdentifier, DALDARA.Mobile.Model.RackEquipment rackEquipment)
        {
            if (this.m_insertRackEquipmentContainer == null)
            {
                this.m_insertRackEquipmentContainer = new SqlCeCommand(
                    @"INSERT INTO RackEquipmentContainer
                                   (ParentIdentifier, RoomIdentifier, FloorEquipmentIdentifier, Identifier, EquipmentPowerType, EquipmentType, Label, Manufacturer, PartNumber, Barcode, DeviceId, ModelName, LinkedEquipmentLocation, LinkedEquipmentIdentifier, Stage, RackMountPosition, BottomUPosition, UHeight, PowerRedundancy, PhaseVoltageBits, AvailableRackMountPositions, PowerPhases, BayCount, Height, Family)
                                   VALUES (@parentIdentifier, @roomIdentifier, @floorEquipmentIdentifier, @identifier, @equipmentPowerType, @equipmentType, @label, @manufacturer, @partNumber, @barcode, @deviceId, @modelName, @linkedEquipmentLocation, @linkedEquipmentIdentifier, @stage, @rackMountPosition, @bottomUPosition, @uHeight, @powerRedundancy, @phaseVoltageBits, @availableRackMountPositions, @powerPhases, @bayCount, @height, @family);",
                    this.m_sqlConnection
                );
                this.m_insertRackEquipmentContainer.Parameters.Add("@parentIdentifier", SqlDbType.UniqueIdentifier);
                this.m_insertRackEquipmentContainer.Parameters.Add("@roomIdentifier", SqlDbType.UniqueIdentifier);
                this.m_insertRackEquipmentContainer.Parameters.Add("@floorEquipmentIdentifier", SqlDbType.UniqueIdentifier);
                this.m_insertRackEquipmentContainer.Parameters.Add("@identifier", SqlDbType.UniqueIdentifier);
                this.m_insertRackEquipmentContainer.Parameters.Add("@equipmentPowerType", SqlDbType.TinyInt);
                this.m_insertRackEquipmentContainer.Parameters.Add("@equipmentType", SqlDbType.TinyInt);
                this.m_insertRackEquipmentContainer.Parameters.Add("@label", SqlDbType.NVarChar, 255);
                this.m_insertRackEquipmentContainer.Parameters.Add("@manufacturer", SqlDbType.NVarChar, 255);
                this.m_insertRackEquipmentContainer.Parameters.Add("@partNumber", SqlDbType.NVarChar, 255);
                this.m_insertRackEquipmentContainer.Parameters.Add("@barcode", SqlDbType.NVarChar, 255);
                this.m_insertRackEquipmentContainer.Parameters.Add("@deviceId", SqlDbType.NVarChar, 255);
                this.m_insertRackEquipmentContainer.Parameters.Add("@modelName", SqlDbType.NVarChar, 255);
                this.m_insertRackEquipmentContainer.Parameters.Add("@linkedEquipmentLocation", SqlDbType.NVarChar, 255);
                this.m_insertRackEquipmentContainer.Parameters.Add("@linkedEquipmentIdentifier", SqlDbType.UniqueIdentifier);
                this.m_insertRackEquipmentContainer.Parameters.Add("@stage", SqlDbType.TinyInt);
                this.m_insertRackEquipmentContainer.Parameters.Add("@rackMountPosition", SqlDbType.TinyInt);
                this.m_insertRackEquipmentContainer.Parameters.Add("@bottomUPosition", SqlDbType.TinyInt);
                this.m_insertRackEquipmentContainer.Parameters.Add("@uHeight", SqlDbType.TinyInt);
                this.m_insertRackEquipmentContainer.Parameters.Add("@powerRedundancy", SqlDbType.TinyInt);
                this.m_insertRackEquipmentContainer.Parameters.Add("@phaseVoltageBits", SqlDbType.Int);
                this.m_insertRackEquipmentContainer.Parameters.Add("@availableRackMountPositions", SqlDbType.TinyInt);
                this.m_insertRackEquipmentContainer.Parameters.Add("@powerPhases", SqlDbType.TinyInt);
                this.m_insertRackEquipmentContainer.Parameters.Add("@bayCount", SqlDbType.TinyInt);
                this.m_insertRackEquipmentContainer.Parameters.Add("@height", SqlDbType.TinyInt);
                // Family is the only text column that rack equipment does not have. It is limited
                // to 255 characters like the other descriptive strings.
                this.m_insertRackEquipmentContainer.Parameters.Add("@family", SqlDbType.NVarChar, 255);

                this.m_insertRackEquipmentContainer.Prepare();
            }

            this.m_insertRackEquipmentContainer.Transaction = m_sqlTransaction;
            this.m_insertRackEquipmentContainer.Parameters[0].Value = parentIdentifier;
            this.m_insertRackEquipmentContainer.Parameters[1].Value = roomIdentifier;
            this.m_insertRackEquipmentContainer.Parameters[2].Value = floorEquipmentIdentifier;
            this.m_insertRackEquipmentContainer.Parameters[3].Value = rackEquipment.Identifier;
            this.m_insertRackEquipmentContainer.Parameters[4].Value = (byte)rackEquipment.RackEquipmentPowerType;
            this.m_insertRackEquipmentContainer.Parameters[5].Value = (byte)rackEquipment.RackEquipmentType;
            this.m_insertRackEquipmentContainer.Parameters[6].Value = rackEquipment.Label;
            this.m_insertRackEquipmentContainer.Parameters[7].Value = rackEquipment.Manufacturer;
            this.m_insertRackEquipmentContainer.Parameters[8].Value = rackEquipment.PartNumber;
            this.m_insertRackEquipmentContainer.Parameters[9].Value = rackEquipment.Barcode;
            this.m_insertRackEquipmentContainer.Parameters[10].Value = rackEquipment.DeviceId;
            this.m_insertRackEquipmentContainer.Parameters[11].Value = rackEquipment.ModelName;
            this.m_insertRackEquipmentContainer.Parameters[12].Value = rackEquipment.LinkedEquipmentLocation;
            this.m_insertRackEquipmentContainer.Parameters[13].Value = rackEquipment.LinkedEquipmentIdentifier;
            this.m_insertRackEquipmentContainer.Parameters[14].Value = (byte)rackEquipment.Stage;
            this.m_insertRackEquipmentContainer.Parameters[15].Value = (byte)rackEquipment.RackMountPosition;
            this.m_insertRackEquipmentContainer.Parameters[16].Value = (byte)rackEquipment.BottomUPosition;
            this.m_insertRackEquipmentContainer.Parameters[17].Value = (byte)rackEquipment.UHeight;
            this.m_insertRackEquipmentContainer.Parameters[18].Value = (byte)rackEquipment.PowerRedundancy;
            this.m_insertRackEquipmentContainer.Parameters[19].Value = rackEquipment.PowerPhaseVoltageBits;
            this.m_insertRackEquipmentContainer.Parameters[20].Value = TableColumnConverter.RackMountPositionsToBitmask(rackEquipment.AvailableRackMountPositions);
            this.m_insertRackEquipmentContainer.Parameters[21].Value = TableColumnConverter.PhasesToBitmask(rackEquipment.PowerPhases);
            this.m_insertRackEquipmentContainer.Parameters[22].Value = rackEquipment.BayCount;
            // The column is called Height but is filled from the model's BladeEnclosureHeight,
            // cast to byte for the TinyInt parameter.
            this.m_insertRackEquipmentContainer.Parameters[23].Value = (byte)rackEquipment.BladeEnclosureHeight;
            this.m_insertRackEquipmentContainer.Parameters[24].Value = rackEquipment.Family;

            return this.m_insertRackEquipmentContainer;
        }

        /// <summary>
        /// Adds one item under the container given as parentIdentifier. Every other value,
        /// including Identifier, comes from the model. The item stores no room or floor equipment,
        /// so the container link alone places it, and moving the container carries its items along.
        /// </summary>
        public SqlCeCommand InsertRackEquipmentContainerItem(Guid parentIdentifier, DALDARA.Mobile.Model.RackEquipmentContainerItem bladeEquipment)
        {
            if (this.m_insertRackEquipmentContainerItem == null)
            {
                // The column and VALUES lists pair by position: BladeSlot receives @position and
                // BayPositionNumber receives @bayPositionNumber. That is why @position is bound to
                // the model's Slot further down.
                this.m_insertRackEquipmentContainerItem = new SqlCeCommand(
                    @"INSERT INTO RackEquipmentContainerItems(ParentIdentifier, Identifier, EquipmentPowerType, Label, PartNumber, Stage, Barcode, Manufacturer, ModelName, 
                                    BladeHeight, BladeWidth, BladeSlot, BayPositionNumber, BladeFamily, LinkedEquipmentIdentifier,
                                    LinkedEquipmentLocation, DeviceId)
                                   VALUES (@parentIdentifier, @identifier, @equipmentPowerType, @label, @partNumber, @stage, @barcode, @manufacturer, 
                                    @modelName, @bladeHeight, @bladeWidth, @position, @bayPositionNumber, @bladeFamily, @linkedIdentifier, @linkedLocation, @deviceId);",
                    this.m_sqlConnection
                );
                this.m_insertRackEquipmentContainerItem.Parameters.Add("@parentIdentifier", SqlDbType.UniqueIdentifier);
                this.m_insertRackEquipmentContainerItem.Parameters.Add("@identifier", SqlDbType.UniqueIdentifier);
                this.m_insertRackEquipmentContainerItem.Parameters.Add("@equipmentPowerType", SqlDbType.TinyInt);
                this.m_insertRackEquipmentContainerItem.Parameters.Add("@label", SqlDbType.NVarChar, 255);
                this.m_insertRackEquipmentContainerItem.Parameters.Add("@partNumber", SqlDbType.NVarChar, 255);
                this.m_insertRackEquipmentContainerItem.Parameters.Add("@stage", SqlDbType.TinyInt);
                this.m_insertRackEquipmentContainerItem.Parameters.Add("@barcode", SqlDbType.NVarChar, 255);
                this.m_insertRackEquipmentContainerItem.Parameters.Add("@manufacturer", SqlDbType.NVarChar, 255);
                this.m_insertRackEquipmentContainerItem.Parameters.Add("@modelName", SqlDbType.NVarChar, 255);
                this.m_insertRackEquipmentContainerItem.Parameters.Add("@bladeHeight", SqlDbType.TinyInt);
                this.m_insertRackEquipmentContainerItem.Parameters.Add("@bladeWidth", SqlDbType.TinyInt);
                this.m_insertRackEquipmentContainerItem.Parameters.Add("@position", SqlDbType.TinyInt);
                this.m_insertRackEquipmentContainerItem.Parameters.Add("@bayPositionNumber", SqlDbType.TinyInt);
                this.m_insertRackEquipmentContainerItem.Parameters.Add("@bladeFamily", SqlDbType.NVarChar, 255);
                this.m_insertRackEquipmentContainerItem.Parameters.Add("@linkedIdentifier", SqlDbType.UniqueIdentifier);
                this.m_insertRackEquipmentContainerItem.Parameters.Add("@linkedLocation", SqlDbType.NVarChar, 255);
                this.m_insertRackEquipmentContainerItem.Parameters.Add("@deviceId", SqlDbType.NVarChar, 255);

                this.m_insertRackEquipmentContainerItem.Prepare();
            }

            this.m_insertRackEquipmentContainerItem.Transaction = m_sqlTransaction;
            this.m_insertRackEquipmentContainerItem.Parameters[0].Value = parentIdentifier;
            this.m_insertRackEquipmentContainerItem.Parameters[1].Value = bladeEquipment.Identifier;
            this.m_insertRackEquipmentContainerItem.Parameters[2].Value = (byte)bladeEquipment.BladeEquipmentPowerType;
            this.m_insertRackEquipmentContainerItem.Parameters[3].Value = bladeEquipment.Label;
            this.m_insertRackEquipmentContainerItem.Parameters[4].Value = bladeEquipment.PartNumber;
            this.m_insertRackEquipmentContainerItem.Parameters[5].Value = (byte)bladeEquipment.Stage;
            this.m_insertRackEquipmentContainerItem.Parameters[6].Value = bladeEquipment.Barcode;
            this.m_insertRackEquipmentContainerItem.Parameters[7].Value = bladeEquipment.Manufacturer;
            this.m_insertRackEquipmentContainerItem.Parameters[8].Value = bladeEquipment.ModelName;
            // BladeHeight is cast to byte, while BladeWidth, Slot and BayPositionNumber are bound
            // as the model types them. All four parameters are TinyInt, so every value must lie
            // between 0 and 255.
            this.m_insertRackEquipmentContainerItem.Parameters[9].Value = (byte)bladeEquipment.BladeHeight;
            this.m_insertRackEquipmentContainerItem.Parameters[10].Value = bladeEquipment.BladeWidth;
            this.m_insertRackEquipmentContainerItem.Parameters[11].Value = bladeEquipment.Slot;
            this.m_insertRackEquipmentContainerItem.Parameters[12].Value = bladeEquipment.BayPositionNumber;
            this.m_insertRackEquipmentContainerItem.Parameters[13].Value = bladeEquipment.BladeFamily;
            this.m_insertRackEquipmentContainerItem.Parameters[14].Value = bladeEquipment.LinkedEquipmentIdentifier;
            this.m_insertRackEquipmentContainerItem.Parameters[15].Value = bladeEquipment.LinkedEquipmentLocation;
            this.m_insertRackEquipmentContainerItem.Parameters[16].Value = bladeEquipment.DeviceId;

            return this.m_insertRackEquipmentContainerItem;
        }

        /// <summary>
        /// Deletes one item from RackEquipmentContainerItems by Identifier. The container it sat in
        /// is left as it was.
        /// </summary>
        public SqlCeCommand DeleteRackEquipmentContainerItem(Guid equipmentIdentifier)
        {
            if (this.m_deleteRackEquipmentContainerItem == null)
            {
                this.m_deleteRackEquipmentContainerItem = new SqlCeCommand(
                    @"DELETE FROM RackEquipmentContainerItems
                                   WHERE (Identifier = @identifier);",
                    this.m_sqlConnection
                );
                this.m_deleteRackEquipmentContainerItem.Parameters.Add("@identifier", SqlDbType.UniqueIdentifier);
                this.m_deleteRackEquipmentContainerItem.Prepare();
            }

            this.m_deleteRackEquipmentContainerItem.Transaction = m_sqlTransaction;
            this.m_deleteRackEquipmentContainerItem.Parameters[0].Value = equipmentIdentifier;

            return this.m_deleteRackEquipmentContainerItem;
        }

        /// <summary>
        /// Moves a container the same way UpdateRackEquipmentLocation moves rack equipment:
        /// ancestors from the arguments, link, stage and mount positions from the model. Items
        /// refer to their container only through ParentIdentifier, so they follow it without any
        /// update of their own.
        /// </summary>
        public SqlCeCommand UpdateRackEquipmentContainerLocation(Guid parentIdentifier, Guid roomIdentifier, Guid floorEquipmentIdentifier, DALDARA.Mobile.Model.RackEquipment rackEquipment)
        {
            if (this.m_updateRackEquipmentContainerLocation == null)
            {
                this.m_updateRackEquipmentContainerLocation = new SqlCeCommand(
                    @"UPDATE RackEquipmentContainer
                                   SET ParentIdentifier = @parentIdentifier, RoomIdentifier = @roomIdentifier, FloorEquipmentIdentifier = @floorEquipmentIdentifier, LinkedEquipmentLocation = @linkedEquipmentLocation, LinkedEquipmentIdentifier = @linkedEquipmentIdentifier, Stage = @stage, RackMountPosition = @rackMountPosition, BottomUPosition = @bottomUPosition
                                   WHERE (Identifier = @identifier);",
                    this.m_sqlConnection
                );
                this.m_updateRackEquipmentContainerLocation.Parameters.Add("@parentIdentifier", SqlDbType.UniqueIdentifier);
                this.m_updateRackEquipmentContainerLocation.Parameters.Add("@roomIdentifier", SqlDbType.UniqueIdentifier);
                this.m_updateRackEquipmentContainerLocation.Parameters.Add("@floorEquipmentIdentifier", SqlDbType.UniqueIdentifier);
                this.m_updateRackEquipmentContainerLocation.Parameters.Add("@linkedEquipmentLocation", SqlDbType.NVarChar, 255);
                this.m_updateRackEquipmentContainerLocation.Parameters.Add("@linkedEquipmentIdentifier", SqlDbType.UniqueIdentifier);
                this.m_updateRackEquipmentContainerLocation.Parameters.Add("@stage", SqlDbType.TinyInt);
                this.m_updateRackEquipmentContainerLocation.Parameters.Add("@rackMountPosition", SqlDbType.TinyInt);
                this.m_updateRackEquipmentContainerLocation.Parameters.Add("@bottomUPosition", SqlDbType.TinyInt);
                this.m_updateRackEquipmentContainerLocation.Parameters.Add("@identifier", SqlDbType.UniqueIdentifier);
                this.m_updateRackEquipmentContainerLocation.Prepare();
            }

            this.m_updateRackEquipmentContainerLocation.Transaction = m_sqlTransaction;
            this.m_updateRackEquipmentContainerLocation.Parameters[0].Value = parentIdentifier;
            this.m_updateRackEquipmentContainerLocation.Parameters[1].Value = roomIdentifier;
            this.m_updateRackEquipmentContainerLocation.Parameters[2].Value = floorEquipmentIdentifier;
            this.m_updateRackEquipmentContainerLocation.Parameters[3].Value = rackEquipment.LinkedEquipmentLocation;
            this.m_updateRackEquipmentContainerLocation.Parameters[4].Value = rackEquipment.LinkedEquipmentIdentifier;
            this.m_updateRackEquipmentContainerLocation.Parameters[5].Value = rackEquipment.Stage;
            this.m_updateRackEquipmentContainerLocation.Parameters[6].Value = rackEquipment.RackMountPosition;
            this.m_updateRackEquipmentContainerLocation.Parameters[7].Value = rackEquipment.BottomUPosition;
            // Identifier comes from the model and is bound last, matching the position of its Add
            // call.
            this.m_updateRackEquipmentContainerLocation.Parameters[8].Value = rackEquipment.Identifier;

            return this.m_updateRackEquipmentContainerLocation;
        }

        /// <summary>
        /// Stores one Name and Value pair under the property's ParentIdentifier. Nothing here
        /// checks for an existing pair, so adding a name twice for one owner stores a second row
        /// unless the schema refuses it.
        /// </summary>
        public SqlCeCommand InsertCustomProperty(DALDARA.Mobile.Model.CustomProperty customProperty)
        {
            if (this.m_insertCustomProperty == null)
            {
                this.m_insertCustomProperty = new SqlCeCommand(
                    @"INSERT INTO CustomProperty
                                   (ParentIdentifier, Name, Value)
                                   VALUES (@parentIdentifier, @name, @value);",
                    this.m_sqlConnection
                );
                this.m_insertCustomProperty.Parameters.Add("@parentIdentifier", SqlDbType.UniqueIdentifier);
                this.m_insertCustomProperty.Parameters.Add("@name", SqlDbType.NVarChar, 255);
                // Value may be up to 3000 characters, Name up to 255.
                this.m_insertCustomProperty.Parameters.Add("@value", SqlDbType.NVarChar, 3000);
                this.m_insertCustomProperty.Prepare();
            }

            this.m_insertCustomProperty.Transaction = m_sqlTransaction;
            this.m_insertCustomProperty.Parameters[0].Value = customProperty.ParentIdentifier;
            this.m_insertCustomProperty.Parameters[1].Value = customProperty.Name;
            this.m_insertCustomProperty.Parameters[2].Value = customProperty.Value;

            return this.m_insertCustomProperty;
        }

        /// <summary>
        /// Deletes by owner and name and ignores Value, so every row with that name under the owner
        /// goes. With two rows named Color under one parent, a single execution removes both.
        /// </summary>
        public SqlCeCommand DeleteCustomProperty(DALDARA.Mobile.Model.CustomProperty customProperty)
        {
            if (this.m_deleteCustomProperty == null)
            {
                this.m_deleteCustomProperty = new SqlCeCommand(
                    @"DELETE FROM CustomProperty
                                   WHERE (ParentIdentifier = @parentIdentifier AND Name = @name);",
                    this.m_sqlConnection
                );
                this.m_deleteCustomProperty.Parameters.Add("@parentIdentifier", SqlDbType.UniqueIdentifier);
                this.m_deleteCustomProperty.Parameters.Add("@name", SqlDbType.NVarChar, 255);
                this.m_deleteCustomProperty.Prepare();
            }

            this.m_deleteCustomProperty.Transaction = m_sqlTransaction;
            this.m_deleteCustomProperty.Parameters[0].Value = customProperty.ParentIdentifier;
            this.m_deleteCustomProperty.Parameters[1].Value = customProperty.Name;

            return this.m_deleteCustomProperty;
        }

        /// <summary>
        /// Looks a device up by its text DeviceIdentifier, declared as 255 characters like the
        /// DeviceId columns of the equipment tables. It returns seven columns, starting with the
        /// identifier itself.
        /// </summary>
        public SqlCeCommand SelectDeviceById(string deviceIdentifier)
        {
            if (this.m_selectDeviceById == null)
            {
                this.m_selectDeviceById = new SqlCeCommand(
                    @"SELECT DeviceIdentifier, Name, Location, ModelName, HostName, IpAddress, SerialNumber
                                   FROM Device
                                   WHERE (DeviceIdentifier = @deviceIdentifier);",
                    this.m_sqlConnection
                );
                this.m_selectDeviceById.Parameters.Add("@deviceIdentifier", SqlDbType.NVarChar, 255);
                this.m_selectDeviceById.Prepare();
            }

            this.m_selectDeviceById.Transaction = m_sqlTransaction;
            this.m_selectDeviceById.Parameters[0].Value = deviceIdentifier;

            return this.m_selectDeviceById;
        }

        /// <summary>
        /// Deletes device rows whose DeviceIdentifier equals the argument. Equipment rows that
        /// carry the same text in DeviceId are not part of this statement.
        /// </summary>
        public SqlCeCommand DeleteDevice(string deviceIdentifier)
        {
            if (this.m_deleteDevice == null)
            {
                this.m_deleteDevice = new SqlCeCommand(
                    @"DELETE FROM Device
                                   WHERE (DeviceIdentifier = @deviceIdentifier);",
                    this.m_sqlConnection
                );
                this.m_deleteDevice.Parameters.Add("@deviceIdentifier", SqlDbType.NVarChar, 255);
                this.m_deleteDevice.Prepare();
            }

            this.m_deleteDevice.Transaction = m_sqlTransaction;
            this.m_deleteDevice.Parameters[0].Value = deviceIdentifier;

            return this.m_deleteDevice;
        }

        /// <summary>
        /// Returns only TagIdentifier values from the TagRelation link table; SelectTag turns each
        /// one into Type, Name and Description. The column is spelled ParrentEquipmentIdentifier,
        /// and the SQL must keep that spelling to match the table.
        /// </summary>
        public SqlCeCommand SelectTagIdentifiersForParentEquipment(Guid parentIdentifier)
        {
            if (this.m_selectTagIdentifiersForParentEquipment == null)
            {
                this.m_selectTagIdentifiersForParentEquipment = new SqlCeCommand(
                    @"SELECT TagIdentifier
                                   FROM TagRelation
                                   WHERE (ParrentEquipmentIdentifier = @parrentEquipmentIdentifier);",
                    this.m_sqlConnection
                );
                this.m_selectTagIdentifiersForParentEquipment.Parameters.Add("@parrentEquipmentIdentifier", SqlDbType.UniqueIdentifier);
                this.m_selectTagIdentifiersForParentEquipment.Prepare();
            }

            this.m_selectTagIdentifiersForParentEquipment.Transaction = m_sqlTransaction;
            this.m_selectTagIdentifiersForParentEquipment.Parameters[0].Value = parentIdentifier;

            return this.m_selectTagIdentifiersForParentEquipment;
        }

        /// <summary>
        /// Reads one tag from CatalogTag by TagIdentifier. The identifier is not in the column list
        /// because the caller supplied it, so Type is at ordinal 0.
        /// </summary>
        public SqlCeCommand SelectTag(Guid identifier)
        {
            if (this.m_selectTag == null)
            {
                this.m_selectTag = new SqlCeCommand(
                    @"SELECT Type, Name, Description
                                   FROM CatalogTag
                                   WHERE (TagIdentifier = @tagIdentifier);",
                    this.m_sqlConnection
                );
                this.m_selectTag.Parameters.Add("@tagIdentifier", SqlDbType.UniqueIdentifier);
                this.m_selectTag.Prepare();
            }

            this.m_selectTag.Transaction = m_sqlTransaction;
            this.m_selectTag.Parameters[0].Value = identifier;

            return this.m_selectTag;
        }

        /// <summary>
        /// Lists the tags whose ParentCategoryIdentifier equals the argument. TagIdentifier comes
        /// first, so unlike SelectTag each row carries its own key.
        /// </summary>
        public SqlCeCommand SelectTagsInCatalog(Guid parentIdentifier)
        {
            if (this.m_selectTagsInCatalog == null)
            {
                this.m_selectTagsInCatalog = new SqlCeCommand(
                    @"SELECT TagIdentifier, Type, Name, Description
                                   FROM CatalogTag
                                   WHERE (ParentCategoryIdentifier = @parentCategoryIdentifier);",
                    this.m_sqlConnection
                );
                this.m_selectTagsInCatalog.Parameters.Add("@parentCategoryIdentifier", SqlDbType.UniqueIdentifier);
                this.m_selectTagsInCatalog.Prepare();
            }

            this.m_selectTagsInCatalog.Transaction = m_sqlTransaction;
            this.m_selectTagsInCatalog.Parameters[0].Value = parentIdentifier;

            return this.m_selectTagsInCatalog;
        }

        /// <summary>
        /// Links a tag to equipment by adding one TagRelation row. Nothing here checks for an
        /// existing link, so linking the same pair twice depends on the schema to refuse or keep
        /// the duplicate.
        /// </summary>
        public SqlCeCommand InsertTagRelation(Guid equipmentIdentifier, Guid tagIdentifier)
        {
            if (this.m_insertTagRelation == null)
            {
                this.m_insertTagRelation = new SqlCeCommand(
                    @"INSERT INTO TagRelation
                                   (ParrentEquipmentIdentifier, TagIdentifier)
                                   VALUES (@parrentEquipmentIdentifier, @tagIdentifier);",
                    this.m_sqlConnection
                );
                this.m_insertTagRelation.Parameters.Add("@parrentEquipmentIdentifier", SqlDbType.UniqueIdentifier);
                this.m_insertTagRelation.Parameters.Add("@tagIdentifier", SqlDbType.UniqueIdentifier);
                this.m_insertTagRelation.Prepare();
            }

            this.m_insertTagRelation.Transaction = m_sqlTransaction;
            this.m_insertTagRelation.Parameters[0].Value = equipmentIdentifier;
            this.m_insertTagRelation.Parameters[1].Value = tagIdentifier;

            return this.m_insertTagRelation;
        }

        /// <summary>
        /// Removes the link between one piece of equipment and one tag; both keys must match. The
        /// tag itself stays in CatalogTag, and other equipment's links to it remain.
        /// </summary>
        public SqlCeCommand DeleteTagRelation(Guid equipmentIdentifier, Guid tagIdentifier)
        {
            if (this.m_deleteTagItem == null)
            {
                this.m_deleteTagItem = new SqlCeCommand(
                    @"DELETE FROM TagRelation
                                   WHERE (ParrentEquipmentIdentifier = @parrentEquipmentIdentifier AND TagIdentifier = @tagIdentifier);",
                    this.m_sqlConnection
                );
                this.m_deleteTagItem.Parameters.Add("@parrentEquipmentIdentifier", SqlDbType.UniqueIdentifier);
                this.m_deleteTagItem.Parameters.Add("@tagIdentifier", SqlDbType.UniqueIdentifier);
                this.m_deleteTagItem.Prepare();
            }

            this.m_deleteTagItem.Transaction = m_sqlTransaction;
            this.m_deleteTagItem.Parameters[0].Value = equipmentIdentifier;
            this.m_deleteTagItem.Parameters[1].Value = tagIdentifier;

            return this.m_deleteTagItem;
        }

        /// <summary>
        /// Lists the cables feeding one consumer. Each row gives the distributor at the other end,
        /// the cable Identifier and its PowerPhase. The mirror query,
        /// SelectPowerCablesForPowerDistributor, returns the consumer end instead, so together they
        /// walk a cable in either direction.
        /// </summary>
        public SqlCeCommand SelectPowerCablesForPowerConsumer(Guid powerConsumerIdentifier)
        {
            if (this.m_selectPowerCablesForPowerConsumer == null)
            {
                this.m_selectPowerCablesForPowerConsumer = new SqlCeCommand(
                    @"SELECT ParentPowerDistributorIdentifier, Identifier, PowerPhase
                                   FROM PowerCable
                                   WHERE (ParentPowerConsumerIdentifier = @parentPowerConsumerIdentifier);",
                    this.m_sqlConnection
                );
                this.m_selectPowerCablesForPowerConsumer.Parameters.Add("@parentPowerConsumerIdentifier", SqlDbType.UniqueIdentifier);
                this.m_selectPowerCablesForPowerConsumer.Prepare();
            }

            this.m_selectPowerCablesForPowerConsumer.Transaction = m_sqlTransaction;
            this.m_selectPowerCablesForPowerConsumer.Parameters[0].Value = powerConsumerIdentifier;

            return this.m_selectPowerCablesForPowerConsumer;
        }

        /// <summary>
        /// Lists the cables leaving one distributor, with the consumer identifier at ordinal 0
        /// where the consumer-side query has the distributor.
        /// </summary>
        public SqlCeCommand SelectPowerCablesForPowerDistributor(Guid powerDistributorIdentifier)
        {
            if (this.m_selectPowerCablesForPowerDistributor == null)
            {
                this.m_selectPowerCablesForPowerDistributor = new SqlCeCommand(
                    @"SELECT ParentPowerConsumerIdentifier, Identifier, PowerPhase
                                   FROM PowerCable
                                   WHERE (ParentPowerDistributorIdentifier = @parentPowerDistributorIdentifier);",
                    this.m_sqlConnection
                );
                this.m_selectPowerCablesForPowerDistributor.Parameters.Add("@parentPowerDistributorIdentifier", SqlDbType.UniqueIdentifier);
                this.m_selectPowerCablesForPowerDistributor.Prepare();
            }

            this.m_selectPowerCablesForPowerDistributor.Transaction = m_sqlTransaction;
            this.m_selectPowerCablesForPowerDistributor.Parameters[0].Value = powerDistributorIdentifier;

            return this.m_selectPowerCablesForPowerDistributor;
        }

        /// <summary>
        /// A cable is a single row joining one distributor to one consumer on one phase. Its
        /// PowerPhase enum is stored as a byte, and the caller supplies the cable Identifier
        /// through the model.
        /// </summary>
        public SqlCeCommand InsertPowerCable(DALDARA.Mobile.Model.PowerCable powerCable)
        {
            if (this.m_insertPowerCable == null)
            {
                // Both ends live on one row, so a single insert makes the cable visible to both
                // directional queries.
                this.m_insertPowerCable = new SqlCeCommand(
                    @"INSERT INTO PowerCable
                                   (ParentPowerDistributorIdentifier, ParentPowerConsumerIdentifier, Identifier, PowerPhase)
                                   VALUES (@parentPowerDistributorIdentifier, @parentPowerConsumerIdentifier, @identifier, @powerPhase);",
                    this.m_sqlConnection
                );
                this.m_insertPowerCable.Parameters.Add("@parentPowerDistributorIdentifier", SqlDbType.UniqueIdentifier);
                this.m_insertPowerCable.Parameters.Add("@parentPowerConsumerIdentifier", SqlDbType.UniqueIdentifier);
                this.m_insertPowerCable.Parameters.Add("@identifier", SqlDbType.UniqueIdentifier);
                this.m_insertPowerCable.Parameters.Add("@powerPhase", SqlDbType.TinyInt);
                this.m_insertPowerCable.Prepare();
            }

            this.m_insertPowerCable.Transaction = m_sqlTransaction;
            this.m_insertPowerCable.Parameters[0].Value = powerCable.PowerDistributorIdentifier;
            this.m_insertPowerCable.Parameters[1].Value = powerCable.PowerConsumerIdentifier;
            this.m_insertPowerCable.Parameters[2].Value = powerCable.Identifier;
            this.m_insertPowerCable.Parameters[3].Value = (byte)powerCable.PowerPhase;

            return this.m_insertPowerCable;
        }

        /// <summary>
        /// Deletes one cable by Identifier. Because both ends are on that one row, the cable
        /// disappears from both directional queries at once.
        /// </summary>
        public SqlCeCommand DeletePowerCable(Guid powerCableIdentifier)
        {
            if (this.m_deletePowerCable == null)
            {
                this.m_deletePowerCable = new SqlCeCommand(
                    @"DELETE FROM PowerCable
                                   WHERE (Identifier = @identifier);",
                    this.m_sqlConnection
                );
                this.m_deletePowerCable.Parameters.Add("@identifier", SqlDbType.UniqueIdentifier);
                this.m_deletePowerCable.Prepare();
            }

            this.m_deletePowerCable.Transaction = m_sqlTransaction;
            this.m_deletePowerCable.Parameters[0].Value = powerCableIdentifier;

            return this.m_deletePowerCable;
        }

        /// <summary>
        /// Given only a cable identifier, recovers both ends: the distributor at ordinal 0 and the
        /// consumer at ordinal 1.
        /// </summary>
        public SqlCeCommand SelectParentIdentifiersForPowerCable(Guid powerCableIdentifier)
        {
            if (this.m_selectParentIdentifiersForPowerCable == null)
            {
                this.m_selectParentIdentifiersForPowerCable = new SqlCeCommand(
                    @"SELECT ParentPowerDistributorIdentifier, ParentPowerConsumerIdentifier
                                   FROM PowerCable
                                   WHERE (Identifier = @identifier);",
                    this.m_sqlConnection
                );
                this.m_selectParentIdentifiersForPowerCable.Parameters.Add("@identifier", SqlDbType.UniqueIdentifier);
                this.m_selectParentIdentifiersForPowerCable.Prepare();
            }

            this.m_selectParentIdentifiersForPowerCable.Transaction = m_sqlTransaction;
            this.m_selectParentIdentifiersForPowerCable.Parameters[0].Value = powerCableIdentifier;

            return this.m_selectParentIdentifiersForPowerCable;
        }

        /// <summary>
        /// Routes belong to an owner GUID and are told apart within it by Port and PortType. Route
        /// is text of up to 3000 characters.
        /// </summary>
        public SqlCeCommand SelectConnectorRoutesForParent(Guid parentIdentifier)
        {
            if (this.m_selectConnectorRoutesForParent == null)
            {
                this.m_selectConnectorRoutesForParent = new SqlCeCommand(
                    @"SELECT Port, PortType, Route
                                   FROM ConnectorRoute
                                   WHERE (ParentIdentifier = @parentIdentifier);",
                    this.m_sqlConnection
                );
                this.m_selectConnectorRoutesForParent.Parameters.Add("@parentIdentifier", SqlDbType.UniqueIdentifier);
                this.m_selectConnectorRoutesForParent.Prepare();
            }

            this.m_selectConnectorRoutesForParent.Transaction = m_sqlTransaction;
            this.m_selectConnectorRoutesForParent.Parameters[0].Value = parentIdentifier;

            return this.m_selectConnectorRoutesForParent;
        }

        /// <summary>
        /// The model's StartPort and StartPortType fill the Port and PortType columns. Together
        /// with ParentIdentifier, these are the same three values DeleteConnectorRoute matches on.
        /// </summary>
        public SqlCeCommand InsertConnectorRoute(DALDARA.Mobile.Model.ConnectorRoute connectorRoute)
        {
            if (this.m_insertConnectorRoute == null)
            {
                this.m_insertConnectorRoute = new SqlCeCommand(
                    @"INSERT INTO ConnectorRoute
                                   (ParentIdentifier, Port, PortType, Route)
                                   VALUES (@parentIdentifier, @port, @portType, @route);",
                    this.m_sqlConnection
                );
                this.m_insertConnectorRoute.Parameters.Add("@parentIdentifier", SqlDbType.UniqueIdentifier);
                this.m_insertConnectorRoute.Parameters.Add("@port", SqlDbType.Int);
                this.m_insertConnectorRoute.Parameters.Add("@portType", SqlDbType.NVarChar, 255);
                this.m_insertConnectorRoute.Parameters.Add("@route", SqlDbType.NVarChar, 3000);
                this.m_insertConnectorRoute.Prepare();
            }

            this.m_insertConnectorRoute.Transaction = m_sqlTransaction;
            this.m_insertConnectorRoute.Parameters[0].Value = connectorRoute.ParentIdentifier;
            this.m_insertConnectorRoute.Parameters[1].Value = connectorRoute.StartPort;
            this.m_insertConnectorRoute.Parameters[2].Value = connectorRoute.StartPortType;
            this.m_insertConnectorRoute.Parameters[3].Value = connectorRoute.Route;

            return this.m_insertConnectorRoute;
        }

        /// <summary>
        /// Deletes every route of the owner with that port number and port type, whatever its Route
        /// text. Two routes on port 3 that differ only in PortType are told apart by that type
        /// alone.
        /// </summary>
        public SqlCeCommand DeleteConnectorRoute(DALDARA.Mobile.Model.ConnectorRoute route)
        {
            if (this.m_deleteConnectorRoute == null)
            {
                this.m_deleteConnectorRoute = new SqlCeCommand(
                    @"DELETE FROM ConnectorRoute
                                   WHERE (ParentIdentifier = @parentIdentifier AND Port = @port AND PortType = @portType);",
                    this.m_sqlConnection
                );
                this.m_deleteConnectorRoute.Parameters.Add("@parentIdentifier", SqlDbType.UniqueIdentifier);
                this.m_deleteConnectorRoute.Parameters.Add("@port", SqlDbType.Int);
                this.m_deleteConnectorRoute.Parameters.Add("@portType", SqlDbType.NVarChar, 255);
                this.m_deleteConnectorRoute.Prepare();
            }

            this.m_deleteConnectorRoute.Transaction = m_sqlTransaction;
            this.m_deleteConnectorRoute.Parameters[0].Value = route.ParentIdentifier;
            this.m_deleteConnectorRoute.Parameters[1].Value = route.StartPort;
            this.m_deleteConnectorRoute.Parameters[2].Value = route.StartPortType;

            return this.m_deleteConnectorRoute;
        }

        /// <summary>
        /// Finds child categories whose stored CategoryPath equals the given path exactly, and
        /// returns only their names. Any textual difference in the path, even one extra character
        /// at the end, matches nothing.
        /// </summary>
        public SqlCeCommand SelectSubcategoriesForCategory(string path)
        {
            if (this.m_selectSubCategoriesForCategory == null)
            {
                this.m_selectSubCategoriesForCategory = new SqlCeCommand(
                    @"SELECT CategoryName
                                   FROM CatalogCategory
                                   WHERE (CategoryPath = @categoryPath);",
                    this.m_sqlConnection
                );
                // NVarChar of 1024, the only 1024-wide parameter in this factory; the catalog item
                // query below uses the same width for the same column.
                this.m_selectSubCategoriesForCategory.Parameters.Add("@categoryPath", SqlDbType.NVarChar, 1024);
                this.m_selectSubCategoriesForCategory.Prepare();
            }

            this.m_selectSubCategoriesForCategory.Transaction = m_sqlTransaction;
            this.m_selectSubCategoriesForCategory.Parameters[0].Value = path;

            return this.m_selectSubCategoriesForCategory;
        }

        /// <summary>
        /// Uses the same exact CategoryPath test as the subcategory query, so items come only from
        /// the category itself, not from its subcategories. Its fifteen columns are shared with
        /// SelectFilteredCatalogItems and SelectProductCatalogItem, so one mapper reads all three.
        /// </summary>
        public SqlCeCommand SelectCatalogItemsForCategory(string path)
        {
            if (this.m_selectCatalogItemsForCategory == null)
            {
                this.m_selectCatalogItemsForCategory = new SqlCeCommand(
                    @"SELECT Identifier, ItemId, ModelName, PartNumber, Manufacturer
                                    , EquipmentPowerType, EquipmentType, UHeight
                                    , AvailablePhaseVoltageBits, AvailableRackMountPositions
                                    , BladeHeight, BladeWidth, BladeFamily, BayCount, SupportedBladeHeight
                                   FROM CatalogItem
                                   WHERE (CategoryPath = @categoryPath);",
                    this.m_sqlConnection
                );
                this.m_selectCatalogItemsForCategory.Parameters.Add("@categoryPath", SqlDbType.NVarChar, 1024);
                this.m_selectCatalogItemsForCategory.Prepare();
            }

            this.m_selectCatalogItemsForCategory.Transaction = m_sqlTransaction;
            this.m_selectCatalogItemsForCategory.Parameters[0].Value = path;

            return this.m_selectCatalogItemsForCategory;
        }

        /// <summary>
        /// Substring search over model name, part number and manufacturer. A row matches when any
        /// one of the three contains the text, and the same fifteen catalog columns come back as
        /// for the category query.
        /// </summary>
        public SqlCeCommand SelectFilteredCatalogItems(string filter)
        {
            if (this.m_selectFilteredCatalogItems == null)
            {
                this.m_selectFilteredCatalogItems = new SqlCeCommand(
                    @"SELECT Identifier, ItemId, ModelName, PartNumber, Manufacturer
                                    , EquipmentPowerType, EquipmentType, UHeight
                                    , AvailablePhaseVoltageBits, AvailableRackMountPositions
                                    , BladeHeight, BladeWidth, BladeFamily, BayCount, SupportedBladeHeight
                                   FROM CatalogItem
                                   WHERE (ModelName LIKE @filter) OR (PartNumber LIKE @filter) OR (Manufacturer LIKE @filter);",
                    this.m_sqlConnection
                );
                // One declared parameter feeds all three LIKE comparisons, because the statement
                // uses the same name three times.
                this.m_selectFilteredCatalogItems.Parameters.Add("@filter", SqlDbType.NVarChar, 255);
                this.m_selectFilteredCatalogItems.Prepare();
            }

            this.m_selectFilteredCatalogItems.Transaction = m_sqlTransaction;
            // Wraps the text in % wildcards for LIKE, so the filter UPS becomes %UPS% and matches
            // a model name such as Rack UPS 3000 as well as any part number or manufacturer
            // containing UPS. A % or _ inside the filter keeps its wildcard meaning, since nothing
            // escapes it.
            this.m_selectFilteredCatalogItems.Parameters[0].Value = "%"+filter+"%";

            return this.m_selectFilteredCatalogItems;
        }

        /// <summary>
        /// Single catalog item by Identifier, with the same fifteen columns as the other catalog
        /// queries, Identifier included at ordinal 0.
        /// </summary>
        public SqlCeCommand SelectProductCatalogItem(Guid catalogItemIdentifier)
        {
            if (this.m_selectProductCatalogItem == null)
            {
                this.m_selectProductCatalogItem = new SqlCeCommand(
                    @"SELECT Identifier, ItemId, ModelName, PartNumber, Manufacturer
                                    , EquipmentPowerType, EquipmentType, UHeight
                                    , AvailablePhaseVoltageBits, AvailableRackMountPositions
                                    , BladeHeight, BladeWidth, BladeFamily, BayCount, SupportedBladeHeight
                                   FROM CatalogItem
                                   WHERE (Identifier = @identifier);",
                    this.m_sqlConnection
                );
                this.m_selectProductCatalogItem.Parameters.Add("@identifier", SqlDbType.UniqueIdentifier);
                this.m_selectProductCatalogItem.Prepare();
            }

            this.m_selectProductCatalogItem.Transaction = m_sqlTransaction;
            this.m_selectProductCatalogItem.Parameters[0].Value = catalogItemIdentifier;

            return this.m_selectProductCatalogItem;
        }

        /// <summary>
        /// Exact Barcode match on RackEquipment, in seventeen columns. Neither Barcode nor
        /// EquipmentPowerType is selected, so from DeviceId onward each column sits one ordinal
        /// earlier than in SelectRackEquipment: Stage is at 9 here and at 10 there.
        /// </summary>
        public SqlCeCommand SelectRackEquipmentByBarcode(string barcode)
        {
            if (this.m_selectRackEquipmentByBarcode == null)
            {
                this.m_selectRackEquipmentByBarcode = new SqlCeCommand(
                    @"SELECT Identifier, EquipmentType, Label, Manufacturer, PartNumber, DeviceId, ModelName, LinkedEquipmentLocation, LinkedEquipmentIdentifier, Stage, RackMountPosition, BottomUPosition, UHeight, PowerRedundancy, PhaseVoltageBits, AvailableRackMountPositions, PowerPhases
                                   FROM RackEquipment
                                   WHERE (Barcode = @barcode);",
                    this.m_sqlConnection
                );
                this.m_selectRackEquipmentByBarcode.Parameters.Add("@barcode", SqlDbType.NVarChar, 255);
                this.m_selectRackEquipmentByBarcode.Prepare();
            }

            this.m_selectRackEquipmentByBarcode.Transaction = m_sqlTransaction;
            this.m_selectRackEquipmentByBarcode.Parameters[0].Value = barcode;

            return this.m_selectRackEquipmentByBarcode;
        }

        /// <summary>
        /// Exact Barcode match on FloorEquipment, in eleven columns without Barcode. DeviceId is at
        /// ordinal 2 and Label at 3, whereas SelectFloorEquipmentForParent has Label at 2 and
        /// DeviceId at 4.
        /// </summary>
        public SqlCeCommand SelectFloorEquipmentByBarcode(string barcode)
        {
            if (this.m_selectFloorEquipmentByBarcode == null)
            {
                this.m_selectFloorEquipmentByBarcode = new SqlCeCommand(
                    @"SELECT Identifier, EquipmentType, DeviceId, Label, ModelName, LogicName, RowLocationName, RowRank, Manufacturer, PartNumber, UHeight
                                   FROM FloorEquipment
                                   WHERE (Barcode = @barcode);",
                    this.m_sqlConnection
                );
                this.m_selectFloorEquipmentByBarcode.Parameters.Add("@barcode", SqlDbType.NVarChar, 255);
                this.m_selectFloorEquipmentByBarcode.Prepare();
            }

            this.m_selectFloorEquipmentByBarcode.Transaction = m_sqlTransaction;
            this.m_selectFloorEquipmentByBarcode.Parameters[0].Value = barcode;

            return this.m_selectFloorEquipmentByBarcode;
        }


        /// <summary>
        /// Finds tasks of one type that join a given source item to a given destination item. All
        /// three conditions must hold, so swapping source and destination finds a different set.
        /// ParentIdentifier is not filtered, so the search spans every work order.
        /// </summary>
        public SqlCeCommand SelectWorkOrderTasksRelatedToSourceAndDestination(DALDARA.Mobile.Model.WorkOrderTaskType taskType, Guid sourceItemIdentifier, Guid destinationItemIdentifier)
        {
            if (this.m_selectWorkOrderTasksRelatedToSourceAndDestination == null)
            {
                this.m_selectWorkOrderTasksRelatedToSourceAndDestination = new SqlCeCommand(
                    @"SELECT Identifier, TaskType, OrderNumber, Status, ItemName, SourceItemLocation, SourceItemIdentifier, DestinationItemLocation, DestinationItemIdentifier, PowerPhase, Text
                                   FROM WorkOrderTask
                                   WHERE (TaskType = @taskType) AND (SourceItemIdentifier = @sourceItemIdentifier) AND (DestinationItemIdentifier = @destinationItemIdentifier);",
                    this.m_sqlConnection
                );
                // Bound in the order taskType, source, destination, the same order in which the
                // three values are assigned below.
                this.m_selectWorkOrderTasksRelatedToSourceAndDestination.Parameters.Add("@taskType", SqlDbType.TinyInt);
                this.m_selectWorkOrderTasksRelatedToSourceAndDestination.Parameters.Add("@sourceItemIdentifier", SqlDbType.UniqueIdentifier);
                this.m_selectWorkOrderTasksRelatedToSourceAndDestination.Parameters.Add("@destinationItemIdentifier", SqlDbType.UniqueIdentifier);
                this.m_selectWorkOrderTasksRelatedToSourceAndDestination.Prepare();
            }

            this.m_selectWorkOrderTasksRelatedToSourceAndDestination.Transaction = m_sqlTransaction;
            this.m_selectWorkOrderTasksRelatedToSourceAndDestination.Parameters[0].Value = taskType;
            this.m_selectWorkOrderTasksRelatedToSourceAndDestination.Parameters[1].Value = sourceItemIdentifier;
            this.m_selectWorkOrderTasksRelatedToSourceAndDestination.Parameters[2].Value = destinationItemIdentifier;

            return this.m_selectWorkOrderTasksRelatedToSourceAndDestination;
        }

        /// <summary>
        /// Reads the ParentIdentifier of one task, which is the work order it belongs to. Together
        /// with SelectWorkOrder, this goes from a task found by the source and destination search
        /// up to its order's details.
        /// </summary>
        public SqlCeCommand SelectParentWorkOrderIdentifierForTask(Guid taskIdentifier)
        {
            if (this.m_selectParentWorkOrderIdentifierForTask == null)
            {
                this.m_selectParentWorkOrderIdentifierForTask = new SqlCeCommand(
                    @"SELECT ParentIdentifier
                                   FROM WorkOrderTask
                                   WHERE (Identifier = @identifier);",
                    this.m_sqlConnection
                );
                this.m_selectParentWorkOrderIdentifierForTask.Parameters.Add("@identifier", SqlDbType.UniqueIdentifier);
                this.m_selectParentWorkOrderIdentifierForTask.Prepare();
            }

            this.m_selectParentWorkOrderIdentifierForTask.Transaction = m_sqlTransaction;
            this.m_selectParentWorkOrderIdentifierForTask.Parameters[0].Value = taskIdentifier;

            return this.m_selectParentWorkOrderIdentifierForTask;
        }

        /// <summary>
        /// Returns seven columns from OrderNumber to Status, the same as SelectAllWorkOrders minus
        /// its leading Identifier, so each sits one ordinal earlier here.
        /// </summary>
        public SqlCeCommand SelectWorkOrder(Guid workOrderIdentifier)
        {
            if (this.m_selectWorkOrder == null)
            {
                this.m_selectWorkOrder = new SqlCeCommand(
                    @"SELECT OrderNumber, AssignedTo, Comment, Summary, NeededByDate, Priority, Status
                                   FROM WorkOrder
                                   WHERE (Identifier = @identifier);",
                    this.m_sqlConnection
                );
                this.m_selectWorkOrder.Parameters.Add("@identifier", SqlDbType.UniqueIdentifier);
                this.m_selectWorkOrder.Prepare();
            }

            this.m_selectWorkOrder.Transaction = m_sqlTransaction;
            this.m_selectWorkOrder.Parameters[0].Value = workOrderIdentifier;

            return this.m_selectWorkOrder;
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Releases the cached commands, then suppresses finalization, since the finalizer's
        /// Dispose(false) would do nothing further.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposing branch does work. Each command that was ever created is disposed, and
        /// fields whose method was never called are still null and are skipped. The fields keep
        /// their references afterwards, so the lazy null checks rebuild nothing, and the factory
        /// should not be used once disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Skipped when called from the finalizer, the usual dispose pattern for not touching
            // other managed objects during finalization.
            if (disposing)
            {
                // Each cached command is disposed only if its method was called at least once; the
                // null check covers the rest.
                if (this.m_selectSynchronizeInfo != null)
                    this.m_selectSynchronizeInfo.Dispose();

                if (this.m_selectAllWorkOrders != null)
                    this.m_selectAllWorkOrders.Dispose();

                if (this.m_selectWorkOrderTasksForParent != null)
                    this.m_selectWorkOrderTasksForParent.Dispose();

                if (this.m_updateWorkOrderTask != null)
                    this.m_updateWorkOrderTask.Dispose();

                if (this.m_updateWorkOrder != null)
                    this.m_updateWorkOrder.Dispose();

                if (this.m_selectAllRooms != null)
                    this.m_selectAllRooms.Dispose();

                if (this.m_selectFloorEquipmentForParent != null)
                    this.m_selectFloorEquipmentForParent.Dispose();

                if (this.m_updateFloorEquipment != null)
                    this.m_updateFloorEquipment.Dispose();

                if (this.m_selectRackEquipmentForParent != null)
                    this.m_selectRackEquipmentForParent.Dispose();

                if (this.m_updateRackEquipment != null)
                    this.m_updateRackEquipment.Dispose();

                if (this.m_updateRackEquipmentContainer != null)
                    this.m_updateRackEquipmentContainer.Dispose();

                if (this.m_updateRackEquipmentContainerItem != null)
                    this.m_updateRackEquipmentContainerItem.Dispose();

                if (this.m_selectParentRoomIdentifierForFloorEquipment != null)
                    this.m_selectParentRoomIdentifierForFloorEquipment.Dispose();

                if (this.m_selectRoom != null)
                    this.m_selectRoom.Dispose();

                if (this.m_selectParentFloorEquipmentIdentifierForRackEquipment != null)
                    this.m_selectParentFloorEquipmentIdentifierForRackEquipment.Dispose();

                if (this.m_selectParentFloorEquipmentIdentifierForRackEquipmentContainer != null)
                    this.m_selectParentFloorEquipmentIdentifierForRackEquipmentContainer.Dispose();

                if (this.m_selectFloorEquipment != null)
                    this.m_selectFloorEquipment.Dispose();

                if (this.m_selectParentRoomIdentifierForRackEquipment != null)
                    this.m_selectParentRoomIdentifierForRackEquipment.Dispose();

                if (this.m_selectParentRoomIdentifierForRackEquipmentContainer != null)
                    this.m_selectParentRoomIdentifierForRackEquipmentContainer.Dispose();

                if (this.m_selectParentIdentifiersForRackEquipment != null)
                    this.m_selectParentIdentifiersForRackEquipment.Dispose();

                if (this.m_deleteRackEquipment != null)
                    this.m_deleteRackEquipment.Dispose();

                if (this.m_updateRackEquipmentLocation != null)
                    this.m_updateRackEquipmentLocation.Dispose();

                if (this.m_updateRackEquipmentContainerLocation != null)
                    this.m_updateRackEquipmentContainerLocation.Dispose();

                if (this.m_selectRackEquipment != null)
                    this.m_selectRackEquipment.Dispose();

                if (this.m_insertRackEquipment != null)
                    this.m_insertRackEquipment.Dispose();

                if (this.m_selectRackEquipmentContainer != null)
                    this.m_selectRackEquipmentContainer.Dispose();

                if (this.m_selectParentIdentifierForRackEquipmentContainer != null)
                    this.m_selectParentIdentifierForRackEquipmentContainer.Dispose();

                if (this.m_selectParentIdentifierForRackEquipmentContainerItem != null)
                    this.m_selectParentIdentifierForRackEquipmentContainerItem.Dispose();

                if (this.m_insertRackEquipmentContainer != null)
                    this.m_insertRackEquipmentContainer.Dispose();

                if (this.m_selectRackEquipmentContainerForParent != null)
                    this.m_selectRackEquipmentContainerForParent.Dispose();

                if (this.m_selectBladeByBarcode != null)
                    this.m_selectBladeByBarcode.Dispose();

                if (this.m_selectRackEquipmentContainerItemsInEnclosure != null)
                    this.m_selectRackEquipmentContainerItemsInEnclosure.Dispose();

                if (this.m_deleteRackEquipmentContainer != null)
                    this.m_deleteRackEquipmentContainer.Dispose();

                if (this.m_selectRackEquipmentContainerItem != null)
                    this.m_selectRackEquipmentContainerItem.Dispose();

                if (this.m_insertRackEquipmentContainerItem != null)
                    this.m_insertRackEquipmentContainerItem.Dispose();

                if (this.m_deleteRackEquipmentContainerItem != null)
                    this.m_deleteRackEquipmentContainerItem.Dispose();

                if (this.m_selectCustomPropertiesForParent != null)
                    this.m_selectCustomPropertiesForParent.Dispose();

                if (this.m_selectDeviceById != null)
                    this.m_selectDeviceById.Dispose();

                if (this.m_deleteDevice != null)
                    this.m_deleteDevice.Dispose();

                if (this.m_insertCustomProperty != null)
                    this.m_insertCustomProperty.Dispose();

                if (this.m_deleteCustomProperty != null)
                    this.m_deleteCustomProperty.Dispose();

                if (this.m_selectPowerCablesForPowerConsumer != null)
                    this.m_selectPowerCablesForPowerConsumer.Dispose();

                if (this.m_selectPowerCablesForPowerDistributor != null)
                    this.m_selectPowerCablesForPowerDistributor.Dispose();

                if (this.m_insertPowerCable != null)
                    this.m_insertPowerCable.Dispose();

                if (this.m_deletePowerCable != null)
                    this.m_deletePowerCable.Dispose();

                if (this.m_selectParentIdentifiersForPowerCable != null)
                    this.m_selectParentIdentifiersForPowerCable.Dispose();

                if (this.m_selectConnectorRoutesForParent != null)
                    this.m_selectConnectorRoutesForParent.Dispose();

                if (this.m_insertConnectorRoute != null)
                    this.m_insertConnectorRoute.Dispose();

                if (this.m_deleteConnectorRoute != null)
                    this.m_deleteConnectorRoute.Dispose();

                if (this.m_selectSubCategoriesForCategory != null)
                    this.m_selectSubCategoriesForCategory.Dispose();

                if (this.m_selectCatalogItemsForCategory != null)
                    this.m_selectCatalogItemsForCategory.Dispose();

                if (this.m_selectFilteredCatalogItems != null)
                    this.m_selectFilteredCatalogItems.Dispose();

                if (this.m_selectProductCatalogItem != null)
                    this.m_selectProductCatalogItem.Dispose();

                if (this.m_selectRackEquipmentByBarcode != null)
                    this.m_selectRackEquipmentByBarcode.Dispose();

                if (this.m_selectFloorEquipmentByBarcode != null)
                    this.m_selectFloorEquipmentByBarcode.Dispose();

                if (this.m_selectWorkOrderTasksRelatedToSourceAndDestination != null)
                    this.m_selectWorkOrderTasksRelatedToSourceAndDestination.Dispose();

                if (this.m_selectParentWorkOrderIdentifierForTask != null)
                    this.m_selectParentWorkOrderIdentifierForTask.Dispose();

                if (this.m_selectWorkOrder != null)
                    this.m_selectWorkOrder.Dispose();

                if (this.m_selectTagIdentifiersForParentEquipment != null)
                    this.m_selectTagIdentifiersForParentEquipment.Dispose();

                if (this.m_selectTag != null)
                    this.m_selectTag.Dispose();

                if (this.m_selectTagsInCatalog != null)
                    this.m_selectTagsInCatalog.Dispose();

                if (this.m_insertTagRelation != null)
                    this.m_insertTagRelation.Dispose();

                if (this.m_deleteTagItem != null)
                    this.m_deleteTagItem.Dispose();

                if (this.m_updateRackEquipmentContainerItemStageAndLink != null)
                    this.m_updateRackEquipmentContainerItemStageAndLink.Dispose();

                // Neither the connection nor the transaction is disposed here. Both stay with
                // whoever supplied them.
                if (this.m_updateRackEquipmentContainerItemParent != null)
                    this.m_updateRackEquipmentContainerItemParent.Dispose();
            }
        }
        #endregion
        /// <summary>
        /// Moves an item to another container or position. One statement sets ParentIdentifier,
        /// BladeSlot and BayPositionNumber, and leaves label, stage and link as they were.
        /// </summary>
        public SqlCeCommand UpdateRackEquipmentContainerItemParent(Guid identifier, Guid parentId, int slot, int bayPositionNumber)
        {
            if (this.m_updateRackEquipmentContainerItemParent == null)
            {
                this.m_updateRackEquipmentContainerItemParent = new SqlCeCommand(
                    @"UPDATE RackEquipmentContainerItems
                                   SET ParentIdentifier = @parent,
                                   BladeSlot = @slot,
                                   BayPositionNumber = @bayPos
                                   WHERE (Identifier = @identifier);",
                    this.m_sqlConnection
                ); ;
                this.m_updateRackEquipmentContainerItemParent.Parameters.Add("@parent", SqlDbType.UniqueIdentifier);
                this.m_updateRackEquipmentContainerItemParent.Parameters.Add("@slot", SqlDbType.TinyInt);
                this.m_updateRackEquipmentContainerItemParent.Parameters.Add("@bayPos", SqlDbType.TinyInt);
                this.m_updateRackEquipmentContainerItemParent.Parameters.Add("@identifier", SqlDbType.UniqueIdentifier);
                this.m_updateRackEquipmentContainerItemParent.Prepare();
            }

            this.m_updateRackEquipmentContainerItemParent.Transaction = m_sqlTransaction;
            this.m_updateRackEquipmentContainerItemParent.Parameters[0].Value = parentId;
            // slot and bayPositionNumber arrive as int and are cast to byte for TinyInt. In
            // unchecked code 257 would be stored as 1, so callers keep both between 0 and 255.
            this.m_updateRackEquipmentContainerItemParent.Parameters[1].Value =(byte) slot;
            this.m_updateRackEquipmentContainerItemParent.Parameters[2].Value = (byte)bayPositionNumber;
            this.m_updateRackEquipmentContainerItemParent.Parameters[3].Value = identifier;

            return this.m_updateRackEquipmentContainerItemParent;
        }

        /// <summary>
        /// Records what an item is linked to together with its stage. Both link columns and Stage
        /// change in a single row update, so they cannot end up half written relative to each
        /// other.
        /// </summary>
        public SqlCeCommand UpdateRackEquipmentContainerItemStageAndLink(Guid identfier, Guid linkedIdentifier, string linkedLocation, DALDARA.Mobile.Model.EquipmentStage stage)
        {
            if (this.m_updateRackEquipmentContainerItemStageAndLink == null)
            {
                this.m_updateRackEquipmentContainerItemStageAndLink = new SqlCeCommand(
                    @"UPDATE RackEquipmentContainerItems
                                   SET LinkedEquipmentIdentifier = @linkedEquipmentIdentifier
                                      , LinkedEquipmentLocation = @linkedEquipmentLocation
                                      , Stage = @stage
                                   WHERE (Identifier = @identifier);",
                    this.m_sqlConnection
                ); ;
                // Parameters are added in a different order from their appearance in the SQL text.
                // The values below are assigned by these Add positions, so index 0 is the
                // identifier and index 3 is the stage.
                this.m_updateRackEquipmentContainerItemStageAndLink.Parameters.Add("@identifier", SqlDbType.UniqueIdentifier);
                this.m_updateRackEquipmentContainerItemStageAndLink.Parameters.Add("@linkedEquipmentIdentifier", SqlDbType.UniqueIdentifier);
                this.m_updateRackEquipmentContainerItemStageAndLink.Parameters.Add("@linkedEquipmentLocation", SqlDbType.NVarChar, 255);
                this.m_updateRackEquipmentContainerItemStageAndLink.Parameters.Add("@Stage", SqlDbType.TinyInt);
                this.m_updateRackEquipmentContainerItemStageAndLink.Prepare();
            }

            this.m_updateRackEquipmentContainerItemStageAndLink.Transaction = m_sqlTransaction;
            this.m_updateRackEquipmentContainerItemStageAndLink.Parameters[0].Value =identfier;
            this.m_updateRackEquipmentContainerItemStageAndLink.Parameters[1].Value = linkedIdentifier;
            this.m_updateRackEquipmentContainerItemStageAndLink.Parameters[2].Value = linkedLocation;
            // The EquipmentStage enum is stored as its byte value in the TinyInt Stage column.
            this.m_updateRackEquipmentContainerItemStageAndLink.Parameters[3].Value = (byte)stage;

            return this.m_updateRackEquipmentContainerItemStageAndLink;
        }
    }
}
