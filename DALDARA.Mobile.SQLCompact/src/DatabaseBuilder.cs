/*
 * Loads synchronization data into a SQL Server Compact database. Static methods first create the
 * tables and write the SynchronizeInfo row, and later add primary keys and indexes. An instance
 * reads server XML streams and appends rows. While reading, it tracks the latest room, floor item,
 * rack item, container and blade, so each child record gets the right parent. Inserts go through
 * updatable TableDirect result sets opened by BeginTransaction and released by CommitTransaction,
 * RollbackTransaction or Dispose. Every failed record is traced and reported through the issue
 * callback, and loading continues.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlServerCe;
using System.Globalization;
using System.IO;
using System.Xml;
using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.Model;
using DALDARA.Mobile.WebService;
using SystemDataSqlTypes = System.Data.SqlTypes;
using System.Collections;
using System.Xml.Serialization;

namespace DALDARA.Mobile.SQLCompact
{
	/// <summary>
	/// Holds one command, one result set and one reusable record per table. Each insert method
	/// fills the record by column ordinal and inserts it, so those ordinals must follow the column
	/// order of the matching CREATE TABLE in PrepareDatabaseTables.
	/// </summary>
	internal class DatabaseBuilder : IDisposable
	{
		#region Constructors and Finalizer

		/// <summary>
		/// Only the connection and the abort flag are checked for null. Both callbacks are invoked
		/// directly by the load and insert methods, so callers must pass non-null delegates. The
		/// commands only name their tables here and are first executed in BeginTransaction, so the
		/// tables from PrepareDatabaseTables must exist by then.
		/// </summary>
		public DatabaseBuilder(SqlCeConnection sqlConnection,
			ProgressCallback progressCallback, 
			ReceiveIssueCallback issueCallback,
			AbortFlag abortFlag)
		{
			if( sqlConnection == null )
				throw new ArgumentNullException("sqlConnection");
			if( abortFlag == null )
				throw new ArgumentNullException("abortFlag");

			m_webServiceDecoder = new WebServiceDecoder();

			m_sqlConnection = sqlConnection;
			m_progressCallback = progressCallback;
			m_issueCallback = issueCallback;
			m_abortFlag = abortFlag;

			// With TableDirect the command text is a table name rather than SQL. Executing it
			// later opens the whole table for direct row insertion, with no INSERT statements to
			// build.
			m_insertRoomCommand = new SqlCeCommand("Room", m_sqlConnection);
			m_insertRoomCommand.CommandType = System.Data.CommandType.TableDirect;

			m_insertFloorEquipmentCommand = new SqlCeCommand("FloorEquipment", m_sqlConnection);
			m_insertFloorEquipmentCommand.CommandType = System.Data.CommandType.TableDirect;

			m_insertRackEquipmentCommand = new SqlCeCommand("RackEquipment", m_sqlConnection);
			m_insertRackEquipmentCommand.CommandType = System.Data.CommandType.TableDirect;

			m_insertRackEquipmentContainerCommand = new SqlCeCommand("RackEquipmentContainer", m_sqlConnection);
			m_insertRackEquipmentContainerCommand.CommandType = System.Data.CommandType.TableDirect;

			m_insertRackEquipmentContainerItemCommand = new SqlCeCommand("RackEquipmentContainerItems", m_sqlConnection);
			m_insertRackEquipmentContainerItemCommand.CommandType = System.Data.CommandType.TableDirect;

			m_insertCustomPropertyCommand = new SqlCeCommand("CustomProperty", m_sqlConnection);
			m_insertCustomPropertyCommand.CommandType = System.Data.CommandType.TableDirect;

			m_insertDeviceCommand = new SqlCeCommand("Device", m_sqlConnection);
			m_insertDeviceCommand.CommandType = System.Data.CommandType.TableDirect;

			m_insertTagRelationCommand = new SqlCeCommand("TagRelation", m_sqlConnection);
			m_insertTagRelationCommand.CommandType = System.Data.CommandType.TableDirect;

			m_insertCatalogTagCommand = new SqlCeCommand("CatalogTag", m_sqlConnection);
			m_insertCatalogTagCommand.CommandType = System.Data.CommandType.TableDirect;

			m_insertPowerCableCommand = new SqlCeCommand("PowerCable", m_sqlConnection);
			m_insertPowerCableCommand.CommandType = System.Data.CommandType.TableDirect;

			m_insertConnectorRouteCommand = new SqlCeCommand("ConnectorRoute", m_sqlConnection);
			m_insertConnectorRouteCommand.CommandType = System.Data.CommandType.TableDirect;

			m_insertCatalogCategoryCommand = new SqlCeCommand("CatalogCategory", m_sqlConnection);
			m_insertCatalogCategoryCommand.CommandType = System.Data.CommandType.TableDirect;

			m_insertCatalogItemCommand = new SqlCeCommand("CatalogItem", m_sqlConnection);
			m_insertCatalogItemCommand.CommandType = System.Data.CommandType.TableDirect;

			m_insertWorkOrderCommand = new SqlCeCommand("WorkOrder", m_sqlConnection);
			m_insertWorkOrderCommand.CommandType = System.Data.CommandType.TableDirect;

			m_insertWorkOrderTaskCommand = new SqlCeCommand("WorkOrderTask", m_sqlConnection);
			m_insertWorkOrderTaskCommand.CommandType = System.Data.CommandType.TableDirect;
		}
		
		/// <summary>
		/// Runs only if Dispose was never called. It passes false, so Dispose(bool) touches none of
		/// the commands, result sets or transaction, which the finalizer thread may already have
		/// finalized.
		/// </summary>
		~DatabaseBuilder()
		{
			Dispose(false);
		}

		#endregion

		#region Public Methods

		public void Dispose()
		{
			Dispose(true);
			// Everything has been released at this point, so the finalizer has nothing left to do
			// and is suppressed.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Starts one transaction shared by every table. For each table it binds the command to
		/// that transaction, opens an updatable result set and creates the single record that the
		/// matching insert method reuses for every row. A second call while a transaction is open
		/// does nothing, so no nested transaction is started. Every Insert*Data method relies on
		/// these result sets being open.
		/// </summary>
		public void BeginTransaction()
		{
			if( m_transaction == null )
			{
				m_transaction = m_sqlConnection.BeginTransaction();

				m_insertRoomCommand.Transaction = m_transaction;
				// Opening the result set as Updatable keeps it open for Insert calls until
				// DisposeResultSets releases it.
				m_insertRoomResultSet = m_insertRoomCommand.ExecuteResultSet(ResultSetOptions.Updatable);
				m_insertRoomRecord = m_insertRoomResultSet.CreateRecord();

				m_insertFloorEquipmentCommand.Transaction = m_transaction;
				m_insertFloorEquipmentResultSet = m_insertFloorEquipmentCommand.ExecuteResultSet(ResultSetOptions.Updatable);
				m_insertFloorEquipmentRecord = m_insertFloorEquipmentResultSet.CreateRecord();

				m_insertRackEquipmentCommand.Transaction = m_transaction;
				m_insertRackEquipmentResultSet = m_insertRackEquipmentCommand.ExecuteResultSet(ResultSetOptions.Updatable);
				m_insertRackEquipmentRecord = m_insertRackEquipmentResultSet.CreateRecord();

				m_insertRackEquipmentContainerCommand.Transaction = m_transaction;
				m_insertRackEquipmentContainerResultSet = m_insertRackEquipmentContainerCommand.ExecuteResultSet(ResultSetOptions.Updatable);
				m_insertRackEquipmentContainerRecord = m_insertRackEquipmentContainerResultSet.CreateRecord();

				m_insertRackEquipmentContainerItemCommand.Transaction = m_transaction;
				m_insertRackEquipmentContainerItemResultSet = m_insertRackEquipmentContainerItemCommand.ExecuteResultSet(ResultSetOptions.Updatable);
				m_insertRackEquipmentContainerItemRecord = m_insertRackEquipmentContainerItemResultSet.CreateRecord();

				m_insertCustomPropertyCommand.Transaction = m_transaction;
				m_insertCustomPropertyResultSet = m_insertCustomPropertyCommand.ExecuteResultSet(ResultSetOptions.Updatable);
				m_insertCustomPropertyRecord = m_insertCustomPropertyResultSet.CreateRecord();

				m_insertDeviceCommand.Transaction = m_transaction;
				m_insertDeviceResultSet = m_insertDeviceCommand.ExecuteResultSet(ResultSetOptions.Updatable);
				m_insertDeviceRecord = m_insertDeviceResultSet.CreateRecord();

				m_insertTagRelationCommand.Transaction = m_transaction;
				m_insertTagRelationResultSet = m_insertTagRelationCommand.ExecuteResultSet(ResultSetOptions.Updatable);
				m_insertTagRelationRecord = m_insertTagRelationResultSet.CreateRecord();

				m_insertCatalogTagCommand.Transaction = m_transaction;
				m_insertCatalogTagResultSet = m_insertCatalogTagCommand.ExecuteResultSet(ResultSetOptions.Updatable);
				m_insertCatalogTagRecord = m_insertCatalogTagResultSet.CreateRecord();

				m_insertPowerCableCommand.Transaction = m_transaction;
				m_insertPowerCableResultSet = m_insertPowerCableCommand.ExecuteResultSet(ResultSetOptions.Updatable);
				m_insertPowerCableRecord = m_insertPowerCableResultSet.CreateRecord();

				m_insertConnectorRouteCommand.Transaction = m_transaction;
				m_insertConnectorRouteResultSet = m_insertConnectorRouteCommand.ExecuteResultSet(ResultSetOptions.Updatable);
				m_insertConnectorRouteRecord = m_insertConnectorRouteResultSet.CreateRecord();

				m_insertCatalogCategoryCommand.Transaction = m_transaction;
				m_insertCatalogCategoryResultSet = m_insertCatalogCategoryCommand.ExecuteResultSet(ResultSetOptions.Updatable);
				m_insertCatalogCategoryRecord = m_insertCatalogCategoryResultSet.CreateRecord();

				m_insertCatalogItemCommand.Transaction = m_transaction;
				m_insertCatalogItemResultSet = m_insertCatalogItemCommand.ExecuteResultSet(ResultSetOptions.Updatable);
				m_insertCatalogItemRecord = m_insertCatalogItemResultSet.CreateRecord();

				m_insertWorkOrderCommand.Transaction = m_transaction;
				m_insertWorkOrderResultSet = m_insertWorkOrderCommand.ExecuteResultSet(ResultSetOptions.Updatable);
				m_insertWorkOrderRecord = m_insertWorkOrderResultSet.CreateRecord();

				m_insertWorkOrderTaskCommand.Transaction = m_transaction;
				m_insertWorkOrderTaskResultSet = m_insertWorkOrderTaskCommand.ExecuteResultSet(ResultSetOptions.Updatable);
				m_insertWorkOrderTaskRecord = m_insertWorkOrderTaskResultSet.CreateRecord();
			}
		}

		/// <summary>
		/// Releases the result sets, then commits and clears the transaction so a later
		/// BeginTransaction can start a fresh one. Without an open transaction, only the result
		/// sets are released.
		/// </summary>
		public void CommitTransaction()
		{
			DisposeResultSets();

			if( m_transaction != null )
			{
				m_transaction.Commit();
				m_transaction.Dispose();
				m_transaction = null;
			}
		}

		/// <summary>
		/// Follows the same order as CommitTransaction, but every row inserted since
		/// BeginTransaction is discarded.
		/// </summary>
		public void RollbackTransaction()
		{
			DisposeResultSets();

			if( m_transaction != null )
			{
				m_transaction.Rollback();
				m_transaction.Dispose();
				m_transaction = null;
			}
		}

		/// <summary>
		/// Reads the room stream in two passes over one reader. The first string element holds the
		/// record count used as the progress total, and every later string element is one encoded
		/// record. A record's parent is taken from the last room, floor item, rack item, container
		/// or blade seen before it, so records must arrive in tree order, each after its parent.
		/// </summary>
		public void InsertRoomData(Stream stream)
		{
			#region Initialize Progress

			// Resets the counters shared by all load methods. The total starts at 1, so the first
			// report never carries a zero total.
			m_progress = 0;
			m_maxProgress = 1;
			m_progressCallback(m_progress, m_maxProgress);

			#endregion

			#region First Pass
			XmlReader xmlReader = XmlReader.Create(stream);
			// The abort flag is checked once per node, so an abort stops reading within one node
			// and leaves the rows already inserted in the open transaction.
			while( !xmlReader.EOF && !m_abortFlag.Abort )
			{
				if( (xmlReader.NodeType == XmlNodeType.Element) && (xmlReader.LocalName == "string") )
				{
					// ReadElementContentAsInt moves past the element, so the second loop resumes
					// at the node after the count. A count that is not numeric throws out of this
					// method before any record is inserted.
					m_maxProgress = xmlReader.ReadElementContentAsInt();
					break;
				}

				xmlReader.Read();
			}
			#endregion

			#region Second Pass
			// These hold the context of the current branch. Guid.Empty means no such ancestor is
			// open, or its insert failed, because the insert methods return Guid.Empty on failure.
			Guid lastRoom = Guid.Empty;
			Guid lastFloorEquipment = Guid.Empty;
			Guid lastRackEquipment = Guid.Empty;
			Guid lastRackEquipmentContainer = Guid.Empty;
			Guid lastRackEquipmentContainerItem = Guid.Empty;
			// The type of the last room decides where blades attach. The power type of the last
			// rack item or container decides whether power cables are stored.
			RoomType roomType = default(RoomType);
			RackEquipmentPowerType rackEquipmentType = RackEquipmentPowerType.Unspecified;

			while( !xmlReader.EOF && !m_abortFlag.Abort )
			{
				if( (xmlReader.NodeType == XmlNodeType.Element) && (xmlReader.LocalName == "string") )
				{
					// Reading the content also advances the reader, which is why this branch needs
					// no Read call.
					string encoding = xmlReader.ReadElementContentAsString();

					if( WebServiceDecoder.IsRoom(encoding) )
					{
						// A new room clears the floor item, the rack item and the power type.
						// roomType is written through the ref parameter as soon as the type field
						// decodes, even if the rest of the row then fails.
						lastRoom = InsertRoom(encoding, ref roomType);
						lastFloorEquipment = Guid.Empty;
						lastRackEquipment = Guid.Empty;
						rackEquipmentType = RackEquipmentPowerType.Unspecified;
					}
					else if( WebServiceDecoder.IsFloorEquipment(encoding) )
					{
						// The floor item becomes the parent of the rack items that follow. It also
						// clears the rack item, the container, the blade and the power type left
						// over from earlier equipment.
						lastFloorEquipment = InsertFloorEquipment(encoding, lastRoom);
						lastRackEquipment = Guid.Empty;
						lastRackEquipmentContainer = Guid.Empty;
						lastRackEquipmentContainerItem = Guid.Empty;
						rackEquipmentType = RackEquipmentPowerType.Unspecified;
					}
					else if( WebServiceDecoder.IsRackEquipment(encoding) && !WebServiceDecoder.IsRackEquipmentContainer(encoding) )
					{
						// Excluding containers lets their encodings fall through to the next
						// branch. A plain rack item clears the blade and container context, and
						// its power type controls whether the following power cables are stored.
						InsertRackEquipmentResult insertRackEquipmentResult = InsertRackEquipment(encoding, lastRoom, lastFloorEquipment);
						lastRackEquipment = insertRackEquipmentResult.Identifier;
						rackEquipmentType = insertRackEquipmentResult.RackEquipmentType;
						lastRackEquipmentContainerItem = Guid.Empty;
						lastRackEquipmentContainer = Guid.Empty;
					}
					else if( WebServiceDecoder.IsRackEquipmentContainer(encoding) )
					{
						// A container is placed under the same room and floor item as a plain rack
						// item. It clears the blade and rack item context, so the blades after it
						// attach to it.
						InsertRackEquipmentContainerResult insertRackEquipmentContainerResult = InsertRackEquipmentContainer(encoding, lastRoom, lastFloorEquipment);
						lastRackEquipmentContainer = insertRackEquipmentContainerResult.Identifier;
						rackEquipmentType = insertRackEquipmentContainerResult.RackEquipmentType;
						lastRackEquipmentContainerItem = Guid.Empty;
						lastRackEquipment = Guid.Empty;
					}
					else if( WebServiceDecoder.IsRackEquipmentContainerItem(encoding) )
					{
						// In a staging room, blades hang directly off the room. Elsewhere they
						// belong to the last container, which is Guid.Empty if no container
						// precedes them or the last one failed.
						Guid rackEquipmentIdentifier = (roomType == RoomType.StoreRoom) ? lastRoom : lastRackEquipmentContainer;
						InsertRackEquipmentContainerItemResult insertRackEquipmentContainerItemResult = InsertRackEquipmentContainerItem(encoding, rackEquipmentIdentifier);
						lastRackEquipmentContainerItem = insertRackEquipmentContainerItemResult.Identifier;
					}
					else if( WebServiceDecoder.IsCustomProperty(encoding) )
					{
						// Custom properties, tags and connector routes all attach to the deepest
						// open node, checked in order: blade, container, rack item, floor item.
						// Example: after floor item F, container C and blade B, a property goes to
						// B. After a further plain rack item R, which clears B and C, it goes to
						// R.
						Guid lastIdentifier = Guid.Empty;
						if( lastRackEquipmentContainerItem != Guid.Empty )
						{
							lastIdentifier = lastRackEquipmentContainerItem;
						}
						else if( lastRackEquipmentContainer != Guid.Empty )
						{
							lastIdentifier = lastRackEquipmentContainer;
						}
						else if( lastRackEquipment != Guid.Empty )
						{
							lastIdentifier = lastRackEquipment;
						}
						else
						{
							lastIdentifier = lastFloorEquipment;
						}

						InsertCustomProperty(encoding, lastIdentifier);
					}
					else if( WebServiceDecoder.IsDevice(encoding) )
					{
						// Devices have no parent and are inserted whatever the current context.
						InsertDevice(encoding);
					}
					else if( WebServiceDecoder.IsPowerCable(encoding) && (rackEquipmentType == RackEquipmentPowerType.PowerConsumer) )
					{
						// A cable is stored only while the last rack item or container decoded as
						// PowerConsumer. A room, a floor item or a failed rack insert resets the
						// type to None, and a cable record that does not match this branch is
						// still counted for progress.
						InsertPowerCable(encoding);
					}
					else if( WebServiceDecoder.IsTag(encoding) )
					{
						Guid lastIdentifier;
						if( lastRackEquipmentContainerItem != Guid.Empty )
						{
							lastIdentifier = lastRackEquipmentContainerItem;
						}
						else if( lastRackEquipmentContainer != Guid.Empty )
						{
							lastIdentifier = lastRackEquipmentContainer;
						}
						else if( lastRackEquipment != Guid.Empty )
						{
							lastIdentifier = lastRackEquipment;
						}
						else
						{
							lastIdentifier = lastFloorEquipment;
						}

						InsertTagRelation(encoding, lastIdentifier);
					}
					else if ( WebServiceDecoder.IsConnectorRoute(encoding) )
					{
						Guid parentIdentifier = Guid.Empty;

						if (lastRackEquipmentContainerItem != Guid.Empty)
						{
							parentIdentifier = lastRackEquipmentContainerItem;
						}
						else if (lastRackEquipmentContainer != Guid.Empty)
						{
							parentIdentifier = lastRackEquipmentContainer;
						}
						else if (lastRackEquipment != Guid.Empty)
						{
							parentIdentifier = lastRackEquipment;
						}
						else
						{
							parentIdentifier = lastFloorEquipment;
						}

						InsertConnectorRoute(encoding, parentIdentifier);
					}

					// Progress is reported once every 32 records. The masked counter equals 31 at
					// counts 31, 63, 95 and so on. Every string element counts, including those
					// that match no branch.
					if( (++m_progress & 31) == 31 )
					{
						m_progressCallback(m_progress, m_maxProgress);
					}
				}
				else
				{
					xmlReader.Read();
				}
			}

			xmlReader.Close();
			#endregion

			#region Complete Progress

			// Completion is reported even after an abort, so the caller also gets a final report
			// for a partial load.
			m_progressCallback(m_maxProgress, m_maxProgress);

			#endregion
		}

		/// <summary>
		/// Uses the same two-pass layout as InsertRoomData, but stores only tag records; other
		/// records are counted and skipped. Standard tags act as category headers: each becomes the
		/// parent of the non-standard tags after it, until the next standard tag.
		/// </summary>
		public void InsertTagCatalogData(System.IO.Stream stream)
		{
			#region Initialize Progress

			m_progress = 0;
			m_maxProgress = 1;
			m_progressCallback(m_progress, m_maxProgress);

			#endregion

			#region First Pass
			XmlReader xmlReader = XmlReader.Create(stream);
			while (!xmlReader.EOF && !m_abortFlag.Abort)
			{
				if ((xmlReader.NodeType == XmlNodeType.Element) && (xmlReader.LocalName == "string"))
				{
					m_maxProgress = xmlReader.ReadElementContentAsInt();
					break;
				}

				xmlReader.Read();
			}
			#endregion

			#region Second Pass
			Guid lastCategory = Guid.Empty;

			while (!xmlReader.EOF && !m_abortFlag.Abort)
			{
				if ((xmlReader.NodeType == XmlNodeType.Element) && (xmlReader.LocalName == "string"))
				{
					string encoding = xmlReader.ReadElementContentAsString();

					if (WebServiceDecoder.IsTag(encoding))
					{
						// InsertCatalogTag returns the new category for a standard tag and the
						// unchanged category otherwise. If a standard tag fails, the previous
						// category stays current.
						lastCategory = InsertCatalogTag(encoding, lastCategory);
					}

					if ((++m_progress & 31) == 31)
					{
						m_progressCallback(m_progress, m_maxProgress);
					}
				}
				else
				{
					xmlReader.Read();
				}
			}

			xmlReader.Close();
			#endregion

			#region Complete Progress

			m_progressCallback(m_maxProgress, m_maxProgress);

			#endregion
		}

		/// <summary>
		/// Categories and items arrive interleaved. Each item is filed under the path of the last
		/// category record, and a failed category resets that path to an empty string.
		/// </summary>
		public void InsertProductCatalogData(System.IO.Stream stream)
		{
			#region Initialize Progress

			m_progress = 0;
			m_maxProgress = 1;
			m_progressCallback(m_progress, m_maxProgress);

			#endregion

			#region First Pass
			XmlReader xmlReader = XmlReader.Create(stream);
			while( !xmlReader.EOF && !m_abortFlag.Abort )
			{
				if( (xmlReader.NodeType == XmlNodeType.Element) && (xmlReader.LocalName == "string") )
				{
					m_maxProgress = xmlReader.ReadElementContentAsInt();
					break;
				}

				xmlReader.Read();
			}
			#endregion

			#region Second Pass
			string lastCategory = "";

			while( !xmlReader.EOF && !m_abortFlag.Abort )
			{
				if( (xmlReader.NodeType == XmlNodeType.Element) && (xmlReader.LocalName == "string") )
				{
					string encoding = xmlReader.ReadElementContentAsString();

					if( WebServiceDecoder.IsCatalogCategory(encoding) )
					{
						// The returned value is the category's own full path: its parent path, a
						// backslash and its name.
						lastCategory = InsertCatalogCategory(encoding);
					}
					else if( WebServiceDecoder.IsCatalogItem(encoding) )
					{
						InsertCatalogItem(encoding, lastCategory);
					}

					if( (++m_progress & 31) == 31 )
					{
						m_progressCallback(m_progress, m_maxProgress);
					}
				}
				else
				{
					xmlReader.Read();
				}
			}

			xmlReader.Close();
			#endregion

			#region Complete Progress

			m_progressCallback(m_maxProgress, m_maxProgress);

			#endregion

		}

		/// <summary>
		/// Work orders arrive as structured XML elements rather than encoded strings, so one pass
		/// is enough. A workOrderCount element sets the progress total, and each WorkOrder element
		/// is handed to InsertWorkOrderWithTasks with the reader on its start tag. Progress is
		/// reported after every work order, not every 32 records.
		/// </summary>
		public void InsertWorkOrderData(System.IO.Stream stream)
		{
			#region Initialize Progress

			m_progress = 0;
			m_maxProgress = 1;
			m_progressCallback(m_progress, m_maxProgress);

			#endregion

			#region Proccess Data
 
			XmlReader xmlReader = XmlReader.Create(stream);
			while( !xmlReader.EOF && !m_abortFlag.Abort )
			{
				// START reading workorders with tasks, WorkorderCount refers to XMLReader start point.
				if( xmlReader.NodeType != XmlNodeType.Element || xmlReader.IsEmptyElement )
				{
					// Text, end tags and empty elements carry no data at this level and are
					// stepped over.
					xmlReader.Read();
					continue;
				}

				switch (xmlReader.LocalName)
				{
					case "workOrderCount":
						m_maxProgress = xmlReader.ReadElementContentAsInt();
						// continue skips the Read below, because reading the content already moved
						// the reader past the element.
						continue;
					case "WorkOrder":
						// Returns with the reader on the work order's end tag, which the next
						// iteration steps over. After an abort it returns early inside the
						// element, and the loop condition then ends the load.
						InsertWorkOrderWithTasks(xmlReader);	
					
						m_progressCallback(++m_progress, m_maxProgress);
					continue;
				}

				xmlReader.Read();
			}

			xmlReader.Close();
 
			#endregion

			#region Complete Progress

			m_progressCallback(m_maxProgress, m_maxProgress);
			
			#endregion
		}

		/// <summary>
		/// Creates every table without keys or indexes, then writes the single SynchronizeInfo row
		/// with server, port, user name, role and the three version strings. CREATE TABLE fails on
		/// a table that already exists, so this must run against a database without these tables.
		/// Keys and indexes are added later by CompleteDatabaseTables.
		/// </summary>
		public static void PrepareDatabaseTables(SqlCeConnection sqlConnection, LogOnIdentity logOnIdentity, LogOnResult logOnResult)
		{
			string sqlString;

			sqlString = @"CREATE TABLE SynchronizeInfo (
					Server NVARCHAR(255) NOT NULL,
					Port NVARCHAR(16) NOT NULL,
					Username NVARCHAR(255) NOT NULL,
					UserRole TINYINT NOT NULL,
					CoreVersion NVARCHAR(32) NOT NULL,
					ChangeVersion NVARCHAR(32) NOT NULL,
					CapacityVersion NVARCHAR(32) NOT NULL);";
			using( SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection) )
			{
				createCommand.ExecuteNonQuery();
			}

			// The column order here fixes the ordinals used by the matching insert method, so a
			// column added or moved here must be matched there.
			sqlString = @"CREATE TABLE Room (
					Identifier UNIQUEIDENTIFIER NOT NULL,
					Label NVARCHAR(255) NOT NULL,
					Location NVARCHAR(255) NOT NULL,
					RoomType TINYINT NOT NULL);";
			using( SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection) )
			{
				createCommand.ExecuteNonQuery();
			}

			// ParentIdentifier holds the room that was open when the floor item was read.
			sqlString = @"CREATE TABLE FloorEquipment (
					ParentIdentifier UNIQUEIDENTIFIER NOT NULL,
					Identifier UNIQUEIDENTIFIER NOT NULL,
					EquipmentType TINYINT NOT NULL, 
					Label NVARCHAR(255) NOT NULL,
					Barcode NVARCHAR(255) NOT NULL,
					DeviceId NVARCHAR(255)NOT NULL,
					ModelName NVARCHAR(255) NOT NULL,
					LogicName NVARCHAR(255) NOT NULL,
					RowLocationName NVARCHAR(255) NOT NULL,
					RowRank INT NOT NULL,
					Manufacturer NVARCHAR(255) NOT NULL,
					PartNumber NVARCHAR(255) NOT NULL,
					UHeight TINYINT NOT NULL);";
			using( SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection) )
			{
				createCommand.ExecuteNonQuery();
			}

			// ParentIdentifier holds the floor item if there is one and the room otherwise.
			// RoomIdentifier and FloorEquipmentIdentifier keep both ancestors, so a rack item
			// placed directly in a room stores Guid.Empty as its floor item.
			sqlString = @"CREATE TABLE RackEquipment (
					ParentIdentifier UNIQUEIDENTIFIER NOT NULL,
					RoomIdentifier UNIQUEIDENTIFIER NOT NULL,
					FloorEquipmentIdentifier UNIQUEIDENTIFIER NOT NULL,
					Identifier UNIQUEIDENTIFIER NOT NULL,
					EquipmentPowerType TINYINT NOT NULL,
					EquipmentType TINYINT NOT NULL,
					Label NVARCHAR(255) NOT NULL,
					Manufacturer NVARCHAR(255) NOT NULL,
					PartNumber NVARCHAR(255) NOT NULL,
					Barcode NVARCHAR(255) NOT NULL,
					DeviceId NVARCHAR(255)NOT NULL,
					ModelName NVARCHAR(255) NOT NULL,
					LinkedEquipmentLocation NVARCHAR(255) NOT NULL,
					LinkedEquipmentIdentifier UNIQUEIDENTIFIER NOT NULL,
					Stage TINYINT NOT NULL,
					RackMountPosition TINYINT NOT NULL,
					BottomUPosition TINYINT NOT NULL,
					UHeight TINYINT NOT NULL,
					PowerRedundancy TINYINT NOT NULL,
					PhaseVoltageBits BIGINT NOT NULL,
					AvailableRackMountPositions TINYINT NOT NULL,
					PowerPhases TINYINT NOT NULL);";
			using(SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection))
			{
				createCommand.ExecuteNonQuery();
			}

			// Same columns as RackEquipment, in the same order, with the bay count, supported
			// blade height and family added at the end.
			sqlString = @"CREATE TABLE RackEquipmentContainer (
					ParentIdentifier UNIQUEIDENTIFIER NOT NULL,
					RoomIdentifier UNIQUEIDENTIFIER NOT NULL,
					FloorEquipmentIdentifier UNIQUEIDENTIFIER NOT NULL,
					Identifier UNIQUEIDENTIFIER NOT NULL,
					EquipmentPowerType TINYINT NOT NULL,
					EquipmentType TINYINT NOT NULL,
					Label NVARCHAR(255) NOT NULL,
					Manufacturer NVARCHAR(255) NOT NULL,
					PartNumber NVARCHAR(255) NOT NULL,
					Barcode NVARCHAR(255) NOT NULL,
					DeviceId NVARCHAR(255)NOT NULL,
					ModelName NVARCHAR(255) NOT NULL,
					LinkedEquipmentLocation NVARCHAR(255) NOT NULL,
					LinkedEquipmentIdentifier UNIQUEIDENTIFIER NOT NULL,
					Stage TINYINT NOT NULL,
					RackMountPosition TINYINT NOT NULL,
					BottomUPosition TINYINT NOT NULL,
					UHeight TINYINT NOT NULL,
					PowerRedundancy TINYINT NOT NULL,
					PhaseVoltageBits BIGINT NOT NULL,
					AvailableRackMountPositions TINYINT NOT NULL,
					PowerPhases TINYINT NOT NULL,
					BayCount TINYINT NOT NULL,
					Height TINYINT NOT NULL,
					Family NVARCHAR(255) NOT NULL);";
			using(SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection))
			{
				createCommand.ExecuteNonQuery();
			}

			// ParentIdentifier is the container, or the room when that room is a staging room.
			sqlString = @"CREATE TABLE RackEquipmentContainerItems (
					ParentIdentifier UNIQUEIDENTIFIER NOT NULL,
					Identifier UNIQUEIDENTIFIER NOT NULL,
					EquipmentPowerType TINYINT NOT NULL,
					Label NVARCHAR(255) NOT NULL,
					PartNumber NVARCHAR(255) NOT NULL,
					Stage TINYINT NOT NULL,
					Barcode NVARCHAR(255) NOT NULL,
					Manufacturer NVARCHAR(255) NOT NULL,
					ModelName NVARCHAR(255) NOT NULL,
					BladeHeight TINYINT NOT NULL,
					BladeWidth TINYINT NOT NULL,
					BladeSlot TINYINT NOT NULL,
					BayPositionNumber TINYINT NOT NULL,
					BladeFamily NVARCHAR(255) NOT NULL,
					LinkedEquipmentIdentifier UNIQUEIDENTIFIER NOT NULL,
					LinkedEquipmentLocation NVARCHAR(255) NOT NULL,
					DeviceId NVARCHAR(255) NOT NULL);";
			using(SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection))
			{
				createCommand.ExecuteNonQuery();
			}


			// Shared by equipment properties and catalog item properties. ParentIdentifier holds
			// whichever identifier owns the property.
			sqlString = @"CREATE TABLE CustomProperty (
					ParentIdentifier UNIQUEIDENTIFIER NOT NULL,
					Name NVARCHAR(255) NOT NULL,
					Value NVARCHAR(3000) NOT NULL);";
			using( SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection) )
			{
				createCommand.ExecuteNonQuery();
			}

			sqlString = @"CREATE TABLE Device (
					DeviceIdentifier NVARCHAR(255) NOT NULL,
					Name NVARCHAR(255) NOT NULL,
					Location NVARCHAR(255) NOT NULL,
					ModelName NVARCHAR(255) NOT NULL,
					HostName NVARCHAR(255) NOT NULL,
					IpAddress NVARCHAR(255) NOT NULL,
					SerialNumber NVARCHAR(255) NOT NULL);";
			using( SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection) )
			{
				createCommand.ExecuteNonQuery();
			}

			// The index in CompleteDatabaseTables names this column exactly as written here, so
			// the two must change together.
			sqlString = @"CREATE TABLE TagRelation (
					ParrentEquipmentIdentifier UNIQUEIDENTIFIER NOT NULL,
					TagIdentifier UNIQUEIDENTIFIER NOT NULL);";
			using( SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection) )
			{
				createCommand.ExecuteNonQuery();
			}

			// ParentCategoryIdentifier is Guid.Empty for standard tags and holds the owning
			// standard tag for all other tags.
			sqlString = @"CREATE TABLE CatalogTag (
					ParentCategoryIdentifier UNIQUEIDENTIFIER NOT NULL,
					TagIdentifier UNIQUEIDENTIFIER NOT NULL,
					Type TINYINT NOT NULL, 
					Name NVARCHAR(64) NOT NULL,
					Description NVARCHAR(255) NOT NULL);";
			using( SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection) )
			{
				createCommand.ExecuteNonQuery();
			}

			// Either end holds Guid.Empty when the cable record leaves that end blank.
			sqlString = @"CREATE TABLE PowerCable (
					ParentPowerDistributorIdentifier UNIQUEIDENTIFIER NOT NULL,
					ParentPowerConsumerIdentifier UNIQUEIDENTIFIER NOT NULL,
					Identifier UNIQUEIDENTIFIER NOT NULL,
					PowerPhase TINYINT NOT NULL);";
			using( SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection) )
			{
				createCommand.ExecuteNonQuery();
			}

			sqlString = @"CREATE TABLE ConnectorRoute (
					ParentIdentifier UNIQUEIDENTIFIER NOT NULL,
					Port INT NOT NULL,
					PortType NVARCHAR(255) NOT NULL,
					Route NVARCHAR(3000) NOT NULL);";
			using (SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection))
			{
				createCommand.ExecuteNonQuery();
			}


			sqlString = @"CREATE TABLE CatalogCategory (
					CategoryPath NVARCHAR(1024) NOT NULL,
					CategoryName NVARCHAR(255) NOT NULL);";
			using( SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection) )
			{
				createCommand.ExecuteNonQuery();
			}

			// The blade, enclosure and rack columns allow NULL, but InsertCatalogItem always
			// writes 0 for an item that lacks them.
			sqlString = @"CREATE TABLE CatalogItem (
					CategoryPath NVARCHAR(1024) NOT NULL,
					Identifier UNIQUEIDENTIFIER NOT NULL,
					ItemId NVARCHAR(16) NOT NULL,
					ModelName NVARCHAR(255) NOT NULL,
					PartNumber NVARCHAR(255) NOT NULL,
					Manufacturer NVARCHAR(255) NOT NULL,
					EquipmentPowerType TINYINT NOT NULL,
					EquipmentType TINYINT NOT NULL,
					UHeight TINYINT,
					AvailablePhaseVoltageBits BIGINT,
					AvailableRackMountPositions TINYINT,
					BladeHeight TINYINT,
					BladeWidth TINYINT,
					BladeFamily NVARCHAR(255),
					BayCount TINYINT,
					SupportedBladeHeight TINYINT);";
			using( SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection) )
			{
				createCommand.ExecuteNonQuery();
			}

			sqlString = @"CREATE TABLE WorkOrder (
					Identifier UNIQUEIDENTIFIER NOT NULL,
					OrderNumber INT NOT NULL,
					AssignedTo NVARCHAR(64) NOT NULL,
					Comment NVARCHAR(3000) NOT NULL,
					Summary NVARCHAR(255) NOT NULL,
					NeededByDate DATETIME NOT NULL,
					Priority TINYINT NOT NULL,
					Status TINYINT NOT NULL);";
			using( SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection) )
			{
				createCommand.ExecuteNonQuery();
			}

			// The source and destination identifiers are NOT NULL. Tasks that omit them store the
			// default from WorkOrderTaskRecord instead.
			sqlString = @"CREATE TABLE WorkOrderTask (
					ParentIdentifier UNIQUEIDENTIFIER NOT NULL,
					Identifier UNIQUEIDENTIFIER NOT NULL,
					TaskType TINYINT NOT NULL,
					OrderNumber INT NOT NULL,
					Status TINYINT NOT NULL,
					ItemName NVARCHAR(255) NOT NULL,
					SourceItemLocation NVARCHAR(255) NOT NULL,
					SourceItemIdentifier UNIQUEIDENTIFIER NOT NULL,
					DestinationItemLocation NVARCHAR(255) NOT NULL,
					DestinationItemIdentifier UNIQUEIDENTIFIER NOT NULL,
					PowerPhase TINYINT NOT NULL,
					Text NVARCHAR(3000) NOT NULL);";
			using( SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection) )
			{
				createCommand.ExecuteNonQuery();
			}

			// Inserts one row through TableDirect. Ordinals 0 to 6 follow the SynchronizeInfo
			// column order above.
			sqlString = @"SynchronizeInfo";
			using( SqlCeCommand tableCommand = new SqlCeCommand(sqlString, sqlConnection) )
			{
				tableCommand.CommandType = System.Data.CommandType.TableDirect;
				using( SqlCeResultSet resultSet = tableCommand.ExecuteResultSet(ResultSetOptions.Updatable) )
				{
					SqlCeUpdatableRecord updateRecord = resultSet.CreateRecord();
					updateRecord.SetString(0, logOnIdentity.Server);
					updateRecord.SetString(1, logOnIdentity.Port);
					updateRecord.SetString(2, logOnIdentity.UserName);

					// UserRole is narrowed to a byte to fit the TINYINT column.
					updateRecord.SetByte(3, (byte) logOnResult.UserRole);

					updateRecord.SetString(4, logOnResult.CoreVersion);
					updateRecord.SetString(5, logOnResult.ChangeVersion);
					updateRecord.SetString(6, logOnResult.CapacityVersion);

					resultSet.Insert(updateRecord);
					resultSet.Close();
				}
			}
		}

		/// <summary>
		/// Adds primary keys and indexes once the tables hold data, so rows were appended without
		/// any index upkeep. A duplicate identifier inserted during loading makes the matching ADD
		/// PRIMARY KEY throw, and the remaining steps are skipped. Progress is reported after each
		/// of the 28 statements as a count out of 28; the Room key is the first of them.
		/// </summary>
		public static void CompleteDatabaseTables(SqlCeConnection sqlConnection, ProgressCallback progressCallback)
		{
			int count = 0;
			string sqlString = 
				@"ALTER TABLE Room
					ADD PRIMARY KEY(Identifier);";
			using (SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection))
			{
				createCommand.ExecuteNonQuery();
			}

			#region Add primary key, indexes to FloorEquipment
			// count rises from 1 here to 28 after the last WorkOrderTask index. Adding or removing
			// a statement means changing the total in every call.
			progressCallback(++count, 28);

			sqlString = 
				@"ALTER TABLE FloorEquipment
					ADD PRIMARY KEY(Identifier);";
			using (SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection))
			{
				createCommand.ExecuteNonQuery();
			}

			progressCallback(++count, 28);

			sqlString = 
				@"CREATE INDEX IDX_FloorEquipment_ParentIdentifier
					ON FloorEquipment (ParentIdentifier)";
			using( SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection) )
			{
				createCommand.ExecuteNonQuery();
			}

			progressCallback(++count, 28);

			sqlString = 
				@"CREATE INDEX IDX_FloorEquipment_Barcode
					ON FloorEquipment (Barcode)";
			using (SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection))
			{
				createCommand.ExecuteNonQuery();
			}

			progressCallback(++count, 28);
			#endregion

			sqlString = 
				@"ALTER TABLE RackEquipment
					ADD PRIMARY KEY(Identifier);";
			using (SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection))
			{
				createCommand.ExecuteNonQuery();
			}

			progressCallback(++count, 28);

			sqlString = 
				@"CREATE INDEX IDX_RackEquipment_ParentIdentifier
					ON RackEquipment (ParentIdentifier)";
			using( SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection) )
			{
				createCommand.ExecuteNonQuery();
			}

			progressCallback(++count, 28);

			sqlString = 
				@"CREATE INDEX IDX_RackEquipment_Barcode
					ON RackEquipment (Barcode)";
			using( SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection) )
			{
				createCommand.ExecuteNonQuery();
			}

			progressCallback(++count, 28);

			sqlString = 
				@"ALTER TABLE RackEquipmentContainer
					ADD PRIMARY KEY(Identifier);";
			using(SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection))
			{
				createCommand.ExecuteNonQuery();
			}

			progressCallback(++count, 28);

			sqlString = 
				@"ALTER TABLE RackEquipmentContainerItems
					ADD PRIMARY KEY(Identifier);";
			using (SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection))
			{
				createCommand.ExecuteNonQuery();
			}

			progressCallback(++count, 28);

			sqlString =
				@"CREATE INDEX IDX_RackEquipmentContainerItem_ParentIdentifier
					ON RackEquipmentContainerItems (ParentIdentifier)";
			using(SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection))
			{
				createCommand.ExecuteNonQuery();
			}

			progressCallback(++count, 28);

			sqlString = 
				@"CREATE INDEX IDX_RackEquipmentContainerItem_Barcode
					ON RackEquipmentContainerItems (Barcode)";
			using (SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection))
			{
				createCommand.ExecuteNonQuery();
			}

			progressCallback(++count, 28);

			sqlString = 
				@"CREATE INDEX IDX_CustomProperty_ParentIdentifier
					ON CustomProperty (ParentIdentifier)";
			using( SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection) )
			{
				createCommand.ExecuteNonQuery();
			}

			progressCallback(++count, 28);

			sqlString = 
				@"ALTER TABLE Device
					ADD PRIMARY KEY(DeviceIdentifier);";
			using( SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection) )
			{
				createCommand.ExecuteNonQuery();
			}

			progressCallback(++count, 28);

			sqlString = 
				@"CREATE INDEX IDX_TagRelation_ParrentEquipmentIdentifier
					ON TagRelation (ParrentEquipmentIdentifier)";
			using( SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection) )
			{
				createCommand.ExecuteNonQuery();
			}

			progressCallback(++count, 28);

			// CatalogTag is keyed by tag, while TagRelation only gets an index, so one piece of
			// equipment can carry several tags and one tag can appear on many items.
			sqlString = 
				@"ALTER TABLE CatalogTag
					ADD PRIMARY KEY (TagIdentifier);";
			using( SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection) )
			{
				createCommand.ExecuteNonQuery();
			}

			progressCallback(++count, 28);

			sqlString = 
				@"CREATE INDEX IDX_CatalogTag_ParentCategoryIdentifier
					ON CatalogTag (ParentCategoryIdentifier)";
			using( SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection) )
			{
				createCommand.ExecuteNonQuery();
			}

			progressCallback(++count, 28);

			sqlString = 
				@"ALTER TABLE PowerCable
					ADD PRIMARY KEY(Identifier);";
			using( SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection) )
			{
				createCommand.ExecuteNonQuery();
			}

			progressCallback(++count, 28);

			sqlString = 
				@"CREATE INDEX IDX_PowerCable_ParentPowerDistributorIdentifier
					ON PowerCable (ParentPowerDistributorIdentifier)";
			using( SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection) )
			{
				createCommand.ExecuteNonQuery();
			}

			progressCallback(++count, 28);

			sqlString = 
				@"CREATE INDEX IDX_PowerCable_ParentPowerConsumerIdentifier
					ON PowerCable (ParentPowerConsumerIdentifier)";
			using( SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection) )
			{
				createCommand.ExecuteNonQuery();
			}

			progressCallback(++count, 28);

			sqlString = 
				@"CREATE INDEX IDX_CatalogCategory_CategoryPath
					ON CatalogCategory (CategoryPath)";
			using( SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection) )
			{
				createCommand.ExecuteNonQuery();
			}

			progressCallback(++count, 28);

			// CatalogItem is keyed by ItemId rather than Identifier, so two catalog records with
			// the same ItemId make this statement fail.
			sqlString = 
				@"ALTER TABLE CatalogItem
					ADD PRIMARY KEY(ItemId);";
			using( SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection) )
			{
				createCommand.ExecuteNonQuery();
			}

			progressCallback(++count, 28);

			sqlString = 
				@"CREATE INDEX IDX_CatalogItem_CategoryPath
					ON CatalogItem (CategoryPath)";
			using( SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection) )
			{
				createCommand.ExecuteNonQuery();
			}

			progressCallback(++count, 28);

			sqlString = 
				@"CREATE INDEX IDX_ConnectorRoute_ParentIdentifier
					ON ConnectorRoute (ParentIdentifier)";
			using( SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection) )
			{
				createCommand.ExecuteNonQuery();
			}

			progressCallback(++count, 28);

			sqlString =
				@"ALTER TABLE WorkOrder
					ADD PRIMARY KEY(Identifier);";
			using( SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection) )
			{
				createCommand.ExecuteNonQuery();
			}

			progressCallback(++count, 28);

			sqlString = 
				@"ALTER TABLE WorkOrderTask
					ADD PRIMARY KEY(Identifier);";
			using( SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection) )
			{
				createCommand.ExecuteNonQuery();
			}

			progressCallback(++count, 28);

			sqlString =
				@"CREATE INDEX IDX_WorkOrderTask_ParentIdentifier
					ON WorkOrderTask (ParentIdentifier)";
			using( SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection) )
			{
				createCommand.ExecuteNonQuery();
			}

			progressCallback(++count, 28);

			sqlString = 
				@"CREATE INDEX IDX_WorkOrderTask_SourceItemIdentifier
					ON WorkOrderTask (SourceItemIdentifier)";
			using( SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection) )
			{
				createCommand.ExecuteNonQuery();
			}

			progressCallback(++count, 28);

			sqlString = 
				@"CREATE INDEX IDX_WorkOrderTask_DestinationItemIdentifier
					ON WorkOrderTask (DestinationItemIdentifier)";
			using( SqlCeCommand createCommand = new SqlCeCommand(sqlString, sqlConnection) )
			{
				createCommand.ExecuteNonQuery();
			}

			progressCallback(++count, 28);
		}

		/// <summary>
		/// Releases resources only when called from Dispose. Result sets go first because they are
		/// bound to the transaction, and the transaction is disposed without Commit or Rollback.
		/// Each field is set to null afterwards, so a second call skips it.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if(disposing)
			{
				DisposeResultSets();

				if( m_transaction != null )
				{
					m_transaction.Dispose();
					m_transaction = null;
				}

				if( m_insertRoomCommand != null )
				{
					m_insertRoomCommand.Dispose();
					m_insertRoomCommand = null;
				}

				if( m_insertFloorEquipmentCommand != null )
				{
					m_insertFloorEquipmentCommand.Dispose();
					m_insertFloorEquipmentCommand = null;
				}

				if( m_insertRackEquipmentCommand != null )
				{
					m_insertRackEquipmentCommand.Dispose();
					m_insertRackEquipmentCommand = null;
				}

				if( m_insertRackEquipmentContainerCommand != null )
				{
					m_insertRackEquipmentContainerCommand.Dispose();
					m_insertRackEquipmentContainerCommand = null;
				}

				if( m_insertRackEquipmentContainerItemCommand != null )
				{
					m_insertRackEquipmentContainerItemCommand.Dispose();
					m_insertRackEquipmentContainerItemCommand = null;
				}

				if( m_insertCustomPropertyCommand != null )
				{
					m_insertCustomPropertyCommand.Dispose();
					m_insertCustomPropertyCommand = null;
				}

				if( m_insertDeviceCommand != null )
				{
					m_insertDeviceCommand.Dispose();
					m_insertDeviceCommand = null;
				}

				if( m_insertTagRelationCommand != null )
				{
					m_insertTagRelationCommand.Dispose();
					m_insertTagRelationCommand = null;
				}

				if( m_insertCatalogTagCommand != null )
				{
					m_insertCatalogTagCommand.Dispose();
					m_insertCatalogTagCommand = null;
				}

				if( m_insertPowerCableCommand != null )
				{
					m_insertPowerCableCommand.Dispose();
					m_insertPowerCableCommand = null;
				}

				if( m_insertConnectorRouteCommand != null )
				{
					m_insertConnectorRouteCommand.Dispose();
					m_insertConnectorRouteCommand = null;
				}

				if( m_insertCatalogCategoryCommand != null )
				{
					m_insertCatalogCategoryCommand.Dispose();
					m_insertCatalogCategoryCommand = null;
				}

				if( m_insertCatalogItemCommand != null )
				{
					m_insertCatalogItemCommand.Dispose();
					m_insertCatalogItemCommand = null;
				}

				if( m_insertWorkOrderCommand != null )
				{
					m_insertWorkOrderCommand.Dispose();
					m_insertWorkOrderCommand = null;
				}

				if( m_insertWorkOrderTaskCommand != null )
				{
					m_insertWorkOrderTaskCommand.Dispose();
					m_insertWorkOrderTaskCommand = null;
				}
			}
		}

		#endregion

		#region Private Methods

		private void DisposeResultSets()
		{
			// Need to dispose of these resultsets before commiting or rolling-back
			// a transaction, hence why these are moved to separate methods.
			if( m_insertRoomResultSet != null )
			{
				// Nulling each field lets this method run again, from commit, rollback or dispose,
				// without disposing the same object twice.
				m_insertRoomResultSet.Dispose();
				m_insertRoomResultSet = null;
			}

			if( m_insertFloorEquipmentResultSet != null )
			{
				m_insertFloorEquipmentResultSet.Dispose();
				m_insertFloorEquipmentResultSet = null;
			}

			if( m_insertRackEquipmentResultSet != null )
			{
				m_insertRackEquipmentResultSet.Dispose();
				m_insertRackEquipmentResultSet = null;
			}

			if( m_insertRackEquipmentContainerResultSet != null )
			{
				m_insertRackEquipmentContainerResultSet.Dispose();
				m_insertRackEquipmentContainerResultSet = null;
			}

			if( m_insertRackEquipmentContainerItemResultSet != null )
			{
				m_insertRackEquipmentContainerItemResultSet.Dispose();
				m_insertRackEquipmentContainerItemResultSet = null;
			}

			if( m_insertCustomPropertyResultSet != null )
			{
				m_insertCustomPropertyResultSet.Dispose();
				m_insertCustomPropertyResultSet = null;
			}

			if( m_insertDeviceResultSet != null )
			{
				m_insertDeviceResultSet.Dispose();
				m_insertDeviceResultSet = null;
			}

			if( m_insertTagRelationResultSet != null )
			{
				m_insertTagRelationResultSet.Dispose();
				m_insertTagRelationResultSet = null;
			}

			if( m_insertCatalogTagResultSet != null )
			{
				m_insertCatalogTagResultSet.Dispose();
				m_insertCatalogTagResultSet = null;
			}

			if( m_insertPowerCableResultSet != null )
			{
				m_insertPowerCableResultSet.Dispose();
				m_insertPowerCableResultSet = null;
			}

			if( m_insertConnectorRouteResultSet != null )
			{
				m_insertConnectorRouteResultSet.Dispose();
				m_insertConnectorRouteResultSet = null;
			}

			if( m_insertCatalogCategoryResultSet != null )
			{
				m_insertCatalogCategoryResultSet.Dispose();
				m_insertCatalogCategoryResultSet = null;
			}

			if( m_insertCatalogItemResultSet != null )
			{
				m_insertCatalogItemResultSet.Dispose();
				m_insertCatalogItemResultSet = null;
			}

			if( m_insertWorkOrderResultSet != null )
			{
				m_insertWorkOrderResultSet.Dispose();
				m_insertWorkOrderResultSet = null;
			}

			if( m_insertWorkOrderTaskResultSet != null )
			{
				m_insertWorkOrderTaskResultSet.Dispose();
				m_insertWorkOrderTaskResultSet = null;
			}
		}

		/// <summary>
		/// Fields 1 to 4 hold type, identifier, label and location; field 0 is not read here. On
		/// any failure the room is reported by its label, which is empty if the failure came before
		/// the label was read. Guid.Empty is returned, so the following records see no open room.
		/// </summary>
		private Guid InsertRoom(string encoding, ref RoomType roomType)
		{
			string label = "";

			try
			{
				IList<string> fields = m_webServiceDecoder.SplitEncoding(encoding);
				// roomType is assigned through ref before the identifier parses, so a later
				// failure in this row still leaves the caller with this room's type.
				roomType = WebServiceDecoder.GetRoomType(fields[1]);
				Guid identifier = new Guid(fields[2]);
				label = fields[3];
				string location = fields[4];

				m_insertRoomRecord.SetGuid(0, identifier);
				m_insertRoomRecord.SetString(1, label);
				m_insertRoomRecord.SetString(2, location);
				m_insertRoomRecord.SetByte(3, (byte) roomType);

				m_insertRoomResultSet.Insert(m_insertRoomRecord);
				return identifier;
			}
			catch(Exception ex)
			{
				TraceEx.WriteException(ex, "Error writing room during synchronization");
				m_issueCallback(SyncIssueType.ReceiveRoom, new string[] { label });
				return Guid.Empty;
			}
		}

		/// <summary>
		/// Fields 1 to 12 are read in encoding order but written in column order, and the two
		/// differ: deviceId comes from field 10 but goes to column 5. A failure is reported under
		/// ReceiveRack with the label, or with the model name if the label is empty.
		/// </summary>
		private Guid InsertFloorEquipment(string encoding, Guid roomIdentifier)
		{
			string label = "";
			string modelName = "";
			try
			{
				IList<string> fields = m_webServiceDecoder.SplitEncoding(encoding);
				FloorEquipmentType equipmentType = WebServiceDecoder.GetFloorEquipmentType(fields[1]);
				Guid identifier = new Guid(fields[2]);
				label = fields[3];
				string barcode = fields[4];
				string manufacturer = fields[5];
				modelName = fields[6];
				string partNumber = fields[7];
				string logicName = fields[8];
				string rowLocationName = fields[9];
				string deviceId = fields[10];
				// Parsing with the invariant culture keeps the digits independent of the device's
				// regional settings. A height or rank that is not numeric throws, and the whole
				// row is skipped.
				int uHeight = Int32.Parse(fields[11], CultureInfo.InvariantCulture);
				int rowRank = Int32.Parse(fields[12], CultureInfo.InvariantCulture);

				m_insertFloorEquipmentRecord.SetGuid(0, roomIdentifier);
				m_insertFloorEquipmentRecord.SetGuid(1, identifier);
				m_insertFloorEquipmentRecord.SetByte(2, (byte) equipmentType);
				m_insertFloorEquipmentRecord.SetString(3, label);
				m_insertFloorEquipmentRecord.SetString(4, barcode);
				m_insertFloorEquipmentRecord.SetString(5, deviceId);
				m_insertFloorEquipmentRecord.SetString(6, modelName);
				m_insertFloorEquipmentRecord.SetString(7, logicName);
				m_insertFloorEquipmentRecord.SetString(8, rowLocationName);
				m_insertFloorEquipmentRecord.SetInt32(9, rowRank);
				m_insertFloorEquipmentRecord.SetString(10, manufacturer);
				m_insertFloorEquipmentRecord.SetString(11, partNumber);
				m_insertFloorEquipmentRecord.SetByte(12, (byte) uHeight);

				m_insertFloorEquipmentResultSet.Insert(m_insertFloorEquipmentRecord);
				return identifier;
			}
			catch(Exception ex)
			{
				TraceEx.WriteException(ex, "Error writing floor equipment during synchronization");
				m_issueCallback(SyncIssueType.ReceiveRack, new string[] { String.IsNullOrEmpty( label) ? modelName : label  });
				return Guid.Empty;
			}
		}

		/// <summary>
		/// Carries the new identifier and the decoded power type back to InsertRoomData, which uses
		/// the type to decide whether later power cables are stored.
		/// </summary>
		struct InsertRackEquipmentResult
		{
			public Guid Identifier;
			public RackEquipmentPowerType RackEquipmentType;
		}
				
		/// <summary>
		/// Decodes fields 1 to 18, plus an optional type in field 19, and inserts one RackEquipment
		/// row. The power type returned is the decoded one on success and None on failure, so a
		/// failed rack item also stops the cables after it from being stored.
		/// </summary>
		private InsertRackEquipmentResult InsertRackEquipment(string encoding, Guid roomIdentifier, Guid floorEquipmentIdentifier)
		{
			string label = "";
			string modelName = "";

			try
			{
				IList<string> fields = m_webServiceDecoder.SplitEncoding(encoding);
				RackEquipmentPowerType equipmentPowerType = WebServiceDecoder.GetRackEquipmentPowerType(fields[1]);
				Guid identifier = new Guid(fields[2]);
				label = fields[3];
				string barcode = fields[4];
				string manufacturer = fields[5];
				modelName = fields[6];
				string partNumber = fields[7];
				EquipmentStage stage = WebServiceDecoder.GetEquipmentStage(fields[8]);
				string deviceId = fields[9];
				ICollection<RackMountPosition> availableRackMountPositions = WebServiceDecoder.GetAvailableRackMountPositions(fields[10]);
				RackMountPosition rackMountPosition = WebServiceDecoder.GetRackMountPosition(fields[11]);
				int uHeight = Int32.Parse(fields[12], CultureInfo.InvariantCulture);
				int bottomUPosition = Int32.Parse(fields[13], CultureInfo.InvariantCulture);

				// An empty link field becomes Guid.Empty, because the column is NOT NULL.
				Guid linkedEquipmentId = String.IsNullOrEmpty(fields[14]) ? Guid.Empty : new Guid(fields[14]);

				string linkedEquipmentLocation = fields[15];
				PowerRedundancy powerRedundancy = WebServiceDecoder.GetPowerRedundancy(fields[16]);
				long phaseVoltageBits = Int64.Parse(fields[17]);
				ICollection<PowerPhase> powerPhases = WebServiceDecoder.GetPowerPhases(fields[18]);

				RackEquipmentType rackEquipmentType;
				// An encoding with only 19 fields, or with an empty field 19, is treated as plain
				// rack equipment. Example: 19 fields have indexes 0 to 18, so Count is 19, the
				// test fails and the default applies.
				if( fields.Count > 19 )
				{
					rackEquipmentType = !string.IsNullOrEmpty( fields[19] ) ? WebServiceDecoder.GetRackEquipmentType(fields[19]) : RackEquipmentType.RackEquipment;
				}
				else
				{
					rackEquipmentType = RackEquipmentType.RackEquipment;
				}
				// A rack item under a floor item hangs from that floor item. A rack item placed
				// straight in a room, with floorEquipmentIdentifier equal to Guid.Empty, hangs
				// from the room.
				m_insertRackEquipmentRecord.SetGuid(0, (floorEquipmentIdentifier == Guid.Empty) ? roomIdentifier : floorEquipmentIdentifier );
				m_insertRackEquipmentRecord.SetGuid(1, roomIdentifier);
				m_insertRackEquipmentRecord.SetGuid(2, floorEquipmentIdentifier);
				m_insertRackEquipmentRecord.SetGuid(3, identifier);
				m_insertRackEquipmentRecord.SetByte(4, (byte) equipmentPowerType);
				m_insertRackEquipmentRecord.SetByte(5, (byte) rackEquipmentType );
				m_insertRackEquipmentRecord.SetString(6, label);
				m_insertRackEquipmentRecord.SetString(7, manufacturer);
				m_insertRackEquipmentRecord.SetString(8, partNumber);
				m_insertRackEquipmentRecord.SetString(9, barcode);
				m_insertRackEquipmentRecord.SetString(10, deviceId);
				m_insertRackEquipmentRecord.SetString(11, modelName);
				m_insertRackEquipmentRecord.SetString(12, linkedEquipmentLocation);
				m_insertRackEquipmentRecord.SetGuid(13, linkedEquipmentId);
				m_insertRackEquipmentRecord.SetByte(14, (byte) stage);
				m_insertRackEquipmentRecord.SetByte(15, (byte) rackMountPosition);
				m_insertRackEquipmentRecord.SetByte(16, (byte) bottomUPosition);
				m_insertRackEquipmentRecord.SetByte(17, (byte) uHeight);
				m_insertRackEquipmentRecord.SetByte(18, (byte) powerRedundancy);
				m_insertRackEquipmentRecord.SetInt64(19, phaseVoltageBits);
				// TableColumnConverter packs each collection into a single byte for its TINYINT
				// column.
				m_insertRackEquipmentRecord.SetByte(20, TableColumnConverter.RackMountPositionsToBitmask(availableRackMountPositions));
				m_insertRackEquipmentRecord.SetByte(21, TableColumnConverter.PhasesToBitmask(powerPhases));

				m_insertRackEquipmentResultSet.Insert(m_insertRackEquipmentRecord);
				return new InsertRackEquipmentResult() { Identifier = identifier, RackEquipmentType = equipmentPowerType};
			}
			catch(Exception ex)
			{
				TraceEx.WriteException(ex, "Error writing rack equipment during synchronization");
				m_issueCallback(SyncIssueType.ReceiveEquipment, new string[] { String.IsNullOrEmpty(label) ? modelName : label });
				return new InsertRackEquipmentResult() { Identifier = Guid.Empty, RackEquipmentType = RackEquipmentPowerType.Unspecified };
			}
		}

		struct InsertRackEquipmentContainerResult
		{
			public Guid Identifier;
			public RackEquipmentPowerType RackEquipmentType;
		}

		/// <summary>
		/// Reads the same fields 1 to 18 as InsertRackEquipment, then family, bay count and
		/// supported blade height from fields 19 to 21. These three are required here: an encoding
		/// with fewer than 22 fields throws and is reported. The equipment type column always holds
		/// RackEquipmentContainer.
		/// </summary>
		private InsertRackEquipmentContainerResult InsertRackEquipmentContainer(string encoding, Guid roomIdentifier, Guid floorEquipmentIdentifier)
		{
			string label = "";
			string modelName = "";

			try
			{
				IList<string> fields = m_webServiceDecoder.SplitEncoding(encoding);
				RackEquipmentPowerType equipmentPowerType = WebServiceDecoder.GetRackEquipmentPowerType(fields[1]);
				Guid identifier = new Guid(fields[2]);
				label = fields[3];
				string barcode = fields[4];
				string manufacturer = fields[5];
				modelName = fields[6];
				string partNumber = fields[7];
				EquipmentStage stage = WebServiceDecoder.GetEquipmentStage(fields[8]);
				string deviceId = fields[9];
				ICollection<RackMountPosition> availableRackMountPositions = WebServiceDecoder.GetAvailableRackMountPositions(fields[10]);
				RackMountPosition rackMountPosition = WebServiceDecoder.GetRackMountPosition(fields[11]);
				int uHeight = Int32.Parse(fields[12], CultureInfo.InvariantCulture);
				int bottomUPosition = Int32.Parse(fields[13], CultureInfo.InvariantCulture);

				Guid linkedEquipmentId = String.IsNullOrEmpty(fields[14]) ? Guid.Empty : new Guid(fields[14]);

				string linkedEquipmentLocation = fields[15];
				PowerRedundancy powerRedundancy = WebServiceDecoder.GetPowerRedundancy(fields[16]);
				long phaseVoltageBits = Int64.Parse(fields[17]);
				ICollection<PowerPhase> powerPhases = WebServiceDecoder.GetPowerPhases(fields[18]);

				string family = fields[19];
				RackEquipmentType type = RackEquipmentType.RackEquipmentContainer;
				int bayCount = Int32.Parse(fields[20], CultureInfo.InvariantCulture);
				BladeEnclosureHeight height = WebServiceDecoder.GetSupportedBladeHeights(fields[21], fields[21]);

				m_insertRackEquipmentContainerRecord.SetGuid(0, (floorEquipmentIdentifier == Guid.Empty) ? roomIdentifier : floorEquipmentIdentifier);
				m_insertRackEquipmentContainerRecord.SetGuid(1, roomIdentifier);
				m_insertRackEquipmentContainerRecord.SetGuid(2, floorEquipmentIdentifier);
				m_insertRackEquipmentContainerRecord.SetGuid(3, identifier);
				m_insertRackEquipmentContainerRecord.SetByte(4, (byte) equipmentPowerType);
				m_insertRackEquipmentContainerRecord.SetByte(5, (byte) type);
				m_insertRackEquipmentContainerRecord.SetString(6, label);
				m_insertRackEquipmentContainerRecord.SetString(7, manufacturer);
				m_insertRackEquipmentContainerRecord.SetString(8, partNumber);
				m_insertRackEquipmentContainerRecord.SetString(9, barcode);
				m_insertRackEquipmentContainerRecord.SetString(10, deviceId);
				m_insertRackEquipmentContainerRecord.SetString(11, modelName);
				m_insertRackEquipmentContainerRecord.SetString(12, linkedEquipmentLocation);
				m_insertRackEquipmentContainerRecord.SetGuid(13, linkedEquipmentId);
				m_insertRackEquipmentContainerRecord.SetByte(14, (byte) stage);
				m_insertRackEquipmentContainerRecord.SetByte(15, (byte) rackMountPosition);
				m_insertRackEquipmentContainerRecord.SetByte(16, (byte) bottomUPosition);
				m_insertRackEquipmentContainerRecord.SetByte(17, (byte) uHeight);
				m_insertRackEquipmentContainerRecord.SetByte(18, (byte) powerRedundancy);
				m_insertRackEquipmentContainerRecord.SetInt64(19, phaseVoltageBits);
				m_insertRackEquipmentContainerRecord.SetByte(20, TableColumnConverter.RackMountPositionsToBitmask(availableRackMountPositions));
				m_insertRackEquipmentContainerRecord.SetByte(21, TableColumnConverter.PhasesToBitmask(powerPhases));
				m_insertRackEquipmentContainerRecord.SetByte(22, (byte) bayCount);
				m_insertRackEquipmentContainerRecord.SetByte(23, (byte) height);
				m_insertRackEquipmentContainerRecord.SetString(24, family);


				m_insertRackEquipmentContainerResultSet.Insert(m_insertRackEquipmentContainerRecord);
				return new InsertRackEquipmentContainerResult() { Identifier = identifier, RackEquipmentType = equipmentPowerType };
			}
			catch(Exception ex)
			{
				TraceEx.WriteException(ex, "Error writing rack equipment during synchronization");
				m_issueCallback(SyncIssueType.ReceiveEquipment, new string[] { String.IsNullOrEmpty(label) ? modelName : label });
				return new InsertRackEquipmentContainerResult() { Identifier = Guid.Empty, RackEquipmentType = RackEquipmentPowerType.Unspecified };
			}
		}

		/// <summary>
		/// Maps the single-letter height codes to BladeHeight. Any other value, including null or
		/// an empty string, is traced and yields None.
		/// </summary>
		private BladeHeight GetRackEquipmentContainerItemHeight(string encoding)
		{
			switch( encoding )
			{
				case "F":
					return BladeHeight.Full;
				case "H":
					return BladeHeight.Half;
				default:
					TraceEx.WriteLine("Unknown Rack equipment height");
					return BladeHeight.Unspecified;
			}
		}

		/// <summary>
		/// Result of a blade insert. InsertRoomData uses only the identifier, as the parent for the
		/// blade's properties, tags and routes.
		/// </summary>
		struct InsertRackEquipmentContainerItemResult
		{
			public Guid Identifier;
			public RackEquipmentPowerType RackEquipmentPowerType;
		}

		/// <summary>
		/// WebServiceDecoder.GetRackEquipmentContainerItem does the decoding and returns a filled
		/// item. Label and model name are copied out before the insert, so a failure at that point
		/// can still name the blade in its issue report.
		/// </summary>
		private InsertRackEquipmentContainerItemResult InsertRackEquipmentContainerItem(string encoding, Guid rackEquipmentIdentifier)
		{
			string label = string.Empty;
			string modelName = string.Empty;

			try
			{
				m_webServiceDecoder.SplitEncoding(encoding);

				RackEquipmentContainerItem item = m_webServiceDecoder.GetRackEquipmentContainerItem(encoding);

				label = item.Label;
				modelName = item.ModelName;

				m_insertRackEquipmentContainerItemRecord.SetGuid(0, (rackEquipmentIdentifier == Guid.Empty) ? Guid.Empty : rackEquipmentIdentifier);
				m_insertRackEquipmentContainerItemRecord.SetGuid(1, item.Identifier);
				m_insertRackEquipmentContainerItemRecord.SetByte(2, (byte) item.BladeEquipmentPowerType);
				m_insertRackEquipmentContainerItemRecord.SetString(3, item.Label);
				m_insertRackEquipmentContainerItemRecord.SetString(4, item.PartNumber);
				m_insertRackEquipmentContainerItemRecord.SetByte(5, (byte) item.Stage);
				m_insertRackEquipmentContainerItemRecord.SetString(6, item.Barcode);
				m_insertRackEquipmentContainerItemRecord.SetString(7, item.Manufacturer);
				m_insertRackEquipmentContainerItemRecord.SetString(8, item.ModelName);
				m_insertRackEquipmentContainerItemRecord.SetByte(9, (byte) item.BladeHeight);
				m_insertRackEquipmentContainerItemRecord.SetByte(10, (byte) item.BladeWidth);
				m_insertRackEquipmentContainerItemRecord.SetByte(11, (byte) item.Slot);
				m_insertRackEquipmentContainerItemRecord.SetByte(12, (byte) item.BayPositionNumber);
				m_insertRackEquipmentContainerItemRecord.SetString(13, item.BladeFamily);
				m_insertRackEquipmentContainerItemRecord.SetGuid(14, item.LinkedEquipmentIdentifier);
				m_insertRackEquipmentContainerItemRecord.SetString(15, item.LinkedEquipmentLocation);
				m_insertRackEquipmentContainerItemRecord.SetString(16, item.DeviceId);

				m_insertRackEquipmentContainerItemResultSet.Insert(m_insertRackEquipmentContainerItemRecord);

				return new InsertRackEquipmentContainerItemResult() { Identifier = item.Identifier, RackEquipmentPowerType = item.BladeEquipmentPowerType };
			}
			catch(Exception ex)
			{
				TraceEx.WriteException(ex, "Error writing blade equipment during synchronization");
				m_issueCallback(SyncIssueType.ReceiveEquipment, new string[] { String.IsNullOrEmpty(label) ? modelName : label });
				return new InsertRackEquipmentContainerItemResult() { Identifier = Guid.Empty, RackEquipmentPowerType = RackEquipmentPowerType.Unspecified };
			}
		}

		/// <summary>
		/// Stores a name and value pair from fields 1 and 2 under the identifier chosen by
		/// InsertRoomData. If no floor item or deeper node is open, that identifier is Guid.Empty
		/// and the property is still stored under it.
		/// </summary>
		private void InsertCustomProperty(string encoding, Guid identifier)
		{
			string name = "";
			string value = "";

			try
			{
				IList<string> fields = m_webServiceDecoder.SplitEncoding(encoding);
				name = fields[1];
				value = fields[2];

				// The Guid argument reaches SetSqlGuid through its implicit conversion to SqlGuid.
				m_insertCustomPropertyRecord.SetSqlGuid(0, identifier);
				m_insertCustomPropertyRecord.SetString(1, name);
				m_insertCustomPropertyRecord.SetString(2, value);

				m_insertCustomPropertyResultSet.Insert(m_insertCustomPropertyRecord);
			}
			catch(Exception ex)
			{
				TraceEx.WriteException(ex, "Error writing custom property during synchronization");
				m_issueCallback(SyncIssueType.ReceiveCustomProperty, new string[] { name, value });
			}
		}

		/// <summary>
		/// Reads the seven fields after field 0 and writes them to the seven Device columns by
		/// ordinal. Devices are keyed by DeviceIdentifier only once CompleteDatabaseTables runs, so
		/// a repeated device identifier fails there, not here.
		/// </summary>
		private void InsertDevice(string encoding)
		{
			string label = "";

			try
			{
				IList<string> fields = m_webServiceDecoder.SplitEncoding(encoding);
				string deviceId = fields[1];
				string ipAddress = fields[2];
				label = fields[3];
				string manufacturer = fields[4];
				string modelName = fields[5];
				string hostName = fields[6];
				string serialNumber = fields[7];

				m_insertDeviceRecord.SetString(0, deviceId);
				m_insertDeviceRecord.SetString(1, hostName);
				m_insertDeviceRecord.SetString(2, modelName);
				m_insertDeviceRecord.SetString(3, manufacturer);
				m_insertDeviceRecord.SetString(4, ipAddress);
				m_insertDeviceRecord.SetString(5, label);
				m_insertDeviceRecord.SetString(6, serialNumber);

				m_insertDeviceResultSet.Insert(m_insertDeviceRecord);
			}
			catch(Exception ex)
			{
				TraceEx.WriteException(ex, "Error writing device during synchronization");
				m_issueCallback(SyncIssueType.ReceiveDevice, new string[] { label });
			}
		}

		/// <summary>
		/// Fields 1 to 4 hold identifier, phase, distributor and consumer, and blank ends become
		/// Guid.Empty. The issue report names only the phase, which still holds A if decoding
		/// failed before field 2 was read.
		/// </summary>
		private void InsertPowerCable(string encoding)
		{
			PowerPhase powerPhase = PowerPhase.None;
			
			try
			{
				IList<string> fields = m_webServiceDecoder.SplitEncoding(encoding);
				Guid identifier = new Guid(fields[1]);
				powerPhase = WebServiceDecoder.GetPowerPhase(fields[2]);

				Guid powerDistributorIdentifier = !string.IsNullOrEmpty(fields[3]) ? new Guid(fields[3]) : Guid.Empty;
				Guid powerConsumerIdentifier = !string.IsNullOrEmpty(fields[4]) ? new Guid(fields[4]) : Guid.Empty;

				m_insertPowerCableRecord.SetGuid(0, powerDistributorIdentifier);
				m_insertPowerCableRecord.SetGuid(1, powerConsumerIdentifier);
				m_insertPowerCableRecord.SetGuid(2, identifier);
				m_insertPowerCableRecord.SetByte(3, (byte) powerPhase);

				m_insertPowerCableResultSet.Insert(m_insertPowerCableRecord);
			}
			catch(Exception ex)
			{
				TraceEx.WriteException(ex, "Error writing power cable during synchronization");
				m_issueCallback(SyncIssueType.ReceivePowerCable, new string[] { powerPhase.ToString() });
			}
		}

		/// <summary>
		/// Links the tag from field 2 to the equipment chosen by InsertRoomData. The name in field
		/// 3 is used only to identify the tag in an issue report.
		/// </summary>
		private void InsertTagRelation(string encoding, Guid id)
		{
			string name = "";

			try
			{
				IList<string> fields = m_webServiceDecoder.SplitEncoding(encoding);
				Guid tagIdentifier = new Guid(fields[2]);
				name = fields[3];

				m_insertTagRelationRecord.SetGuid(0, id);
				m_insertTagRelationRecord.SetGuid(1, tagIdentifier);

				m_insertTagRelationResultSet.Insert(m_insertTagRelationRecord);
			}
			catch(Exception ex)
			{
				TraceEx.WriteException(ex, "Error writing equipment tag during synchronization");
				m_issueCallback(SyncIssueType.ReceiveEquipmentTag, new string[] { name });
			}
		}

		/// <summary>
		/// Standard tags are stored with Guid.Empty as their parent and become the current
		/// category; all other tags are stored under the current category. Example: records S1, T1,
		/// T2, S2, T3 give T1 and T2 the parent S1, and T3 the parent S2.
		/// </summary>
		private Guid InsertCatalogTag(string encoding, Guid currentCategory)
		{
			string name = "";

			try
			{
				IList<string> fields = m_webServiceDecoder.SplitEncoding(encoding);
				TagType type = WebServiceDecoder.GetTagType(fields[1]);
				Guid identifier = new Guid(fields[2]);
				name = fields[3];
				string description = fields[4];

				m_insertCatalogTagRecord.SetGuid(0, (type == TagType.Category) ? Guid.Empty : currentCategory);
				m_insertCatalogTagRecord.SetGuid(1, identifier);
				m_insertCatalogTagRecord.SetByte(2, (byte) type);
				m_insertCatalogTagRecord.SetString(3, name);
				m_insertCatalogTagRecord.SetString(4, description);

				m_insertCatalogTagResultSet.Insert(m_insertCatalogTagRecord);
				return (type == TagType.Category) ? identifier : currentCategory;
			}
			catch(Exception ex)
			{
				TraceEx.WriteException(ex, "Error writing tag during synchronization");
				m_issueCallback(SyncIssueType.ReceiveCatalogTag, new string[] { name });
				return currentCategory;
			}
		}

		/// <summary>
		/// Fields 1 to 3 hold port, route and port type. Int32.Parse without a culture argument
		/// uses the current culture here. A failure is reported by port type.
		/// </summary>
		private void InsertConnectorRoute(string encoding, Guid identifier)
		{
			string portType = "";

			try
			{
				IList<string> fields = m_webServiceDecoder.SplitEncoding(encoding);
				int port = Int32.Parse(fields[1]);
				string route = fields[2];
				portType = fields[3];

				m_insertConnectorRouteRecord.SetSqlGuid(0, identifier);
				m_insertConnectorRouteRecord.SetInt32(1, port);
				m_insertConnectorRouteRecord.SetString(2, route);
				m_insertConnectorRouteRecord.SetString(3, portType);

				m_insertConnectorRouteResultSet.Insert(m_insertConnectorRouteRecord);
			}
			catch (Exception ex)
			{
				TraceEx.WriteException(ex, "Error writing connector route during synchronization");
				m_issueCallback(SyncIssueType.ReceiveConnectorRoute, new string[] { portType });
			}
		}

		/// <summary>
		/// Returns the full path of the new category for the items that follow it. Example: path
		/// \Servers and name Blade return \Servers\Blade. A failed insert returns an empty string,
		/// so the items after it are filed with no category.
		/// </summary>
		private string InsertCatalogCategory(string encoding)
		{
			string name = "";

			try
			{
				IList<string> fields = m_webServiceDecoder.SplitEncoding(encoding);
				string path = fields[1];
				name = fields[2];

				m_insertCatalogCategoryRecord.SetString(0, path);
				m_insertCatalogCategoryRecord.SetString(1, name);

				m_insertCatalogCategoryResultSet.Insert(m_insertCatalogCategoryRecord);
				return path + "\\" + name;
			}
			catch(Exception ex)
			{
				TraceEx.WriteException(ex, "Error writing catalog category during synchronization");
				m_issueCallback(SyncIssueType.ReceiveCatalogCategory, new string[] { name });
				return "";
			}
		}

		/// <summary>
		/// A category path starting with a backslash is cut to its first segment. Example:
		/// \Servers\Blade splits into an empty string, Servers and Blade, and Servers is stored. A
		/// path without a leading backslash, including the empty one from a failed category, is
		/// stored unchanged.
		/// </summary>
		private void InsertCatalogItem(string encoding, string category)
		{
			string modelName = "";
			if (category.StartsWith("\\"))
			{
				string[] cats = category.Split("\\".ToCharArray());
				category = cats[1];
			}

			try
			{
				// GetCatalogItem returns a subtype, and the two as casts pick out blade and blade
				// enclosure items. Each of these leaves the other's columns at 0.
				CatalogItem item = m_webServiceDecoder.GetCatalogItem(encoding);
				modelName = item.ModelName;
				CatalogItemBlade bladeItem = item as CatalogItemBlade;
				CatalogItemBladeEnclosure bladeEnclosureItem = item as CatalogItemBladeEnclosure;
				string family = String.Empty;
				if (bladeItem != null)
				{
					family = bladeItem.Family;
				}
				else if (bladeEnclosureItem != null)
				{
					family = bladeEnclosureItem.Family;
				}

				#region Extension: Rack Equipment
				int uHeight = 0;
				long availablePhaseVoltageBits = 0;
				ICollection<RackMountPosition> availableRackMountPositions = new List<RackMountPosition>();
				IList<CatalogProperty> catalogProperties = new List<CatalogProperty>();

				// An item that is not rack equipment keeps zero height, no phases, an empty
				// position set and an empty property list, so it inserts no custom properties.
				if( item is CatalogItemRackEquipment )
				{
					uHeight = ((CatalogItemRackEquipment) item).UHeight;
					availablePhaseVoltageBits = ((CatalogItemRackEquipment) item).PhaseVoltageBits;
					availableRackMountPositions = ((CatalogItemRackEquipment) item).AvailableRackMountPositions;
					catalogProperties = ((CatalogItemRackEquipment) item).CatalogProperties;
				}

				#endregion

				m_insertCatalogItemRecord.SetString(0, category);
				m_insertCatalogItemRecord.SetGuid(1, item.Identifier);
				m_insertCatalogItemRecord.SetString(2, item.ItemId);
				m_insertCatalogItemRecord.SetString(3, item.ModelName);
				m_insertCatalogItemRecord.SetString(4, item.PartNumber);
				m_insertCatalogItemRecord.SetString(5, item.Manufacturer);
				m_insertCatalogItemRecord.SetByte(6, (byte) item.RackEquipmentPowerType);
				m_insertCatalogItemRecord.SetByte(7, (byte) item.RackEquipmentType);

				m_insertCatalogItemRecord.SetByte(8, (byte) uHeight);
				m_insertCatalogItemRecord.SetInt64(9, availablePhaseVoltageBits);
				m_insertCatalogItemRecord.SetByte(10, TableColumnConverter.RackMountPositionsToBitmask(availableRackMountPositions));

				#region Extension: Rack Equipment Container: Blade
				// The nullable columns receive 0 rather than NULL for items that are not blades or
				// enclosures.
				m_insertCatalogItemRecord.SetByte(11, bladeItem == null ? (byte) 0 : (byte) bladeItem.Height.AsInt());
				m_insertCatalogItemRecord.SetByte(12, bladeItem == null ? (byte) 0 : (byte) bladeItem.Width.AsInt());
				m_insertCatalogItemRecord.SetString(13, family);
				#endregion

				#region Extension: Rack Equipment Container: Blade Enclosure
				m_insertCatalogItemRecord.SetByte(14, bladeEnclosureItem == null ? (byte) 0 : (byte)bladeEnclosureItem.BayCount);
				m_insertCatalogItemRecord.SetByte(15, bladeEnclosureItem == null ? (byte) 0 : (byte) bladeEnclosureItem.SupportBladeHeight);
				#endregion

				m_insertCatalogItemResultSet.Insert(m_insertCatalogItemRecord);

				#region Extension: Rack Equipment
				// Catalog properties reuse the CustomProperty result set, with the item identifier
				// as parent. They are inserted after the item row, so a failure partway through
				// leaves the item and the earlier properties in place and reports the whole item.
				foreach( CatalogProperty catalogProperty in catalogProperties )
				{
					m_insertCustomPropertyRecord.SetGuid(0, item.Identifier);
					m_insertCustomPropertyRecord.SetString(1, catalogProperty.Name);
					m_insertCustomPropertyRecord.SetString(2, catalogProperty.Value);

					m_insertCustomPropertyResultSet.Insert(m_insertCustomPropertyRecord);
				}
				#endregion
			}
			catch(Exception ex)
			{
				TraceEx.WriteException(ex, "Error writing catalog item during synchronization");
				m_issueCallback(SyncIssueType.ReceiveCatalogItem, new string[] { modelName });
			}
		}

		/// <summary>
		/// Holds one task's XML values exactly as read, before any conversion. This lets tasks be
		/// collected while the work order element is still being read and inserted after the order.
		/// The string defaults let the later conversions and Guid parses run when a task omits an
		/// element.
		/// </summary>
		class WorkOrderTaskRecord
		{
			public string TaskType = "";
			public string Identifier;
			public int OrderNumber;
			public int Status;
			public string ItemName = "";
			public string SourceItemLocation = "";
			public string SourceItemIdentifier = "00000000-0000-0000-0000-000000000000";
			public string DestinationItemLocation = "";
			public string DestinationItemIdentifier = "00000000-0000-0000-0000-000000000000";
			public string PowerPhase = "";
			public string Text = "";
		}

		/// <summary>
		/// Reads the children of one WorkOrder element until the reader climbs back to the work
		/// order's depth. It collects the header values and task records, then inserts the order
		/// followed by its tasks. An abort returns before anything is inserted. A failed order
		/// insert is reported, but its tasks are still attempted under the same order identifier.
		/// </summary>
		private void InsertWorkOrderWithTasks(XmlReader xmlReader)
		{
			// Workorder
			string guid = null;
			int orderNumber = 0;
			string assignedTo = "";
			string comment = "";
			string summary = "";
			long neededByDate = 0;
			int priority = 1;
			int status = 0;

			//Tasks
			List<WorkOrderTaskRecord> completeTaskList = new List<WorkOrderTaskRecord>();
			
			// This is the depth of the start tag. Children are deeper, so the loop below ends on
			// the matching end tag.
			int workOrderNodeDepth = xmlReader.Depth;
			xmlReader.ReadStartElement();

			while( xmlReader.Depth > workOrderNodeDepth )
			{
				if (m_abortFlag.Abort)
					return;

				// Empty elements are skipped, so a value written as an empty tag keeps its
				// default.
				if (xmlReader.NodeType != XmlNodeType.Element || xmlReader.IsEmptyElement)
				{
					xmlReader.Read();
					continue;
				}

				switch( xmlReader.LocalName )
				{
					case "guid":
						guid = xmlReader.ReadElementContentAsString();
						continue;
					case "orderNumber":
						orderNumber = xmlReader.ReadElementContentAsInt();
						continue;
					case "assignedTo":
						assignedTo = xmlReader.ReadElementContentAsString();
						continue;
					case "comment":
						comment = xmlReader.ReadElementContentAsString();
						continue;
					case "summary":
						summary = xmlReader.ReadElementContentAsString();
						continue;
					case "neededByDate":
						neededByDate = xmlReader.ReadElementContentAsLong();
						continue;
					case "priority":
						priority = xmlReader.ReadElementContentAsInt();
						continue;
					case "status":
						status = xmlReader.ReadElementContentAsInt();
						continue;
					case "WorkOrderTask":
						// CreateWorkOrderTaskRecord consumes the task's children and leaves the
						// reader on the task's end tag, which the next iteration steps over.
						completeTaskList.Add(CreateWorkOrderTaskRecord(xmlReader));
						continue;
				}

				xmlReader.Read();
			}

			// Insert work order and tasks
			try
			{
				// A missing guid element leaves guid null, so this throws and the order is
				// reported. Every task insert below then fails the same way and is reported too.
				m_insertWorkOrderRecord.SetGuid(0, new Guid(guid));
				m_insertWorkOrderRecord.SetInt32(1, orderNumber);
				m_insertWorkOrderRecord.SetString(2, assignedTo);
				// Line feeds become carriage return plus line feed. Example: a two-line comment
				// joined by a single LF is stored with CR LF between the lines.
				m_insertWorkOrderRecord.SetString(3, comment.Replace("\n", "\r\n"));
				m_insertWorkOrderRecord.SetString(4, summary);
				// ConvertDate turns the numeric date from the web service into a DateTime.
				// Priority and status also go through ConvertFromWebServiceVO before being
				// narrowed to bytes.
				m_insertWorkOrderRecord.SetDateTime(5, ConvertFromWebServiceVO.ConvertDate(neededByDate));
				m_insertWorkOrderRecord.SetByte(6, (byte) ConvertFromWebServiceVO.ConvertWorkOrderPriority(priority));
				m_insertWorkOrderRecord.SetByte(7, (byte) ConvertFromWebServiceVO.ConvertWorkOrderStatus(status));

				m_insertWorkOrderResultSet.Insert(m_insertWorkOrderRecord);
			}
			catch( Exception ex )
			{
				TraceEx.WriteException(ex, "Error writing work order during synchronization");
				m_issueCallback(SyncIssueType.ReceiveWorkOrder, new string[] { orderNumber.ToString(CultureInfo.CurrentCulture), summary });
			}

			// These are already out of order because the WorkOrder load happens after
			// the tasks have been loaded, but this insures correct order because task records
			// are being processed when order cannot be insured prior to item creation.
			foreach( WorkOrderTaskRecord task in completeTaskList )
			{
				try
				{
					// Every column of the reused record is set for each task, so no value from the
					// previous task carries over. A failed task is reported with its order's
					// number and summary.
					m_insertWorkOrderTaskRecord.SetGuid(0, new Guid(guid));
					m_insertWorkOrderTaskRecord.SetGuid(1, new Guid(task.Identifier));
					m_insertWorkOrderTaskRecord.SetByte(2, (byte) ConvertWorkOrderTaskType(task.TaskType));
					m_insertWorkOrderTaskRecord.SetInt32(3, task.OrderNumber);
					m_insertWorkOrderTaskRecord.SetByte(4, (byte) ConvertFromWebServiceVO.ConvertWorkOrderTaskStatus(task.Status));
					m_insertWorkOrderTaskRecord.SetString(5, task.ItemName);
					m_insertWorkOrderTaskRecord.SetString(6, task.SourceItemLocation);
					m_insertWorkOrderTaskRecord.SetGuid(7, new Guid(task.SourceItemIdentifier));
					m_insertWorkOrderTaskRecord.SetString(8, task.DestinationItemLocation);
					m_insertWorkOrderTaskRecord.SetGuid(9, new Guid(task.DestinationItemIdentifier));
					m_insertWorkOrderTaskRecord.SetByte(10, (byte) ConvertFromWebServiceVO.ConvertPowerPhase(task.PowerPhase));
					m_insertWorkOrderTaskRecord.SetString(11, task.Text);

					m_insertWorkOrderTaskResultSet.Insert(m_insertWorkOrderTaskRecord);
				}
				catch( Exception ex )
				{
					TraceEx.WriteException(ex, "Error writing work order task during synchronization");
					m_issueCallback(SyncIssueType.ReceiveWorkOrderTask, new string[] { orderNumber.ToString(CultureInfo.CurrentCulture), summary });
				}
			}
		}
			
		/// <summary>
		/// The task type comes from the xsi:type attribute, read before the start tag is consumed.
		/// The other values come from child elements, and several element names feed the same
		/// field; for example, removeItemName, sourceItemName and cableSourceItemName all set
		/// SourceItemLocation.
		/// </summary>
		private WorkOrderTaskRecord CreateWorkOrderTaskRecord(XmlReader xmlReader)
		{
			WorkOrderTaskRecord result = new WorkOrderTaskRecord();
			int taskNodeDepth = xmlReader.Depth;

			if( xmlReader.MoveToAttribute("xsi:type") )
			{
				result.TaskType = xmlReader.ReadContentAsString();

				// Trim any namespace:
				if( result.TaskType.Contains(":") )
				{
					// Example: tns:WorkOrderMoveTask becomes WorkOrderMoveTask, which
					// ConvertWorkOrderTaskType recognizes.
					result.TaskType = result.TaskType.Substring(result.TaskType.LastIndexOf(':') + 1);
				}
			}
			// ReadStartElement moves from the attribute back to its element and steps into the
			// element's content.
			xmlReader.ReadStartElement();
			while( xmlReader.Depth > taskNodeDepth )
			{
				// On abort the partly filled record is returned. The caller then sees the flag on
				// its next check and returns without inserting anything.
				if (m_abortFlag.Abort)
					return result;

				if (xmlReader.NodeType != XmlNodeType.Element || xmlReader.IsEmptyElement)
				{
					xmlReader.Read();
					continue;
				}

				switch( xmlReader.LocalName )
				{
					case "guid":
						result.Identifier = xmlReader.ReadElementContentAsString();
						continue;
					case "orderNumber":
						result.OrderNumber = xmlReader.ReadElementContentAsInt();
						continue;
					case "status":
						result.Status = xmlReader.ReadElementContentAsInt();
						continue;
					case "equipmentName":
						result.ItemName = xmlReader.ReadElementContentAsString();
						continue;
					case "removeItemName":
					case "sourceItemName":
					case "cableSourceItemName":
						result.SourceItemLocation = xmlReader.ReadElementContentAsString();
						continue;
					case "removeItemUUID":
					case "sourceItemUUID":
					case "cableSourceItemUUID":
						result.SourceItemIdentifier = xmlReader.ReadElementContentAsString();
						continue;
					case "newItemName":
					case "destinationItemName":
					case "cableDestinationItemName":
						result.DestinationItemLocation = xmlReader.ReadElementContentAsString();
						continue;
					case "newItemUUID":
					case "destinationItemUUID":
					case "cableDestinationItemUUID":
						result.DestinationItemIdentifier = xmlReader.ReadElementContentAsString();
						continue;
					case "powerPhase":
						result.PowerPhase = xmlReader.ReadElementContentAsString();
						continue;
					case "text":
						result.Text = xmlReader.ReadElementContentAsString();
						continue;
				}

				xmlReader.Read();
			}

			return result;
		}

		/// <summary>
		/// Matches the type names left after namespace trimming. An unknown or empty type is stored
		/// as None instead of failing the task.
		/// </summary>
		private static WorkOrderTaskType ConvertWorkOrderTaskType(string taskType)
		{
			switch( taskType )
			{
				case "WorkOrderAddTask":
					return WorkOrderTaskType.AddTask;
				case "WorkOrderConnectCableTask":
					return WorkOrderTaskType.ConnectCableTask;
				case "WorkOrderDisconnectCableTask":
					return WorkOrderTaskType.DisconnectCableTask;
				case "WorkOrderMoveTask":
					return WorkOrderTaskType.MoveTask;
				case "WorkOrderRemoveTask":
					return WorkOrderTaskType.RemoveTask;
				case "WorkOrderSystemTask":
					return WorkOrderTaskType.SystemTask;
				case "WorkOrderUserTask":
					return WorkOrderTaskType.UserTask;	
			}

			return WorkOrderTaskType.UnknownTask;
		}
		#endregion

		#region Member Variables
		/// <summary>
		/// Splits encodings and builds blade and catalog items. It is created once and used by
		/// every insert method.
		/// </summary>
		private WebServiceDecoder m_webServiceDecoder;

		private SqlCeConnection m_sqlConnection;
		private ProgressCallback m_progressCallback;
		private ReceiveIssueCallback m_issueCallback;
		private AbortFlag m_abortFlag;

		/// <summary>
		/// Shared by the Insert*Data methods and reset at the start of each, so one instance can
		/// run only one load at a time.
		/// </summary>
		private int m_progress;
		private int m_maxProgress;

		/// <summary>
		/// Null outside BeginTransaction and again after commit, rollback or dispose.
		/// BeginTransaction relies on this to avoid opening a second transaction.
		/// </summary>
		private SqlCeTransaction m_transaction;

		private SqlCeCommand m_insertRoomCommand;
		private SqlCeCommand m_insertFloorEquipmentCommand;
		private SqlCeCommand m_insertRackEquipmentCommand;
		private SqlCeCommand m_insertRackEquipmentContainerCommand;
		private SqlCeCommand m_insertRackEquipmentContainerItemCommand;
		private SqlCeCommand m_insertCustomPropertyCommand;
		private SqlCeCommand m_insertDeviceCommand;
		private SqlCeCommand m_insertTagRelationCommand;
		private SqlCeCommand m_insertCatalogTagCommand;
		private SqlCeCommand m_insertPowerCableCommand;
		private SqlCeCommand m_insertConnectorRouteCommand;
		private SqlCeCommand m_insertCatalogCategoryCommand;
		private SqlCeCommand m_insertCatalogItemCommand;
		private SqlCeCommand m_insertWorkOrderCommand;
		private SqlCeCommand m_insertWorkOrderTaskCommand;

		/// <summary>
		/// Each result set and record pair lives from BeginTransaction until DisposeResultSets. The
		/// record is a single row buffer that is overwritten and inserted for every row of its
		/// table.
		/// </summary>
		private SqlCeResultSet m_insertRoomResultSet;
		private SqlCeUpdatableRecord m_insertRoomRecord;

		private SqlCeResultSet m_insertFloorEquipmentResultSet;
		private SqlCeUpdatableRecord m_insertFloorEquipmentRecord;

		private SqlCeResultSet m_insertRackEquipmentResultSet;
		private SqlCeUpdatableRecord m_insertRackEquipmentRecord;

		private SqlCeResultSet m_insertRackEquipmentContainerResultSet;
		private SqlCeUpdatableRecord m_insertRackEquipmentContainerRecord;

		private SqlCeResultSet m_insertRackEquipmentContainerItemResultSet;
		private SqlCeUpdatableRecord m_insertRackEquipmentContainerItemRecord; 

		private SqlCeResultSet m_insertCustomPropertyResultSet;
		private SqlCeUpdatableRecord m_insertCustomPropertyRecord;

		private SqlCeResultSet m_insertDeviceResultSet;
		private SqlCeUpdatableRecord m_insertDeviceRecord;

		private SqlCeResultSet m_insertTagRelationResultSet;
		private SqlCeUpdatableRecord m_insertTagRelationRecord;

		private SqlCeResultSet m_insertCatalogTagResultSet;
		private SqlCeUpdatableRecord m_insertCatalogTagRecord;

		private SqlCeResultSet m_insertPowerCableResultSet;
		private SqlCeUpdatableRecord m_insertPowerCableRecord;

		private SqlCeResultSet m_insertConnectorRouteResultSet;
		private SqlCeUpdatableRecord m_insertConnectorRouteRecord;

		private SqlCeResultSet m_insertCatalogCategoryResultSet;
		private SqlCeUpdatableRecord m_insertCatalogCategoryRecord;

		private SqlCeResultSet m_insertCatalogItemResultSet;
		private SqlCeUpdatableRecord m_insertCatalogItemRecord;

		private SqlCeResultSet m_insertWorkOrderResultSet;
		private SqlCeUpdatableRecord m_insertWorkOrderRecord;

		private SqlCeResultSet m_insertWorkOrderTaskResultSet;
		private SqlCeUpdatableRecord m_insertWorkOrderTaskRecord;
		#endregion
	}
}
