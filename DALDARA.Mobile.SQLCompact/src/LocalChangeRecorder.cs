/*
 * Appends one XML element per call to a change log file, each element recording a local edit such
 * as an update, delete, move, add, tag assignment, power connection or property change. Each
 * method in LocalChangeRecorder works the same way: it opens the file for appending, writes one
 * element through an XmlWriter built from the shared settings, closes that writer, then writes a
 * line break. The file therefore grows as a sequence of one-element lines, not as a single XML
 * document with one root. The path and the writer settings are the only state; they are set once
 * in the constructor and every method reads them. AbortFlag is a separate holder for one boolean
 * that callers can set and read.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;
using DALDARA.Mobile.Model;

namespace DALDARA.Mobile.SQLCompact
{
    /// <summary>
    /// Opens the change log file and writes commands to it. The commands will be executed
    /// locally and during the next sync, will also be sent to the server to also be executed there.
    /// </summary>
    internal class LocalChangeRecorder
    {
        /// <summary>
        /// Path of the change log. Every method reopens it by this path, so no handle stays open
        /// between calls and each call is independent of the ones before it.
        /// </summary>
        private string m_changeFile;
        /// <summary>
        /// Writer settings that every method reuses, so each record gets the same one-line,
        /// declaration-free layout.
        /// </summary>
        private XmlWriterSettings m_xmlSettings;

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalChangeRecorder"/> class.
        /// </summary>
        public LocalChangeRecorder()
            : this(SQLCompactFiles.ChangeLogFile)
        {
        }

        /// <summary>
        /// Stores the path and builds the settings. The parameterless constructor forwards
        /// SQLCompactFiles.ChangeLogFile here.
        /// </summary>
        public LocalChangeRecorder(string filename)
        {
            // The path is not checked here. A null or unusable path only fails when a method
            // constructs its StreamWriter.
            m_changeFile = filename;
            m_xmlSettings = new XmlWriterSettings();
            // An empty NewLineChars together with NewLineHandling.None and Indent false keeps the
            // XmlWriter from adding line breaks of its own, so every record fits on one line. The
            // only break in each record is the one the method appends itself.
            m_xmlSettings.NewLineChars = "";
            m_xmlSettings.NewLineHandling = NewLineHandling.None;
            // Document conformance lets each XmlWriter session hold exactly one top-level element.
            // Every method writes exactly one outer element, nested ones included, so this holds.
            // Adding a second top-level element within a single call would throw.
            m_xmlSettings.ConformanceLevel = ConformanceLevel.Document;
            m_xmlSettings.Indent = false;
            // CloseOutput false leaves the StreamWriter open when x.Close runs. Each method needs
            // that, because it calls w.WriteLine afterwards. With true, that WriteLine would hit a
            // closed stream.
            m_xmlSettings.CloseOutput = false;
            // With character checking on, a label, barcode, comment or name that holds a character
            // XML does not allow makes the write throw ArgumentException. The exception leaves the
            // method and no line break follows.
            m_xmlSettings.CheckCharacters = true;
            // Without this, every appended record would begin with its own XML declaration, and
            // declarations would then show up in the middle of the file.
            m_xmlSettings.OmitXmlDeclaration = true;
        }

        #region Local Changes

        /// <summary>
        /// Appends an update statement to the change file.
        /// </summary>
        /// <param name="workOrderTask">The work order task.</param>
        /// <param name="status">The converted status to record.</param>
        public void UpdateWorkOrderTask(
            WorkOrderTask workOrderTask, WorkOrderTaskStatus status)
        {

            // The append flag adds to the end of an existing file or creates the file if it is
            // missing. Earlier records are never rewritten.
            using (StreamWriter w = new StreamWriter(m_changeFile, true))
            {
                // This XmlWriter wraps the open StreamWriter. Because of CloseOutput false,
                // disposing it does not dispose w.
                using (XmlWriter x = XmlWriter.Create(w, m_xmlSettings))
                {
                    x.WriteStartElement("UpdateWorkOrderTask");
                    // TaskType, Identifier and status are written in their ToString forms, so
                    // whatever reads the log must parse those exact texts.
                    x.WriteElementString("TaskType", workOrderTask.TaskType.ToString());
                    x.WriteElementString("Identifier", workOrderTask.Identifier.ToString());
                    x.WriteElementString("Status", status.ToString());
                    x.WriteEndElement();
                    // Close flushes the XmlWriter's buffered output into w. It has to run before
                    // w.WriteLine. Otherwise the line break could land in the file ahead of the
                    // element text.
                    x.Close();
                }
                // This line break is what separates records. A reader can take one line as one
                // command.
                w.WriteLine();
                // Closing flushes the record to the file before the method returns, so the next
                // call's append starts after it.
                w.Close();
            }
        }

        /// <summary>
        /// Appends an update statement to the change file.
        /// </summary>
        /// <param name="workOrder"></param>
        /// <param name="comment"></param>
        /// <param name="status"></param>
        public void UpdateWorkOrder(
            WorkOrder workOrder, string comment, WorkOrderStatus status)
        {

            // Writes an UpdateWorkOrder record that carries the order's identifier and number
            // along with the new comment and status.
            using (StreamWriter w = new StreamWriter(m_changeFile, true))
            {
                using (XmlWriter x = XmlWriter.Create(w, m_xmlSettings))
                {
                    x.WriteStartElement("UpdateWorkOrder");
                    x.WriteElementString("Identifier", workOrder.Identifier.ToString());
                    // The comment is written as given. WriteElementString writes no text for a
                    // null value, which leaves an empty Comment element. Markup characters such as
                    // < and & are escaped by the writer.
                    x.WriteElementString("Comment", comment);
                    x.WriteElementString("Status", status.ToString());
                    // The invariant culture keeps the number's text the same whatever culture the
                    // device is set to, so the receiving side can parse it with one fixed format.
                    x.WriteElementString("OrderNumber", workOrder.OrderNumber.ToString(CultureInfo.InvariantCulture));

                    x.WriteEndElement();
                    x.Close();
                }
                w.WriteLine();
                w.Close();
            }
        }

        /// <summary>
        /// Appends an update statement to the change file.
        /// </summary>
        /// <param name="floorEquipment"></param>
        /// <param name="label"></param>
        /// <param name="barcode"></param>
        public void UpdateFloorEquipment(
            FloorEquipment floorEquipment, string label, string barcode)
        {

            // Writes an UpdateFloorEquipment record with the equipment identifier and the new
            // label and barcode. The old values are not recorded.
            using (StreamWriter w = new StreamWriter(m_changeFile, true))
            {
                using (XmlWriter x = XmlWriter.Create(w, m_xmlSettings))
                {
                    x.WriteStartElement("UpdateFloorEquipment");
                    x.WriteElementString("Identifier", floorEquipment.Identifier.ToString());
                    // Label and barcode come from the parameters, not from the floorEquipment
                    // object, so the record holds the new values even if the object has not been
                    // updated yet.
                    x.WriteElementString("Label", label);
                    x.WriteElementString("Barcode", barcode);
                    x.WriteEndElement();
                    x.Close();
                }
                w.WriteLine();
                w.Close();
            }
        }

        /// <summary>
        /// Appends an update statement to the change file.
        /// </summary>
        /// <param name="rackEquipment">The rack equipment.</param>
        /// <param name="label">The label.</param>
        /// <param name="barcode">The barcode.</param>
        /// <param name="powerRedundancy"></param>
        public void UpdateRackEquipment(
            RackEquipment rackEquipment, string label, string barcode,
            PowerRedundancy powerRedundancy, int uHeight)
        {

            // Like the floor equipment update, and also carries power redundancy and the height in
            // rack units.
            using (StreamWriter w = new StreamWriter(m_changeFile, true))
            {
                using (XmlWriter x = XmlWriter.Create(w, m_xmlSettings))
                {
                    x.WriteStartElement("UpdateRackEquipment");
                    x.WriteElementString("Identifier", rackEquipment.Identifier.ToString());
                    x.WriteElementString("Label", label);
                    x.WriteElementString("Barcode", barcode);
                    x.WriteElementString("PowerRedundancy", powerRedundancy.ToString());
                    // The invariant culture fixes the number format, e.g. a uHeight of 2 is
                    // written as "2" whatever the device culture.
                    x.WriteElementString("UHeight", uHeight.ToString(CultureInfo.InvariantCulture));
                    x.WriteEndElement();
                    x.Close();
                }
                w.WriteLine();
                w.Close();
            }
        }

        /// <summary>
        /// Appends a delete statement to the change file.
        /// </summary>
        /// <param name="rackEquipmentContainer"></param>
        public void DeleteRackEquipmentContainer(RackEquipment rackEquipmentContainer)
        {
            // Writes an element named DeleteRackEquipment with the same fields as
            // DeleteRackEquipment below. The two kinds of record cannot be told apart in the file.
            using (StreamWriter w = new StreamWriter(m_changeFile, true))
            {
                using (XmlWriter x = XmlWriter.Create(w, m_xmlSettings))
                {
                    x.WriteStartElement("DeleteRackEquipment");
                    x.WriteElementString("Identifier", rackEquipmentContainer.Identifier.ToString());
                    // DisplayName is stored beside the identifier, apparently so the log can show
                    // a readable name. The identifier is the value that picks out the equipment.
                    x.WriteElementString("EquipmentName", rackEquipmentContainer.DisplayName);
                    x.WriteEndElement();
                    x.Close();
                }
                w.WriteLine();
                w.Close();
            }
        }

        /// <summary>
        /// Appends an delete statement to the change file.
        /// </summary>
        /// <param name="rackEquipmentContainerItem"></param>
        public void DeleteRackEquipmentContainerItem(RackEquipmentContainerItem rackEquipmentContainerItem)
        {
            using (StreamWriter w = new StreamWriter(m_changeFile, true))
            {
                using (XmlWriter x = XmlWriter.Create(w, m_xmlSettings))
                {
                    // Container items get their own element name, so a reader can separate them
                    // from whole-equipment deletes, which use DeleteRackEquipment.
                    x.WriteStartElement("DeleteRackEquipmentContainerItem");
                    x.WriteElementString("Identifier", rackEquipmentContainerItem.Identifier.ToString());
                    x.WriteElementString("EquipmentName", rackEquipmentContainerItem.DisplayName);
                    x.WriteEndElement();
                    x.Close();
                }
                w.WriteLine();
                w.Close();
            }
        }

        /// <summary>
        /// Appends an delete statement to the change file.
        /// </summary>
        /// <param name="rackEquipment"></param>
        public void DeleteRackEquipment(RackEquipment rackEquipment)
        {
            using (StreamWriter w = new StreamWriter(m_changeFile, true))
            {
                using (XmlWriter x = XmlWriter.Create(w, m_xmlSettings))
                {
                    // The element holds only the identifier and display name. Where the equipment
                    // sat is not recorded.
                    x.WriteStartElement("DeleteRackEquipment");
                    x.WriteElementString("Identifier", rackEquipment.Identifier.ToString());
                    x.WriteElementString("EquipmentName", rackEquipment.DisplayName);
                    x.WriteEndElement();
                    x.Close();
                }
                w.WriteLine();
                w.Close();
            }
        }

        /// <summary>
        /// Appends an execute statement to the change file.
        /// </summary>
        /// <param name="equipment"></param>
        public void ExecuteChange(Equipment equipment)
        {
            using (StreamWriter w = new StreamWriter(m_changeFile, true))
            {
                using (XmlWriter x = XmlWriter.Create(w, m_xmlSettings))
                {
                    // Records that a change to this equipment should be carried out, keyed by
                    // identifier. The matching cancel record below has the same layout under a
                    // different element name.
                    x.WriteStartElement("ExecuteChange");
                    x.WriteElementString("Identifier", equipment.Identifier.ToString());
                    x.WriteElementString("EquipmentName", equipment.DisplayName);
                    x.WriteEndElement();
                    x.Close();
                }
                w.WriteLine();
                w.Close();
            }
        }

        /// <summary>
        /// Appends an cancel statement to the change file.
        /// </summary>
        /// <param name="equipment"></param>
        public void CancelChange(Equipment equipment)
        {
            using (StreamWriter w = new StreamWriter(m_changeFile, true))
            {
                using (XmlWriter x = XmlWriter.Create(w, m_xmlSettings))
                {
                    // Same fields as ExecuteChange, so the element name alone decides whether a
                    // reader treats the record as an execute or a cancel.
                    x.WriteStartElement("CancelChange");
                    x.WriteElementString("Identifier", equipment.Identifier.ToString());
                    x.WriteElementString("EquipmentName", equipment.DisplayName);
                    x.WriteEndElement();
                    x.Close();
                }
                w.WriteLine();
                w.Close();
            }
        }

        /// <summary>
        /// Appends a move statement to the change file.
        /// </summary>
        /// <param name="equipment"></param>
        /// <param name="destinationRoom"></param>
        public void MoveRackEquipment(Equipment equipment, Room destinationRoom)
        {
            // This overload is chosen when the destination is a Room. Its record is named
            // MoveRackEquipmentToRoom, which tells it apart from the floor-equipment overload in
            // the file.
            using (StreamWriter w = new StreamWriter(m_changeFile, true))
            {
                using (XmlWriter x = XmlWriter.Create(w, m_xmlSettings))
                {
                    x.WriteStartElement("MoveRackEquipmentToRoom");
                    x.WriteElementString("Identifier", equipment.Identifier.ToString());
                    // Both the identifier and the display name of the destination room are
                    // written, so the record can be matched by identifier and also shown by name.
                    x.WriteElementString("DestinationRoomIdentifier", destinationRoom.Identifier.ToString());
                    x.WriteElementString("EquipmentName", equipment.DisplayName);
                    x.WriteElementString("DestinationName", destinationRoom.DisplayName);
                    // bool.ToString gives "True" or "False". The value is True when the
                    // equipment's runtime type is RackEquipmentContainerItem or derives from it,
                    // even though the parameter is typed as Equipment.
                    x.WriteElementString("IsBlade", (equipment is RackEquipmentContainerItem).ToString());
                    x.WriteEndElement();
                    x.Close();
                }
                w.WriteLine();
                w.Close();
            }
        }

        /// <summary>
        /// Appends a move statement to the change file.
        /// </summary>
        /// <param name="rackEquipment"></param>
        /// <param name="destinationFloorEquipment"></param>
        /// <param name="rackMountPosition"></param>
        /// <param name="bottomUPosition"></param>
        public void MoveRackEquipment(RackEquipment rackEquipment, FloorEquipment destinationFloorEquipment,
            RackMountPosition rackMountPosition, int bottomUPosition)
        {
            // Move into floor equipment. Besides the identifiers, it records the mount position
            // and the bottom rack unit the equipment should occupy.
            using (StreamWriter w = new StreamWriter(m_changeFile, true))
            {
                using (XmlWriter x = XmlWriter.Create(w, m_xmlSettings))
                {
                    x.WriteStartElement("MoveRackEquipmentToFloorEquipment");
                    x.WriteElementString("Identifier", rackEquipment.Identifier.ToString());
                    x.WriteElementString("DestinationFloorEquipmentIdentifier", destinationFloorEquipment.Identifier.ToString());
                    x.WriteElementString("RackMountPosition", rackMountPosition.ToString());
                    // The bottom position is formatted with the invariant culture, e.g. 10 is
                    // written as "10".
                    x.WriteElementString("BottomUPosition", bottomUPosition.ToString(CultureInfo.InvariantCulture));
                    x.WriteElementString("EquipmentName", rackEquipment.DisplayName);
                    x.WriteElementString("DestinationName", destinationFloorEquipment.DisplayName);
                    x.WriteEndElement();
                    x.Close();
                }
                w.WriteLine();
                w.Close();
            }
        }

        /// <summary>
        /// Appends an add statement to the change file.
        /// </summary>
        /// <param name="catalogItem"></param>
        /// <param name="destinationRoom"></param>
        public void AddRackEquipment(CatalogItem catalogItem, Room destinationRoom, Guid equipmentGuid)
        {
            // Records new equipment created from a catalog item in a room. The caller supplies
            // equipmentGuid, which is written as LocalIdentifier so that later records can refer
            // to the new equipment by that value.
            using (StreamWriter w = new StreamWriter(m_changeFile, true))
            {
                using (XmlWriter x = XmlWriter.Create(w, m_xmlSettings))
                {
                    x.WriteStartElement("AddRackEquipmentToRoom");
                    // ItemId is written as is, without ToString. A null value gives an empty
                    // CatalogItemId element.
                    x.WriteElementString("CatalogItemId", catalogItem.ItemId);
                    x.WriteElementString("RoomIdentifier", destinationRoom.Identifier.ToString());
                    // Guid.ToString writes the default hyphenated form of 32 hex digits, the same
                    // form used for every other identifier in this file.
                    x.WriteElementString("LocalIdentifier", equipmentGuid.ToString());
                    x.WriteElementString("CatalogName", catalogItem.ModelName);
                    x.WriteElementString("DestinationName", destinationRoom.DisplayName);
                    x.WriteEndElement();
                    x.Close();
                }
                w.WriteLine();
                w.Close();
            }
        }

        /// <summary>
        /// Appends an add statement to the change file.
        /// </summary>
        /// <param name="catalogItem"></param>
        /// <param name="destinationFloorEquipment"></param>
        /// <param name="rackMountPosition"></param>
        /// <param name="bottomUPosition"></param>
        /// <param name="equipmentIdentifier"></param>
        public void AddRackEquipment(CatalogItem catalogItem, FloorEquipment destinationFloorEquipment,
            RackMountPosition rackMountPosition, int bottomUPosition, Guid equipmentIdentifier)
        {
            // The floor-equipment form of the add record. It also carries mount position and
            // bottom rack unit and uses a different element name from the room form.
            using (StreamWriter w = new StreamWriter(m_changeFile, true))
            {
                using (XmlWriter x = XmlWriter.Create(w, m_xmlSettings))
                {
                    x.WriteStartElement("AddRackEquipmentToFloorEquipment");
                    x.WriteElementString("CatalogItemId", catalogItem.ItemId);
                    x.WriteElementString("FloorEquipmentIdentifier", destinationFloorEquipment.Identifier.ToString());
                    x.WriteElementString("RackMountPosition", rackMountPosition.ToString());
                    x.WriteElementString("BottomUPosition", bottomUPosition.ToString(CultureInfo.InvariantCulture));
                    // This is the caller's equipmentIdentifier. It is written under the same
                    // LocalIdentifier name as the room overload uses, so readers can handle both
                    // the same way.
                    x.WriteElementString("LocalIdentifier", equipmentIdentifier.ToString());
                    x.WriteElementString("CatalogName", catalogItem.ModelName);
                    x.WriteElementString("DestinationName", destinationFloorEquipment.DisplayName);
                    x.WriteEndElement();
                    x.Close();
                }
                w.WriteLine();
                w.Close();
            }
        }

        /// <summary>
        /// Appends an add statement to the change file.
        /// </summary>
        /// <param name="equipment"></param>
        /// <param name="customProperties"></param>
        internal void AddCatalogProperties(Equipment equipment, CustomProperty[] customProperties)
        {
            // Writes a record that has a nested list. One Property element, holding a Name and a
            // Value, goes inside Properties for each entry in customProperties.
            using (StreamWriter w = new StreamWriter(m_changeFile, true))
            {
                using (XmlWriter x = XmlWriter.Create(w, m_xmlSettings))
                {
                    x.WriteStartElement("AddCatalogProperties");
                    x.WriteElementString("EquipmentIdentifier", equipment.Identifier.ToString());
                    x.WriteElementString("EquipmentName", equipment.DisplayName);
                    // This wrapper groups the entries. An empty array still gives an empty
                    // Properties element, so the record keeps its shape.
                    x.WriteStartElement("Properties");

                    // A null array throws here, at the foreach. In that case no line break is
                    // written.
                    foreach (CustomProperty customProperty in customProperties)
                    {
                        x.WriteStartElement("Property"); // Each property
                        x.WriteElementString("Name", customProperty.Name);
                        // Value is written as is. If it is null, the Value element is empty, so a
                        // null cannot be told apart from an empty string.
                        x.WriteElementString("Value", customProperty.Value);
                        x.WriteEndElement();
                    }

                    // This ends Properties and the next end closes AddCatalogProperties. Ends must
                    // match starts in reverse order, or the element nesting comes out wrong.
                    x.WriteEndElement();

                    x.WriteEndElement();
                    x.Close();
                }
                w.WriteLine();
                w.Close();
            }
        }

        /// <summary>
        /// Appends an add statement to the change file.
        /// </summary>
        /// <param name="floorEquipment"></param>
        /// <param name="customProperty"></param>
        public void AddCustomProperty(FloorEquipment floorEquipment, CustomProperty customProperty)
        {
            // Same record layout as the Equipment overload below. The compiler picks this one when
            // the argument's static type is FloorEquipment.
            using (StreamWriter w = new StreamWriter(m_changeFile, true))
            {
                using (XmlWriter x = XmlWriter.Create(w, m_xmlSettings))
                {
                    x.WriteStartElement("AddCustomProperty");
                    x.WriteElementString("EquipmentIdentifier", floorEquipment.Identifier.ToString());
                    // One property per record, unlike AddCatalogProperties, which writes a whole
                    // list in one element.
                    x.WriteElementString("Name", customProperty.Name);
                    x.WriteElementString("Value", customProperty.Value);
                    x.WriteElementString("EquipmentName", floorEquipment.DisplayName);
                    x.WriteEndElement();
                    x.Close();
                }
                w.WriteLine();
                w.Close();
            }
        }

        /// <summary>
        /// Appends an add statement to the change file.
        /// </summary>
        /// <param name="rackEquipment"></param>
        /// <param name="customProperty"></param>
        public void AddCustomProperty(Equipment rackEquipment, CustomProperty customProperty)
        {
            // Reached for any Equipment argument that the FloorEquipment overload does not match.
            // The element names and field order are the same as in that overload.
            using (StreamWriter w = new StreamWriter(m_changeFile, true))
            {
                using (XmlWriter x = XmlWriter.Create(w, m_xmlSettings))
                {
                    x.WriteStartElement("AddCustomProperty");
                    x.WriteElementString("EquipmentIdentifier", rackEquipment.Identifier.ToString());
                    x.WriteElementString("Name", customProperty.Name);
                    x.WriteElementString("Value", customProperty.Value);
                    x.WriteElementString("EquipmentName", rackEquipment.DisplayName);
                    x.WriteEndElement();
                    x.Close();
                }
                w.WriteLine();
                w.Close();
            }
        }

        /// <summary>
        /// Appends an delete statement to the change file.
        /// </summary>
        /// <param name="customProperty"></param>
        public void DeleteCustomProperty(CustomProperty customProperty)
        {
            // The property is identified by its parent's identifier together with its name and
            // value. No identifier of its own is written for the property.
            using (StreamWriter w = new StreamWriter(m_changeFile, true))
            {
                using (XmlWriter x = XmlWriter.Create(w, m_xmlSettings))
                {
                    x.WriteStartElement("DeleteCustomProperty");
                    // ParentIdentifier is taken from the property itself, so the caller does not
                    // pass the owning equipment.
                    x.WriteElementString("ParentIdentifier", customProperty.ParentIdentifier.ToString());
                    x.WriteElementString("Name", customProperty.Name);
                    x.WriteElementString("Value", customProperty.Value);
                    x.WriteEndElement();
                    x.Close();
                }
                w.WriteLine();
                w.Close();
            }
        }

        /// <summary>
        /// Appends an assignment statement to the change file.
        /// </summary>
        /// <param name="floorEquipment"></param>
        /// <param name="tagItem"></param>
        public void AssignTagToEquipment(FloorEquipment floorEquipment, TagItem tagItem)
        {
            // Writes an AssignTag record linking the equipment's identifier to the tag's
            // identifier. Both names are included for display.
            using (StreamWriter w = new StreamWriter(m_changeFile, true))
            {
                using (XmlWriter x = XmlWriter.Create(w, m_xmlSettings))
                {
                    x.WriteStartElement("AssignTag");
                    x.WriteElementString("EquipmentIdentifier", floorEquipment.Identifier.ToString());
                    x.WriteElementString("TagItemIdentifier", tagItem.Identifier.ToString());
                    x.WriteElementString("EquipmentName", floorEquipment.DisplayName);
                    // The tag's Name is written, not a display name property. Tags take their
                    // readable name from that field.
                    x.WriteElementString("TagItemName", tagItem.Name);
                    x.WriteEndElement();
                    x.Close();
                }
                w.WriteLine();
                w.Close();
            }
        }

        /// <summary>
        /// Appends an assignment statement to the change file.
        /// </summary>
        /// <param name="equipment"></param>
        /// <param name="tagItem"></param>
        public void AssignTagToEquipment(Equipment equipment, TagItem tagItem)
        {
            // Same element and fields as the FloorEquipment overload, so a reader cannot tell
            // which overload wrote a record.
            using (StreamWriter w = new StreamWriter(m_changeFile, true))
            {
                using (XmlWriter x = XmlWriter.Create(w, m_xmlSettings))
                {
                    x.WriteStartElement("AssignTag");
                    x.WriteElementString("EquipmentIdentifier", equipment.Identifier.ToString());
                    x.WriteElementString("TagItemIdentifier", tagItem.Identifier.ToString());
                    x.WriteElementString("EquipmentName", equipment.DisplayName);
                    x.WriteElementString("TagItemName", tagItem.Name);
                    x.WriteEndElement();
                    x.Close();
                }
                w.WriteLine();
                w.Close();
            }
        }

        /// <summary>
        /// Appends an unassignment statement to the change file.
        /// </summary>
        /// <param name="floorEquipment"></param>
        /// <param name="tagItem"></param>
        public void UnassignTagFromEquipment(FloorEquipment floorEquipment, TagItem tagItem)
        {
            // Mirror of AssignTag under the element name UnassignTag. The fields are the same, so
            // a reader can match an unassign to an earlier assign by the two identifiers.
            using (StreamWriter w = new StreamWriter(m_changeFile, true))
            {
                using (XmlWriter x = XmlWriter.Create(w, m_xmlSettings))
                {
                    x.WriteStartElement("UnassignTag");
                    x.WriteElementString("EquipmentIdentifier", floorEquipment.Identifier.ToString());
                    x.WriteElementString("TagItemIdentifier", tagItem.Identifier.ToString());
                    x.WriteElementString("EquipmentName", floorEquipment.DisplayName);
                    x.WriteElementString("TagItemName", tagItem.Name);
                    x.WriteEndElement();
                    x.Close();
                }
                w.WriteLine();
                w.Close();
            }
        }

        /// <summary>
        /// Appends an unassignment statement to the change file.
        /// </summary>
        /// <param name="equipment"></param>
        /// <param name="tagItem"></param>
        public void UnassignTagFromEquipment(Equipment equipment, TagItem tagItem)
        {
            // Equipment form of the unassign record. Its layout is the same as the FloorEquipment
            // overload's.
            using (StreamWriter w = new StreamWriter(m_changeFile, true))
            {
                using (XmlWriter x = XmlWriter.Create(w, m_xmlSettings))
                {
                    x.WriteStartElement("UnassignTag");
                    x.WriteElementString("EquipmentIdentifier", equipment.Identifier.ToString());
                    x.WriteElementString("TagItemIdentifier", tagItem.Identifier.ToString());
                    x.WriteElementString("EquipmentName", equipment.DisplayName);
                    x.WriteElementString("TagItemName", tagItem.Name);
                    x.WriteEndElement();
                    x.Close();
                }
                w.WriteLine();
                w.Close();
            }
        }

        /// <summary>
        /// Appends an add statement to the change file.
        /// </summary>
        /// <param name="powerDistributor"></param>
        /// <param name="powerConsumer"></param>
        /// <param name="powerPhase"></param>
        /// <param name="powerCableIdentifier"></param>
        public void ConnectPowerConnection(RackEquipment powerDistributor, RackEquipment powerConsumer,
                                           PowerPhase powerPhase, Guid powerCableIdentifier)
        {
            // Records a power cable between a distributing and a consuming piece of rack equipment
            // on a given phase. The caller supplies powerCableIdentifier, which is written as
            // LocalIdentifier.
            using (StreamWriter w = new StreamWriter(m_changeFile, true))
            {
                using (XmlWriter x = XmlWriter.Create(w, m_xmlSettings))
                {
                    x.WriteStartElement("ConnectPowerConnection");
                    x.WriteElementString("PowerDistributorIdentifier", powerDistributor.Identifier.ToString());
                    x.WriteElementString("PowerConsumerIdentifier", powerConsumer.Identifier.ToString());
                    x.WriteElementString("PowerPhase", powerPhase.ToString());
                    // This is the identifier the cable is known by locally. A later
                    // DisconnectPowerConnection record names the cable by its Identifier.
                    x.WriteElementString("LocalIdentifier", powerCableIdentifier.ToString());
                    x.WriteElementString("DistributorName", powerDistributor.DisplayName);
                    x.WriteElementString("ConsumerName", powerConsumer.DisplayName);
                    x.WriteEndElement();
                    x.Close();
                }
                w.WriteLine();
                w.Close();
            }
        }

        /// <summary>
        /// Appends an delete statement to the change file.
        /// </summary>
        /// <param name="powerCable"></param>
        public void DisconnectPowerConnection(PowerCable powerCable)
        {
            // The smallest record in the file. It holds only the cable identifier, with no names
            // for display.
            using (StreamWriter w = new StreamWriter(m_changeFile, true))
            {
                using (XmlWriter x = XmlWriter.Create(w, m_xmlSettings))
                {
                    x.WriteStartElement("DisconnectPowerConnection");
                    x.WriteElementString("Identifier", powerCable.Identifier.ToString());
                    x.WriteEndElement();
                    x.Close();
                }
                w.WriteLine();
                w.Close();
            }
        }

        /// <summary>
        /// Appends an add statement to the change file.
        /// </summary>
        /// <param name="catalogItem"></param>
        /// <param name="rackEquipmentContainerId"></param>
        /// <param name="bladePosition"></param>
        /// <param name="identifier"></param>
        /// <param name="destinationName"></param>
        public void AddRackEquipmentContainerItem(CatalogItem catalogItem,
            Guid rackEquipmentContainerId, BladePosition bladePosition,
            Guid identifier, string destinationName)
        {
            // Any slot other than LowerSlot maps to "UpperSlot", so the text is always one of
            // those two words.
            string slotPos = (bladePosition.Slot == RackEquipmentContainerItemSlot.LowerSlot) ? "LowerSlot" : "UpperSlot";

            using (StreamWriter w = new StreamWriter(m_changeFile, true))
            {
                //Use custom xml construction instead of using Serializer
                //due to class re-architecture problems with deserialization.
                using (XmlWriter x = XmlWriter.Create(w, m_xmlSettings))
                {
                    x.WriteStartElement("AddRackEquipmentContainerItem");
                    x.WriteElementString("CatalogItemId", catalogItem.ItemId);
                    // The enclosure is given as a raw Guid rather than an object, so only its
                    // identifier can be written. The destination name is passed in separately.
                    x.WriteElementString("EnclosureId", rackEquipmentContainerId.ToString());
                    x.WriteElementString("SlotPos", slotPos);
                    // The bay is written plus one, e.g. a Bay of 0 gives "1" and a Bay of 3 gives
                    // "4". The value is formatted with the current culture, not the invariant one.
                    x.WriteElementString("BayPos", (bladePosition.Bay + 1).ToString());
                    // The caller-supplied identifier becomes LocalIdentifier, the same naming the
                    // other add records use.
                    x.WriteElementString("LocalIdentifier", identifier.ToString());
                    x.WriteElementString("CatalogName", catalogItem.ModelName);
                    x.WriteElementString("DestinationName", destinationName);
                    x.WriteEndElement();
                    x.Close();
                }
                w.WriteLine();
                w.Close();
            }
        }

        /// <summary>
        /// Appends an update statement to the change file.
        /// </summary>
        /// <param name="blade"></param>
        /// <param name="label"></param>
        /// <param name="barcode"></param>
        public void UpdateRackEquipmentContainerItem(RackEquipmentContainerItem blade, string label, string barcode)
        {
            // Updates a blade's label and barcode. Its field names Id and BarCode differ from the
            // Identifier and Barcode used by the other update records. XML names are
            // case-sensitive, so a reader must match these exact spellings.
            using (StreamWriter w = new StreamWriter(m_changeFile, true))
            {
                using (XmlWriter x = XmlWriter.Create(w, m_xmlSettings))
                {
                    x.WriteStartElement("UpdateRackEquipmentContainerItem");
                    x.WriteElementString("Id", blade.Identifier.ToString());
                    x.WriteElementString("Label", label);
                    x.WriteElementString("BarCode", barcode);
                    x.WriteEndElement();
                    x.Close();
                }
                w.WriteLine();
                w.Close();
            }
        }

        /// <summary>
        /// Appends a move statement to the change file.
        /// </summary>
        /// <param name="equipment"></param>
        /// <param name="guid"></param>
        /// <param name="bladePosition"></param>
        public void MoveBlade(Equipment equipment, Guid guid, BladePosition bladePosition)
        {
            // Moves a blade to the container whose Guid is given and records the slot and bay
            // inside it. The element name is MoveBlade, separate from the rack and room move
            // records.
            using (StreamWriter w = new StreamWriter(m_changeFile, true))
            {
                using (XmlWriter x = XmlWriter.Create(w, m_xmlSettings))
                {
                    // Same mapping as when adding a blade: LowerSlot gives "LowerSlot" and every
                    // other value gives "UpperSlot".
                    string slotPos = (bladePosition.Slot == RackEquipmentContainerItemSlot.LowerSlot) ? "LowerSlot" : "UpperSlot";

                    x.WriteStartElement("MoveBlade");
                    x.WriteElementString("Id", equipment.Identifier.ToString());
                    // The destination is written straight from the guid parameter. This record
                    // holds no display names.
                    x.WriteElementString("Destination", guid.ToString());
                    x.WriteElementString("SlotPosition", slotPos);
                    // Unlike AddRackEquipmentContainerItem, the bay is written without adding one,
                    // e.g. a Bay of 3 is written as "3" here but as "4" in an add record.
                    x.WriteElementString("BayPosition", bladePosition.Bay.ToString());
                    x.WriteEndElement();
                    x.Close();
                }
                w.WriteLine();
                w.Close();
            }
        }

        #endregion
    }

    /// <summary>
    /// Holds one boolean with get and set. As a class, a single instance can be handed to several
    /// places, and a value set through one reference is seen through every other reference to the
    /// same instance.
    /// </summary>
    internal class AbortFlag
    {
        /// <summary>
        /// Starts as false until Abort is set.
        /// </summary>
        private bool m_abort;

        /// <summary>
        /// Gets or sets a value indicating whether to abort.
        /// </summary>
        /// <value><c>true</c> if abort; otherwise, <c>false</c>.</value>
        public bool Abort
        {
            get { return m_abort; }
            set { m_abort = value; }
        }
    }
}
