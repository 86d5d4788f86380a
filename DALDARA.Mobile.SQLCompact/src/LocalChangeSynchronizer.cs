/*
 * Replays edits made while offline against the server web services, one queued change at a time.
 * Each queued change is one line of XML text held in a linked list and mirrored to a file on disk.
 * The constructor loads that file. SynchronizeNext takes the oldest entry, picks a handler from
 * its root element name, drops the entry and rewrites the file with the rest. Handlers that get
 * identifiers back from the server rewrite later entries so local placeholders become server ids.
 * A WebException escapes SynchronizeNext and leaves queue and file as they were; any other failure
 * is traced, reported through the issue callback, and the entry is discarded.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Web.Services.Protocols;
using System.Xml;
using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.Model;
using DALDARA.Mobile.WebService;

namespace DALDARA.Mobile.SQLCompact
{
    /// <summary>
    /// Local change synchronizer class.
    /// This class wraps saving/loading off-line changes to/from local disk and synchronizing them to server.
    /// </summary>
    class LocalChangeSynchronizer
    {
        /// <summary>
        /// Web service proxies the handlers use to send each change; they are stored as given in
        /// the constructor and never replaced.
        /// </summary>
        private WorkOrderService m_workOrderWebService;
        private WorkOrderTaskService m_workOrderTaskWebService;
        private CoreEditorService m_coreEditorService;

        /// <summary>
        /// Turns identifier strings returned by the server into model objects, so the add and
        /// connect handlers can read the server identifier they pass to ReplaceIdentifier.
        /// </summary>
        private WebServiceDecoder m_webServiceDecoder;

        /// <summary>
        /// Receives a SyncIssueType plus display names such as labels, barcodes, catalog or
        /// destination names whenever a change fails for a reason other than a WebException.
        /// </summary>
        private SendIssueCallback m_issueCallback;
      
        /// <summary>
        /// Path of the disk copy of the queue; read in the constructor, overwritten by
        /// SynchronizeNext and deleted by Clear.
        /// </summary>
        private string m_filename;
        /// <summary>
        /// Pending changes, oldest first; each node holds the complete XML text of one change,
        /// matching one line of the file.
        /// </summary>
        private LinkedList<string> m_changeList;

        /// <summary>
        /// Initializes a new instance of the LocalChangeSynchronizer class.
        /// Default filename for the off-line changes is used.
        /// </summary>
        /// <param name="workOrderWebService">WorkOrderService proxy object</param>
        /// <param name="workOrderTaskWebService">WorkOrderTaskService proxy object</param>
        /// <param name="coreEditorService">CoreEditorService proxy object</param>
        /// <param name="issueCallback">Callback method to call when sync issue is encountered</param>
        public LocalChangeSynchronizer(WorkOrderService workOrderWebService, WorkOrderTaskService workOrderTaskWebService, 
            CoreEditorService coreEditorService, SendIssueCallback issueCallback)
            : this(workOrderWebService, workOrderTaskWebService, coreEditorService, issueCallback, SQLCompactFiles.ChangeLogFile)
        {
        }

        /// <summary>
        /// Initializes a new instance of the LocalChangeSynchronizer class.
        /// </summary>
        /// <param name="workOrderWebService">WorkOrderService proxy object</param>
        /// <param name="workOrderTaskWebService">WorkOrderTaskService proxy object</param>
        /// <param name="coreEditorService">CoreEditorService proxy object</param>
        /// <param name="issueCallback">Callback method to call when sync issue is encountered</param>
        /// <param name="filename">Filename of the local file where the off-line change list is saved</param>
        public LocalChangeSynchronizer(WorkOrderService workOrderWebService, WorkOrderTaskService workOrderTaskWebService, 
            CoreEditorService coreEditorService, SendIssueCallback issueCallback, string filename)
        {
            m_workOrderWebService = workOrderWebService;
            m_workOrderTaskWebService = workOrderTaskWebService;
            m_coreEditorService = coreEditorService;

            // One decoder is created per synchronizer and reused for every add or connect change.
            m_webServiceDecoder = new WebServiceDecoder();

            m_issueCallback = issueCallback;

            m_filename = filename;
            m_changeList = new LinkedList<string>();
            
            // A missing file just means an empty queue. Each line becomes one entry, so a change
            // stored in the file must not contain line breaks.
            if (File.Exists(m_filename))
            {
                using (StreamReader sr = new StreamReader(m_filename))
                {
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        m_changeList.AddLast(line);
                    }
                }
            }
        }

        /// <summary>
        /// Count of off-line changes waiting for synchronization
        /// </summary>
        public int Count { get { return m_changeList.Count; } }

        /// <summary>
        /// Clear all saved off-line changes.
        /// Deletes the local file where the change list is saved.
        /// </summary>
        public void Clear()
        {
            // The list is emptied first; if File.Delete then throws, Count is already zero but the
            // file remains and a new instance would load it again.
            m_changeList.Clear();
            if(File.Exists(m_filename))
            {
                File.Delete(m_filename);
            }
        }

        /// <summary>
        /// Synchronize the oldest off-line change in the list to the server.
        /// Deletes the change from the local list unless System.Net.WebException is thrown during the synchronization.
        /// </summary>
        public void SynchronizeNext()
        {
            // With nothing queued the call does nothing and the file is not touched.
            if(m_changeList.Count > 0)
            {
                XmlElement element = null;
                try
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    // No resolver is set, so parsing the stored text does not fetch any external
                    // DTD or entity it refers to.
                    xmlDoc.XmlResolver = null;
                    // Only the head entry is parsed. It stays in the list while its handler runs,
                    // so ReplaceIdentifier rewrites it too, which has no effect because it is
                    // removed right after.
                    xmlDoc.LoadXml(m_changeList.First.Value);
                    element = xmlDoc.DocumentElement;
                }
                catch (Exception ex)
                {
                    // A malformed entry is only traced: element stays null, no handler or issue
                    // callback runs, and the entry is still removed below, so it cannot block the
                    // queue.
                    TraceEx.WriteException(ex);
                }

                if (element != null)
                {
                    // The root element name selects the handler, and each handler reads child
                    // elements by name. For example an entry whose root is ExecuteChange goes to
                    // ExecuteChange, which reads its Identifier and EquipmentName children.
                    switch (element.Name)
                    {
                        case "UpdateWorkOrderTask":
                            UpdateWorkOrderTask(element);
                            break;
                        case "UpdateWorkOrder":
                            UpdateWorkOrder(element);
                            break;
                        case "UpdateFloorEquipment":
                            UpdateFloorEquipment(element);
                            break;
                        case "UpdateRackEquipment":
                            UpdateRackEquipment(element);
                            break;
                        case "DeleteRackEquipment":
                            DeleteRackEquipment(element);
                            break;
                        case "ExecuteChange":
                            ExecuteChange(element);
                            break;
                        case "CancelChange":
                            CancelChange(element);
                            break;
                        case "MoveRackEquipmentToRoom":
                            MoveRackEquipmentToRoom(element);
                            break;
                        case "MoveRackEquipmentToFloorEquipment":
                            MoveRackEquipmentToFloorEquipment(element);
                            break;
                        case "AddRackEquipmentToRoom":
                            AddRackEquipmentToRoom(element);
                            break;
                        case "AddRackEquipmentToFloorEquipment":
                            AddRackEquipmentToFloorEquipment(element);
                            break;
                        case "AddCatalogProperties":
                            AddCatalogProperties(element);
                            break;
                        case "AddCustomProperty":
                            AddCustomProperty(element);
                            break;
                        case "DeleteCustomProperty":
                            DeleteCustomProperty(element);
                            break;
                        case "AssignTag":
                            AssignTag(element);
                            break;
                        case "UnassignTag":
                            UnassignTag(element);
                            break;
                        case "ConnectPowerConnection":
                            ConnectPowerConnection(element);
                            break;
                        case "DisconnectPowerConnection":
                            DisconnectPowerConnection(element);
                            break;
                        case "AddRackEquipmentContainerItem":
                            AddRackEquipmentContainerItem(element);
                            break;
                        case "UpdateRackEquipmentContainerItem":
                            UpdateRackEquipmentContainerItem(element);
                            break;
                        case "MoveBlade":
                            MoveBlade(element);
                            break;
                        case "DeleteRackEquipmentContainerItem":
                            DeleteRackEquipmentContainerItem(element);
                            break;
                        default:
                            // Unrecognised change types are traced and then discarded like any
                            // processed entry.
                            TraceEx.WriteLine("Unknown off-line change type");
                            break;
                    }
                }

                // Reached only when no WebException escaped the handler; a network failure skips
                // both the removal and the rewrite, so the same entry is tried again on the next
                // call.
                m_changeList.RemoveFirst();

                // The file is overwritten with the remaining entries, which also persists any
                // identifiers ReplaceIdentifier changed. When the last entry is removed the file
                // is left empty rather than deleted.
                using (StreamWriter sw = new StreamWriter(m_filename, false))
                {
                    for(LinkedListNode<string> node = m_changeList.First; node != null; node = node.Next)
                    {
                        sw.WriteLine(node.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Does a plain substring replace on the XML text of every queued entry, not an
        /// element-aware one, so each occurrence of oldIdentifier anywhere in the text changes. For
        /// example if later entries mention a local id L1 and the server maps L1 to S9, those
        /// entries are sent with S9. The edits live in memory until SynchronizeNext rewrites the
        /// file.
        /// </summary>
        private void ReplaceIdentifier(string oldIdentifier, string newIdentifier)
        {
            for (LinkedListNode<string> node = m_changeList.First; node != null; node = node.Next)
            {
                node.Value = node.Value.Replace(oldIdentifier, newIdentifier);
            }
        }

        #region Work Order related a sync methods

        /// <summary>
        /// Builds the web service task subclass matching the stored TaskType, fills in only
        /// identifier and status, and sends it; the server replies with identifier mappings that
        /// are applied to the rest of the queue.
        /// </summary>
        private void UpdateWorkOrderTask(XmlElement element)
        {
            try
            {
                DALDARA.Mobile.WebService.WorkOrderTask wot = null;
                // Enum.Parse with ignoreCase false, so the stored text must match a member name
                // exactly, e.g. MoveTask; other text throws and is reported as
                // SendUpdateWorkOrderTask.
                WorkOrderTaskType type = (WorkOrderTaskType)Enum.Parse(typeof(WorkOrderTaskType), element["TaskType"].InnerText, false);
                switch (type)
                {
                    case WorkOrderTaskType.AddTask:
                        wot = new WorkOrderAddTask();
                        break;
                    case WorkOrderTaskType.ConnectCableTask:
                        wot = new WorkOrderConnectCableTask();
                        break;
                    case WorkOrderTaskType.DisconnectCableTask:
                        wot = new WorkOrderDisconnectCableTask();
                        break;
                    case WorkOrderTaskType.MoveTask:
                        wot = new WorkOrderMoveTask();
                        break;
                    case WorkOrderTaskType.RemoveTask:
                        wot = new WorkOrderRemoveTask();
                        break;
                    case WorkOrderTaskType.SystemTask:
                        wot = new WorkOrderSystemTask();
                        break;
                    case WorkOrderTaskType.UserTask:
                        wot = new WorkOrderUserTask();
                        break;
                }

                wot.guid = element["Identifier"].InnerText;
                wot.status = ConvertToWebServiceVO.ConvertWorkOrderTaskStatus((WorkOrderTaskStatus)Enum.Parse(typeof(WorkOrderTaskStatus), element["Status"].InnerText, false));
                // In XmlSerializer-generated proxies a value-type field is only written when its
                // Specified flag is true, so without this the status would not be sent.
                wot.statusSpecified = true;

                // Each returned string has the form old;new. For example a1;b7 splits into tokens
                // a1 and b7, and every a1 in the queue becomes b7.
                string[] identifiers = m_workOrderTaskWebService.updateWorkOrderTaskGetGuidAssignment(wot);
                foreach(string id in identifiers)
                {
                    string[] tokens = id.Split(';');
                    ReplaceIdentifier(tokens[0], tokens[1]);
                }
            }
            catch (WebException)
            {
                // Rethrown so SynchronizeNext leaves the entry queued; every handler here and
                // SyncInTryCatch follow the same pattern.
                throw;
            }
            catch (Exception ex)
            {
                TraceEx.WriteException(ex, "An error was encountered when synchronizing off-line change to server");
                // Any other failure, including a missing child element or an unparsable value, is
                // reported, and SynchronizeNext then discards the entry.
                m_issueCallback(SyncIssueType.SendUpdateWorkOrderTask);
            }
        }

        private void UpdateWorkOrder(XmlElement element)
        {
            // Declared outside the try so the catch can name the work order; it stays empty when
            // the failure happens before OrderNumber is read.
            string woName = "";
            try
            {
                DALDARA.Mobile.WebService.WorkOrder wo = new DALDARA.Mobile.WebService.WorkOrder();
                wo.guid = element["Identifier"].InnerText;
                wo.comment = element["Comment"].InnerText;
                wo.status = ConvertToWebServiceVO.ConvertWorkOrderStatus((WorkOrderStatus)Enum.Parse(typeof(WorkOrderStatus), element["Status"].InnerText, false));
                wo.statusSpecified = true;

                // OrderNumber is only used for the issue report, and it is read after the status,
                // so a bad status text leaves the report without a name.
                woName = element["OrderNumber"].InnerText;

                // A server rejection raised as a SoapException is not a WebException, so it falls
                // into the general catch and the change is dropped rather than retried.
                m_workOrderWebService.updateWorkOrder(wo);
            }
            catch (WebException)
            {
                throw;
            }
            catch (Exception ex)
            {
                TraceEx.WriteException(ex, "An error was encountered when synchronizing off-line change to server");
                m_issueCallback(SyncIssueType.SendUpdateWorkOrder, woName);
            }
        }

        #endregion

        #region Design Editor Related Sync Methods

        /// <summary>
        /// Sends the new label and barcode of floor equipment. name and barcode are declared
        /// outside the try so a failure report carries whatever was read; the failure is reported
        /// as SendUpdateRack.
        /// </summary>
        private void UpdateFloorEquipment(XmlElement element)
        {
            string name = "";
            string barcode = "";
            try
            {
                string identifier = element["Identifier"].InnerText;
                name = element["Label"].InnerText;
                barcode = element["Barcode"].InnerText;

                m_coreEditorService.updateFloorEquipment(identifier, name, barcode);
            }
            catch (WebException)
            {
                throw;
            }
            catch (Exception ex)
            {
                TraceEx.WriteException(ex, "An error was encountered when synchronizing off-line change to server");
                m_issueCallback(SyncIssueType.SendUpdateRack, name, barcode);
            }
        }

        /// <summary>
        /// Like UpdateFloorEquipment but also sends power redundancy and height in U; the
        /// redundancy text must name a PowerRedundancy member exactly.
        /// </summary>
        private void UpdateRackEquipment(XmlElement element)
        {
            string name = "";
            string barcode = "";
            try
            {
                string identifier = element["Identifier"].InnerText;
                name = element["Label"].InnerText;
                barcode = element["Barcode"].InnerText;
                string powerRedundancy = WebServiceEncoder.GetPowerRedundancy((PowerRedundancy)Enum.Parse(typeof(PowerRedundancy), element["PowerRedundancy"].InnerText, false));
                // UHeight is parsed with the invariant culture, e.g. 42; the nullable value is
                // always set here, so an empty or non-numeric UHeight throws instead of sending
                // null.
                int? height = int.Parse(element["UHeight"].InnerText, CultureInfo.InvariantCulture);

                m_coreEditorService.updateRackEquipment(identifier, name, barcode, powerRedundancy, height);
            }
            catch (WebException)
            {
                throw;
            }
            catch (Exception ex)
            {
                TraceEx.WriteException(ex, "An error was encountered when synchronizing off-line change to server");
                m_issueCallback(SyncIssueType.SendUpdateEquipment, name, barcode);
            }
        }

        /// <summary>
        /// Deletes rack equipment by identifier; EquipmentName is only carried for the issue
        /// report.
        /// </summary>
        private void DeleteRackEquipment(XmlElement element)
        {
            string equipmentName = "";
            try
            {
                string identifier = element["Identifier"].InnerText;
                equipmentName = element["EquipmentName"].InnerText;
                m_coreEditorService.deleteRackEquipment(identifier);
            }
            catch (WebException)
            {
                throw;
            }
            catch (Exception ex)
            {
                TraceEx.WriteException(ex, "An error was encountered when synchronizing off-line change to server");
                m_issueCallback(SyncIssueType.SendDeleteEquipment, equipmentName);
            }
        }

        /// <summary>
        /// Asks the server to execute the planned change with this identifier; the server replies
        /// with old;new pairs that are applied to the remaining entries as in UpdateWorkOrderTask.
        /// </summary>
        private void ExecuteChange(XmlElement element)
        {
            string equipmentName = "";
            try
            {
                string identifier = element["Identifier"].InnerText;
                equipmentName = element["EquipmentName"].InnerText;
                
                string[] identifiers = m_workOrderTaskWebService.executePlannedChange(identifier);
                foreach(string id in identifiers)
                {
                    string[] tokens = id.Split(';');
                    ReplaceIdentifier(tokens[0], tokens[1]);
                }
            }
            catch (WebException)
            {
                throw;
            }
            catch (Exception ex)
            {
                TraceEx.WriteException(ex, "An error was encountered when synchronizing off-line change to server");
                m_issueCallback(SyncIssueType.SendExecuteChange, equipmentName);
            }
        }

        /// <summary>
        /// Cancels a planned change; unlike ExecuteChange the call returns nothing, so no
        /// identifiers are rewritten.
        /// </summary>
        private void CancelChange(XmlElement element)
        {
            string equipmentName = "";
            try
            {
                string identifier = element["Identifier"].InnerText;
                equipmentName = element["EquipmentName"].InnerText;
                
                m_workOrderTaskWebService.cancelPlannedChange(identifier);
            }
            catch (WebException)
            {
                throw;
            }
            catch (Exception ex)
            {
                TraceEx.WriteException(ex, "An error was encountered when synchronizing off-line change to server");
                m_issueCallback(SyncIssueType.SendCancelChange, equipmentName);
            }
        }

        /// <summary>
        /// Moves equipment into a room, where no rack position is stored: blades go through
        /// moveBlade with position 0, other rack equipment through moveRackEquipment with bottom U
        /// 1, both front mounted.
        /// </summary>
        private void MoveRackEquipmentToRoom(XmlElement element)
        {
            string equipmentName = "";
            string destinationName = "";
            try
            {
                string equipmentIdentifier = element["Identifier"].InnerText;
                string destinationIdentifier = element["DestinationRoomIdentifier"].InnerText;
                equipmentName = element["EquipmentName"].InnerText;
                destinationName = element["DestinationName"].InnerText;

                // Compared against true.ToString(), which is True; any other text, including
                // lower-case true, counts as not a blade.
                bool isBlade = element["IsBlade"].InnerText == true.ToString();
                if (isBlade)
                {
                    m_coreEditorService.moveBlade(equipmentIdentifier, destinationIdentifier, WebServiceEncoder.GetRackMountPosition(RackMountPosition.Front), 0);
                } else {
                    m_coreEditorService.moveRackEquipment(equipmentIdentifier, destinationIdentifier, WebServiceEncoder.GetRackMountPosition(RackMountPosition.Front), 1);
                }
            }
            catch (WebException)
            {
                throw;
            }
            catch (Exception ex)
            {
                TraceEx.WriteException(ex, "An error was encountered when synchronizing off-line change to server");
                m_issueCallback(SyncIssueType.SendMoveEquipment, equipmentName, destinationName);
            }
        }

        /// <summary>
        /// Moves equipment into floor equipment at the stored mount side and bottom U; the mount
        /// side text must name a RackMountPosition member exactly.
        /// </summary>
        private void MoveRackEquipmentToFloorEquipment(XmlElement element)
        {
            string equipmentName = "";
            string destinationName = "";
            try
            {
                string equipmentIdentifier = element["Identifier"].InnerText;
                string destinationIdentifier = element["DestinationFloorEquipmentIdentifier"].InnerText;
                string position = WebServiceEncoder.GetRackMountPosition((RackMountPosition)Enum.Parse(typeof(RackMountPosition), element["RackMountPosition"].InnerText, false));
                // Parsed with the invariant culture, so a stored value such as 12 reads the same
                // under any device locale.
                int bottomU = int.Parse(element["BottomUPosition"].InnerText, CultureInfo.InvariantCulture);
                equipmentName = element["EquipmentName"].InnerText;
                destinationName = element["DestinationName"].InnerText;

                m_coreEditorService.moveRackEquipment(equipmentIdentifier, destinationIdentifier, position, bottomU);
            }
            catch (WebException)
            {
                throw;
            }
            catch (Exception ex)
            {
                TraceEx.WriteException(ex, "An error was encountered when synchronizing off-line change to server");
                m_issueCallback(SyncIssueType.SendMoveEquipment, equipmentName, destinationName);
            }
        }

        /// <summary>
        /// Adds an item from the catalog into a room at the front, bottom U 1. The entry carries
        /// the placeholder id the item got while offline; once the server creates it, that
        /// placeholder is replaced by the server identifier in all later entries, so follow-up
        /// changes reach the new object.
        /// </summary>
        private void AddRackEquipmentToRoom(XmlElement element)
        {
            string catalogName = "";
            string destinationName = "";
            try
            {
                string catalogIdentifier = element["CatalogItemId"].InnerText;
                string destinationIdentifier = element["RoomIdentifier"].InnerText;
                string localIdentifier = element["LocalIdentifier"].InnerText;
                catalogName = element["CatalogName"].InnerText;
                destinationName = element["DestinationName"].InnerText;

                string identifier = m_coreEditorService.addRackEquipment(catalogIdentifier, destinationIdentifier, WebServiceEncoder.GetRackMountPosition(RackMountPosition.Front), 1);
                // The decoder turns the returned identifier string into a RackEquipment, whose
                // Identifier is then formatted with ToString for the text replacement.
                RackEquipment equipment = m_webServiceDecoder.GetRackEquipment(identifier);
                ReplaceIdentifier(localIdentifier, equipment.Identifier.ToString());
            }
            catch (WebException)
            {
                throw;
            }
            catch (Exception ex)
            {
                TraceEx.WriteException(ex, "An error was encountered when synchronizing off-line change to server");
                m_issueCallback(SyncIssueType.SendAddEquipment, catalogName, destinationName);
            }
        }

        /// <summary>
        /// Same as AddRackEquipmentToRoom but into floor equipment, with mount side and bottom U
        /// taken from the entry instead of fixed values.
        /// </summary>
        private void AddRackEquipmentToFloorEquipment(XmlElement element)
        {
            string catalogName = "";
            string destinationName = "";
            try
            {
                string catalogIdentifier = element["CatalogItemId"].InnerText;
                string destinationIdentifier = element["FloorEquipmentIdentifier"].InnerText;
                string position = WebServiceEncoder.GetRackMountPosition((RackMountPosition)Enum.Parse(typeof(RackMountPosition), element["RackMountPosition"].InnerText, false));
                int bottomU = int.Parse(element["BottomUPosition"].InnerText, CultureInfo.InvariantCulture);
                string localIdentifier = element["LocalIdentifier"].InnerText;
                catalogName = element["CatalogName"].InnerText;
                destinationName = element["DestinationName"].InnerText;

                string identifier = m_coreEditorService.addRackEquipment(catalogIdentifier, destinationIdentifier, position, bottomU);
                RackEquipment equipment = m_webServiceDecoder.GetRackEquipment(identifier);
                ReplaceIdentifier(localIdentifier, equipment.Identifier.ToString());
            }
            catch (WebException)
            {
                throw;
            }
            catch (Exception ex)
            {
                TraceEx.WriteException(ex, "An error was encountered when synchronizing off-line change to server");
                m_issueCallback(SyncIssueType.SendAddEquipment, catalogName, destinationName);
            }
        }

        /// <summary>
        /// Sends a batch of name/value pairs; each child of Properties needs Name and Value
        /// children. For example two children become props[0] = {name1, value1} and props[1] =
        /// {name2, value2}; an empty Properties element sends an empty array.
        /// </summary>
        private void AddCatalogProperties(XmlElement element)
        {
            string equipmentName = "";
            try
            {
                string identifier = element["EquipmentIdentifier"].InnerText;
                equipmentName = element["EquipmentName"].InnerText;
                XmlNodeList list = element["Properties"].ChildNodes;
                string[][] props = new string[list.Count][];
                for(int i = 0; i < list.Count; i++)
                {
                    props[i] = new string[] { list[i]["Name"].InnerText, list[i]["Value"].InnerText };
                }
                m_coreEditorService.addCustomProperties(identifier, props);
            }
            catch (WebException)
            {
                throw;
            }
            catch (Exception ex)
            {
                TraceEx.WriteException(ex, "An error was encountered when synchronizing off-line change to server");
                m_issueCallback(SyncIssueType.SendAddCatalogProperties, equipmentName);
            }
        }

        /// <summary>
        /// Sends one custom property through the same addCustomProperties call as
        /// AddCatalogProperties, as a one-element array holding {name, value}.
        /// </summary>
        private void AddCustomProperty(XmlElement element)
        {
            string name = "";
            string value = "";
            string equipmentName = "";
            try
            {
                string equipmentIdentifier = element["EquipmentIdentifier"].InnerText;
                name = element["Name"].InnerText;
                value = element["Value"].InnerText;
                equipmentName = element["EquipmentName"].InnerText;
                string[][] props = { new string[] { name, value } };
                m_coreEditorService.addCustomProperties(equipmentIdentifier, props);
            }
            catch (WebException)
            {
                throw;
            }
            catch (Exception ex)
            {
                TraceEx.WriteException(ex, "An error was encountered when synchronizing off-line change to server");
                m_issueCallback(SyncIssueType.SendAddCustomProperty, name, value, equipmentName);
            }
        }

        /// <summary>
        /// Deletes a property by name only, on the object named by ParentIdentifier; Value is read
        /// just for the issue report.
        /// </summary>
        private void DeleteCustomProperty(XmlElement element)
        {
            string name = "";
            string value = "";
            try
            {
                string identifier = element["ParentIdentifier"].InnerText;
                name = element["Name"].InnerText;
                value = element["Value"].InnerText;
                string[] names = { name };
                m_coreEditorService.deleteCustomProperties(identifier, names);
            }
            catch (WebException)
            {
                throw;
            }
            catch (Exception ex)
            {
                TraceEx.WriteException(ex, "An error was encountered when synchronizing off-line change to server");
                m_issueCallback(SyncIssueType.SendDeleteCustomProperty, name, value);
            }
        }

        /// <summary>
        /// Links a tag to equipment by their identifiers; the names are only used if the call
        /// fails.
        /// </summary>
        private void AssignTag(XmlElement element)
        {
            string name = "";
            string equipmentName = "";
            try
            {
                string equipmentIdentifier = element["EquipmentIdentifier"].InnerText;
                string tagIdentifier = element["TagItemIdentifier"].InnerText;
                equipmentName = element["EquipmentName"].InnerText;
                name = element["TagItemName"].InnerText;

                m_coreEditorService.addKeywordRelation(equipmentIdentifier, tagIdentifier);
            }
            catch (WebException)
            {
                throw;
            }
            catch (Exception ex)
            {
                TraceEx.WriteException(ex, "An error was encountered when synchronizing off-line change to server");
                m_issueCallback(SyncIssueType.SendAssignTag, equipmentName, name);
            }
        }

        /// <summary>
        /// Reverse of AssignTag: calls removeKeywordRelation with the same two identifiers.
        /// </summary>
        private void UnassignTag(XmlElement element)
        {
            string name = "";
            string equipmentName = "";
            try
            {
                string equipmentIdentifier = element["EquipmentIdentifier"].InnerText;
                string tagIdentifier = element["TagItemIdentifier"].InnerText;
                equipmentName = element["EquipmentName"].InnerText;
                name = element["TagItemName"].InnerText;
                
                m_coreEditorService.removeKeywordRelation(equipmentIdentifier, tagIdentifier);
            }
            catch (WebException)
            {
                throw;
            }
            catch (Exception ex)
            {
                TraceEx.WriteException(ex, "An error was encountered when synchronizing off-line change to server");
                m_issueCallback(SyncIssueType.SendUnassignTag, equipmentName, name);
            }
        }

        /// <summary>
        /// Creates a power cable between distributor and consumer. PowerPhase is parsed
        /// case-insensitively, unlike the other enum fields here. The cable identifier from the
        /// server replaces the local placeholder in later entries, so a queued disconnect of the
        /// same cable uses the server id.
        /// </summary>
        private void ConnectPowerConnection(XmlElement element)
        {
            string distributorName = "";
            string consumerName = "";
            try
            {
                string distributorIdentifier = element["PowerDistributorIdentifier"].InnerText;
                string consumerIdentifier = element["PowerConsumerIdentifier"].InnerText;
                string phase = WebServiceEncoder.GetPowerPhase((PowerPhase)Enum.Parse(typeof(PowerPhase), element["PowerPhase"].InnerText, true));
                string localIdentifier = element["LocalIdentifier"].InnerText;
                distributorName = element["DistributorName"].InnerText;
                consumerName = element["ConsumerName"].InnerText;

                string identifier = m_coreEditorService.connectRackEquipmentPowerCable(distributorIdentifier, consumerIdentifier, phase);
                PowerCable cable = m_webServiceDecoder.GetPowerCable(identifier);
                ReplaceIdentifier(localIdentifier, cable.Identifier.ToString());
            }
            catch (WebException)
            {
                throw;
            }
            catch (Exception ex)
            {
                TraceEx.WriteException(ex, "An error was encountered when synchronizing off-line change to server");
                m_issueCallback(SyncIssueType.SendConnectPowerConnection, distributorName, consumerName);
            }
        }

        /// <summary>
        /// Only the cable identifier is stored, so the issue report carries no names.
        /// </summary>
        private void DisconnectPowerConnection(XmlElement element)
        {
            try
            {
                string identifier = element["Identifier"].InnerText;
                m_coreEditorService.disconnectRackEquipmentPowerCable(identifier);
            }
            catch (WebException)
            {
                throw;
            }
            catch (Exception ex)
            {
                TraceEx.WriteException(ex, "An error was encountered when synchronizing off-line change to server");
                m_issueCallback(SyncIssueType.SendDisconnectPowerConnection);
            }
        }

        #endregion

        #region Enclosure related sync methods

        /// <summary>
        /// Adds a blade from the catalog into an enclosure slot and bay, then swaps the local
        /// placeholder for the server identifier like the other add handlers. catalogName and
        /// destinationName are captured by both lambdas, so values set in the first are seen by the
        /// issue callback.
        /// </summary>
        private void AddRackEquipmentContainerItem(XmlElement element)
        {
            string catalogName = string.Empty;
            string destinationName = string.Empty;

            SyncInTryCatch(() =>
            {
                string catalogId = element["CatalogItemId"].InnerText;
                string destinationId = element["EnclosureId"].InnerText;
                string slotPosition = element["SlotPos"].InnerText;
                string localId = element["LocalIdentifier"].InnerText;
                string bayPosition = element["BayPos"].InnerText;
                catalogName = element["CatalogName"].InnerText;
                destinationName = element["DestinationName"].InnerText;

                // Unlike the invariant-culture parses elsewhere, this uses the current culture;
                // the bay value is sent to addBlade unchanged.
                int iBayPosition = int.Parse(bayPosition);

                string identifier = m_coreEditorService.addBlade(catalogId, destinationId, slotPosition, iBayPosition);
                RackEquipmentContainerItem equipment = WebServiceDecoder.IsRackEquipmentContainerItem(identifier) ? m_webServiceDecoder.GetRackEquipmentContainerItem(identifier) : null;
                ReplaceIdentifier(localId, equipment.Identifier.ToString());
            },
            () =>
            {
                m_issueCallback(SyncIssueType.SendAddEquipment, catalogName, destinationName);
            }
            );
        }

        /// <summary>
        /// Sends a new label and barcode for a blade; its child elements are Id and BarCode, not
        /// Identifier and Barcode. The catch action is empty, so a failure other than a
        /// WebException is only traced and the entry is dropped with no issue report, as in
        /// MoveBlade and DeleteRackEquipmentContainerItem.
        /// </summary>
        private void UpdateRackEquipmentContainerItem(XmlElement element)
        {
            SyncInTryCatch(() =>
            {
                string itemId = element["Id"].InnerText;
                string name = element["Label"].InnerText;
                string barcode = element["BarCode"].InnerText;

                m_coreEditorService.updateBlade(itemId, name, barcode);
            },
            () =>
            {
                // noop
            }
            );
        }

        /// <summary>
        /// Moves a blade to an enclosure slot; the stored bay position is sent plus one, e.g. a
        /// stored 2 is sent as 3, while AddRackEquipmentContainerItem sends its bay unchanged.
        /// </summary>
        private void MoveBlade(XmlElement element)
        {
            SyncInTryCatch(() =>
            {
                string itemId = element["Id"].InnerText;
                string destinationEnclosureId = element["Destination"].InnerText;
                string slotPosition = element["SlotPosition"].InnerText;
                string bayPosition = element["BayPosition"].InnerText;
                int iBayPosition = int.Parse(bayPosition);

                m_coreEditorService.moveBlade(itemId, destinationEnclosureId, slotPosition, iBayPosition + 1);
            },
            () =>
            {
                // noop
            }
            );
        }

        /// <summary>
        /// Deletes a blade by identifier; failures other than a WebException are only traced.
        /// </summary>
        private void DeleteRackEquipmentContainerItem(XmlElement element)
        {
            SyncInTryCatch(() =>
            {
                string identifier = element["Identifier"].InnerText;
                m_coreEditorService.deleteBlade(identifier);
            },
            () =>
            {
                // noop
            }
            );
        }

        /// <summary>
        /// Shared wrapper for the enclosure handlers, with the same error rules as the hand-written
        /// ones: a WebException propagates so SynchronizeNext keeps the entry, any other exception
        /// is traced and catchAction runs, after which the entry is dropped. An exception thrown by
        /// catchAction itself also escapes to SynchronizeNext and skips the removal.
        /// </summary>
        private static void SyncInTryCatch(Action tryAction, Action catchAction)
        {
            try
            {
                tryAction.Invoke();
            }
            catch (WebException)
            {
                throw;
            }
            catch (Exception ex)
            {
                TraceEx.WriteException(ex, "An error was encountered when synchronizing off-line change to server");
                catchAction.Invoke();
            }
        }
        #endregion
    }
}
