/*
 * Stand-in for the program's server: its data (users, modules, rooms and equipment, catalogs, work
 * orders, alarms), loaded from data.xml and kept in memory, and the operations of its web services.
 * Each read is computed from the data; each write changes it and queues the matching event for
 * every event client that registered for it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using System.Xml.Serialization;
using DALDARA.Mobile.WebService;

namespace DALDARA.Mobile.StandInServer
{
	/// <summary>
	/// The server's state and its web-service operations; all access is under a lock on the store.
	/// </summary>
	internal class Store
	{
		private static readonly string[] s_numeric = { "uHeight", "bottomU", "rowRank", "volt", "phases", "positions", "bays" };
		private static readonly string[] s_rackFields = { "power", "id", "label", "barcode", "manufacturer", "model", "partNumber", "stage", "deviceId", "positions", "mount", "uHeight", "bottomU", "linked", "linkedLocation", "redundancy", "volt", "phases" };
		private static readonly string[] s_copied = { "power", "manufacturer", "model", "partNumber", "positions", "uHeight", "volt", "family", "bays", "heights", "height", "width" };

		private readonly XElement m_data;
		private readonly Dictionary<string, HashSet<string>> m_eventClients = new Dictionary<string, HashSet<string>>();
		private readonly Dictionary<string, List<WebEvent>> m_eventQueues = new Dictionary<string, List<WebEvent>>();
		private readonly Dictionary<string, DateTime> m_deviceClients = new Dictionary<string, DateTime>();

		public Store(string dataFile)
		{
			m_data = XElement.Load(dataFile);
		}

		public bool CheckUser(string name, string password)
		{
			lock (this)
			{
				return User(name, password) != null;
			}
		}

		private XElement User(string name, string password)
		{
			return m_data.Elements("user").FirstOrDefault(u => A(u, "name") == name && A(u, "password") == password);
		}

		#region encodings
		private static string A(XElement e, string name)
		{
			return (string)e.Attribute(name) ?? (s_numeric.Contains(name) ? "0" : "");
		}

		private static string Enc(IEnumerable<string> fields)
		{
			StringBuilder builder = new StringBuilder();
			foreach (string field in fields)
			{
				builder.Append(field.Length.ToString(CultureInfo.InvariantCulture)).Append(';').Append(field);
			}
			return builder.ToString();
		}

		private static string Enc(XElement e, string kind, params string[] names)
		{
			return Enc(new[] { kind }.Concat(names.Select(n => A(e, n))));
		}

		private static string Kind(XElement e)
		{
			return e.Name == "item" ? A(e, "kind") : e.Name.LocalName;
		}

		/// <summary>
		/// The record of a room, floor item, rack item, blade enclosure or blade.
		/// </summary>
		private string Encode(XElement e)
		{
			switch (Kind(e))
			{
				case "room":
					return Enc(e, "O", "type", "id", "label", "location");
				case "floor":
					return Enc(e, "F", "type", "id", "label", "barcode", "manufacturer", "model", "partNumber", "logicName", "row", "deviceId", "uHeight", "rowRank");
				case "BE":
					return Enc(e, "R", s_rackFields.Concat(new[] { "family", "bays", "heights" }).ToArray());
				case "BL":
					return Enc(e, "BL", "power", "id", "label", "barcode", "manufacturer", "model", "partNumber", "stage", "family", "linked", "linkedLocation", "height", "width", "bay", "slot", "deviceId");
				default:
					// the type code "S" keeps a plain rack item from reading as an enclosure
					return Enc(new[] { "R" }.Concat(s_rackFields.Select(n => A(e, n))).Concat(new[] { "S" }));
			}
		}

		private static string PropertyEnc(XElement p)
		{
			return Enc(p, "C", "name", "value");
		}

		private static string TagEnc(XElement t)
		{
			return Enc(new[] { "K", t.Name == "category" ? "C" : "K", A(t, "id"), A(t, "name"), A(t, "description") });
		}

		private static string CableEnc(XElement c)
		{
			return Enc(c, "P", "id", "phase", "distributor", "consumer");
		}

		private static string DeviceEnc(XElement d)
		{
			return Enc(d, "D", "id", "hostName", "ip", "model", "location", "name", "serial");
		}

		private static string CategoryPath(XElement category)
		{
			return string.Join("\\", category.AncestorsAndSelf("category").Reverse().Select(c => A(c, "name")));
		}

		private static string CatalogEnc(XElement e)
		{
			if (e.Name == "category")
			{
				return Enc(new[] { "G", e.Parent.Name == "category" ? CategoryPath(e.Parent) : "", A(e, "name") });
			}
			string properties = Enc(e.Elements("property").SelectMany(p => new[] { A(p, "name"), A(p, "value") }));
			string[] head = { "I", A(e, "power"), A(e, "code"), A(e, "itemId"), A(e, "id"), A(e, "manufacturer"), A(e, "model"), A(e, "partNumber") };
			switch (ItemKind(A(e, "code")))
			{
				case "BL":
					return Enc(head.Concat(new[] { A(e, "family"), A(e, "height"), A(e, "width"), properties }));
				case "BE":
					string heights = A(e, "heights");
					return Enc(head.Concat(new[] { A(e, "positions"), A(e, "uHeight"), A(e, "family"), A(e, "bays"),
						heights.Contains("F") ? "F" : "", heights.Contains("H") ? "H" : "", A(e, "volt"), properties }));
				default:
					return Enc(head.Concat(new[] { A(e, "positions"), A(e, "uHeight"), A(e, "volt"), properties }));
			}
		}

		private static string ItemKind(string catalogCode)
		{
			switch (catalogCode)
			{
				case "BL":
					return "BL";
				case "BE":
				case "F":
				case "H":
				case "FH":
					return "BE";
				default:
					return "R";
			}
		}
		#endregion

		#region lookups
		private IEnumerable<XElement> Nodes()
		{
			return m_data.Elements("room").SelectMany(r => r.DescendantsAndSelf()).Where(e => e.Name == "room" || e.Name == "floor" || e.Name == "item");
		}

		private XElement Node(string id, params string[] kinds)
		{
			return Nodes().FirstOrDefault(e => string.Equals(A(e, "id"), id, StringComparison.OrdinalIgnoreCase) && (kinds.Length == 0 || kinds.Contains(Kind(e))));
		}

		private XElement Need(string id, params string[] kinds)
		{
			XElement e = Node(id, kinds);
			if (e == null)
			{
				throw new ArgumentException("no " + string.Join("/", kinds) + " with identifier " + id);
			}
			return e;
		}

		private XElement ById(IEnumerable<XElement> elements, string id, string attribute = "id")
		{
			return elements.FirstOrDefault(e => string.Equals(A(e, attribute), id, StringComparison.OrdinalIgnoreCase));
		}

		private XElement Tag(string id)
		{
			return ById(m_data.Element("tags").Descendants(), id);
		}

		private IEnumerable<XElement> Cables()
		{
			return m_data.Elements("cable");
		}

		private string EncodeOrNull(XElement e)
		{
			return e == null ? null : Encode(e);
		}

		private string ByBarcode(string barcode, params string[] kinds)
		{
			return string.IsNullOrEmpty(barcode) ? null : EncodeOrNull(Nodes().FirstOrDefault(e => A(e, "barcode") == barcode && kinds.Contains(Kind(e))));
		}

		private string[] Children(string id, Func<XElement, string> encode, params string[] names)
		{
			XElement parent = Node(id);
			return parent == null ? new string[0] : parent.Elements().Where(e => names.Contains(e.Name.LocalName) || names.Contains(Kind(e))).Select(encode).ToArray();
		}
		#endregion

		#region events
		private void Publish(BaseModelChangeEvent modelEvent)
		{
			string key = modelEvent.GetType().Name + "|" + modelEvent.valueObject.GetType().Name;
			foreach (KeyValuePair<string, HashSet<string>> client in m_eventClients)
			{
				if (client.Value.Contains(key))
				{
					m_eventQueues[client.Key].Add(new WebEvent { @event = modelEvent });
				}
			}
			Monitor.PulseAll(this);
		}

		private static StringEncodingVO S(string encoding)
		{
			return encoding == null ? null : new StringEncodingVO { stringEncoding = encoding };
		}

		private void Updated(XElement e)
		{
			Publish(new UpdateEvent { valueObject = S(Encode(e)) });
		}

		private void Added(XElement parent, string child, string association = null)
		{
			Publish(new AddEvent { valueObject = S(Encode(parent)), secondaryValueObject = S(child), associationData = S(association) });
		}

		private void Removed(XElement parent, string child, string association = null)
		{
			Publish(new RemoveEvent { valueObject = S(Encode(parent)), secondaryValueObject = S(child), associationData = S(association) });
		}

		private HashSet<string> EventClient(string clientId)
		{
			HashSet<string> registrations;
			if (clientId == null || !m_eventClients.TryGetValue(clientId, out registrations))
			{
				throw new ArgumentException("unknown client " + clientId);
			}
			return registrations;
		}

		private static string Key(ModelChangeEventRegistrationVO registration)
		{
			return registration.modelChangeEventClass.Substring(registration.modelChangeEventClass.LastIndexOf('.') + 1) + "|"
				+ registration.valueObjectClass.Substring(registration.valueObjectClass.LastIndexOf('.') + 1);
		}

		private WebEvent[] WaitForEvents(string clientId, int waitTime)
		{
			DateTime end = DateTime.UtcNow.AddMilliseconds(waitTime);
			EventClient(clientId);
			while (m_eventQueues[clientId].Count == 0 && DateTime.UtcNow < end)
			{
				Monitor.Wait(this, (int)Math.Max(1, (end - DateTime.UtcNow).TotalMilliseconds));
				EventClient(clientId);
			}
			WebEvent[] events = m_eventQueues[clientId].ToArray();
			m_eventQueues[clientId].Clear();
			return events;
		}
		#endregion

		#region value objects
		/// <summary>
		/// Copies the element's attributes into the value object's properties of the same names.
		/// </summary>
		private static T Fill<T>(T vo, XElement e)
		{
			foreach (XAttribute attribute in e.Attributes())
			{
				PropertyInfo property = vo.GetType().GetProperty(attribute.Name.LocalName);
				if (property == null || attribute.Value.Length == 0)
				{
					continue;
				}
				Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
				property.SetValue(vo, Convert.ChangeType(attribute.Value, type, CultureInfo.InvariantCulture), null);
				PropertyInfo specified = vo.GetType().GetProperty(property.Name + "Specified");
				if (specified != null)
				{
					specified.SetValue(vo, true, null);
				}
			}
			return vo;
		}

		private static WebService.WorkOrder WorkOrderVO(XElement e)
		{
			return Fill(new WebService.WorkOrder(), e);
		}

		private static WorkOrderTask TaskVO(XElement e)
		{
			return Fill((WorkOrderTask)Activator.CreateInstance(typeof(WorkOrderTask).Assembly.GetType("DALDARA.Mobile.WebService." + A(e, "type"))), e);
		}

		private static bool Included(XElement e, IFilterData filter)
		{
			Func<string, int> number = name => int.Parse(A(e, name), CultureInfo.InvariantCulture);
			long date = long.Parse(A(e, "neededByDate"), CultureInfo.InvariantCulture);
			return A(e, "assignedTo").IndexOf(filter.assignedTo ?? "", StringComparison.Ordinal) != -1
				&& A(e, "summary").IndexOf(filter.summary ?? "", StringComparison.Ordinal) != -1
				&& (filter.statuses ?? new int[0]).Contains(number("status"))
				&& (filter.priorities ?? new int[0]).Contains(number("priority"))
				&& (!filter.dateEnabled || (date >= filter.startDate && date <= filter.endDate))
				&& (!filter.orderNumberEnabled || (number("orderNumber") >= filter.startOrderNumber && number("orderNumber") <= filter.endOrderNumber));
		}

		private IEnumerable<XElement> FilteredWorkOrders(IFilterData filter)
		{
			IEnumerable<XElement> workOrders = m_data.Elements("workorder").Where(w => Included(w, filter));
			return filter.limit > 0 ? workOrders.Take(filter.limit) : workOrders;
		}

		private static AlarmVO AlarmVO(XElement e)
		{
			return Fill(new AlarmVO(), e);
		}
		#endregion

		#region streams
		/// <summary>
		/// The room's record and those of everything in it, in the order the synchronizer files them.
		/// </summary>
		public string[] RoomWithChildren(string roomId)
		{
			lock (this)
			{
				XElement room = Need(roomId, "room");
				List<string> records = new List<string> { Encode(room) };
				foreach (XElement item in room.Elements("item"))
				{
					AddItemRecords(item, records);
				}
				foreach (XElement floor in room.Elements("floor"))
				{
					records.Add(Encode(floor));
					AddDetailRecords(floor, records);
					foreach (XElement item in floor.Elements("item"))
					{
						AddItemRecords(item, records);
					}
				}
				return Counted(records);
			}
		}

		private void AddItemRecords(XElement item, List<string> records)
		{
			records.Add(Encode(item));
			AddDetailRecords(item, records);
			records.AddRange(Cables().Where(c => A(c, "consumer") == A(item, "id")).Select(CableEnc));
			foreach (XElement blade in item.Elements("item"))
			{
				records.Add(Encode(blade));
				AddDetailRecords(blade, records);
			}
		}

		private void AddDetailRecords(XElement e, List<string> records)
		{
			records.AddRange(e.Elements("property").Select(PropertyEnc));
			records.AddRange(e.Elements("tagref").Select(r => Tag(A(r, "id"))).Where(t => t != null).Select(TagEnc));
			records.AddRange(e.Elements("route").Select(r => Enc(r, "N", "port", "type", "route")));
			records.AddRange(m_data.Elements("device").Where(d => A(d, "id") == A(e, "deviceId") && A(d, "id") != "").Select(DeviceEnc));
		}

		public string[] TagCatalog()
		{
			lock (this)
			{
				return Counted(m_data.Element("tags").Descendants().Select(TagEnc));
			}
		}

		public string[] ProductCatalog()
		{
			lock (this)
			{
				return Counted(m_data.Element("catalog").Descendants().Where(e => e.Name == "category" || e.Name == "product").Select(CatalogEnc));
			}
		}

		private static string[] Counted(IEnumerable<string> records)
		{
			List<string> list = records.ToList();
			list.Insert(0, list.Count.ToString(CultureInfo.InvariantCulture));
			return list.ToArray();
		}

		public WorkOrderStream WorkOrdersWithTasks(IFilterData filter)
		{
			lock (this)
			{
				WorkOrderStream stream = new WorkOrderStream();
				stream.workOrders = FilteredWorkOrders(filter).Select(w =>
				{
					WorkOrderWithTasks workOrder = Fill(new WorkOrderWithTasks(), w);
					workOrder.tasks = w.Elements("task").Select(TaskVO).ToArray();
					return workOrder;
				}).ToArray();
				stream.workOrderCount = stream.workOrders.Length;
				return stream;
			}
		}

		public string DeviceLaunchPage(string clientId, string ip)
		{
			lock (this)
			{
				if (clientId == null || !m_deviceClients.ContainsKey(clientId))
				{
					return null;
				}
				XElement device = m_data.Elements("device").FirstOrDefault(d => A(d, "ip") == ip);
				return device == null ? null : "<html><body><h1>" + A(device, "name") + "</h1><p>" + A(device, "hostName") + " (" + ip + "), "
					+ A(device, "model") + ", " + A(device, "serial") + "</p></body></html>";
			}
		}
		#endregion

		#region changes
		private void Set(XElement e, string name, string value)
		{
			e.SetAttributeValue(name, value ?? "");
		}

		/// <summary>
		/// Puts the item into the destination: a room keeps no position, an enclosure takes slot and
		/// bay, a rack takes mount position and bottom unit.
		/// </summary>
		private void Place(XElement item, XElement destination, string position, int unit)
		{
			if (destination.Name == "room")
			{
				Set(item, Kind(item) == "BL" ? "slot" : "mount", Kind(item) == "BL" ? "" : "N");
				Set(item, Kind(item) == "BL" ? "bay" : "bottomU", Kind(item) == "BL" ? "" : "0");
			}
			else
			{
				Set(item, Kind(item) == "BL" ? "slot" : "mount", position);
				Set(item, Kind(item) == "BL" ? "bay" : "bottomU", unit.ToString(CultureInfo.InvariantCulture));
			}
			destination.Add(item);
			Added(destination, Encode(item));
		}

		private XElement Destination(XElement item, string destinationId)
		{
			return Kind(item) == "BL" ? Need(destinationId, "room", "BE") : Need(destinationId, "room", "floor");
		}

		private void Remove(XElement item, bool withCables)
		{
			XElement parent = item.Parent;
			string encoding = Encode(item);
			item.Remove();
			Removed(parent, encoding);
			if (withCables)
			{
				foreach (XElement cable in Cables().Where(c => item.DescendantsAndSelf().Any(i => A(i, "id") == A(c, "distributor") || A(i, "id") == A(c, "consumer"))).ToList())
				{
					Disconnect(cable);
				}
			}
		}

		private void Disconnect(XElement cable)
		{
			cable.Remove();
			XElement distributor = Node(A(cable, "distributor"));
			XElement consumer = Node(A(cable, "consumer"));
			if (distributor != null && consumer != null)
			{
				Removed(distributor, Encode(consumer), CableEnc(cable));
			}
		}

		private string Connect(string distributorId, string consumerId, string phase, string cableId)
		{
			XElement distributor = Need(distributorId, "R", "BE");
			XElement consumer = Need(consumerId, "R", "BE");
			XElement cable = new XElement("cable", new XAttribute("id", cableId), new XAttribute("phase", phase),
				new XAttribute("distributor", A(distributor, "id")), new XAttribute("consumer", A(consumer, "id")));
			m_data.Add(cable);
			Added(distributor, Encode(consumer), CableEnc(cable));
			return CableEnc(cable);
		}

		/// <summary>
		/// Carries out the pending change of the equipment; a move puts the original in its destination
		/// copy's place, and that pair of identifiers is returned as "old;new".
		/// </summary>
		private string[] Execute(XElement item)
		{
			switch (A(item, "stage"))
			{
				case "A":
					Set(item, "stage", "E");
					Updated(item);
					return new string[0];
				case "R":
					Remove(item, true);
					return new string[0];
				case "S":
				case "D":
					XElement other = Need(A(item, "linked"));
					XElement source = A(item, "stage") == "S" ? item : other;
					XElement destination = source == item ? other : item;
					string pair = A(destination, "id") + ";" + A(source, "id");
					Remove(source, false);
					XElement parent = destination.Parent;
					Remove(destination, false);
					// the moved equipment keeps what it had; the placeholder only gives the place
					foreach (string place in new[] { "mount", "bottomU", "bay", "slot" }.Where(n => destination.Attribute(n) != null))
					{
						Set(source, place, A(destination, place));
					}
					Set(source, "stage", "E");
					Set(source, "linked", "");
					Set(source, "linkedLocation", "");
					parent.Add(source);
					Added(parent, Encode(source));
					return new[] { pair };
				default:
					throw new InvalidOperationException("no planned change for " + A(item, "label"));
			}
		}

		private void Cancel(XElement item)
		{
			switch (A(item, "stage"))
			{
				case "A":
					Remove(item, true);
					break;
				case "R":
					Set(item, "stage", "E");
					Updated(item);
					break;
				case "S":
				case "D":
					XElement other = Need(A(item, "linked"));
					XElement source = A(item, "stage") == "S" ? item : other;
					Remove(source == item ? other : item, true);
					Set(source, "stage", "E");
					Set(source, "linked", "");
					Set(source, "linkedLocation", "");
					Updated(source);
					break;
				default:
					throw new InvalidOperationException("no planned change for " + A(item, "label"));
			}
		}

		/// <summary>
		/// A task set to completed carries out its change, one set to canceled cancels it.
		/// </summary>
		private string[] ApplyTask(XElement task, int status)
		{
			string type = A(task, "type");
			if (type == "WorkOrderConnectCableTask" && status == 2 && ById(Cables(), A(task, "cableUUID")) == null)
			{
				Connect(A(task, "cableSourceItemUUID"), A(task, "cableDestinationItemUUID"), PhaseCode(A(task, "powerPhase")), A(task, "cableUUID"));
			}
			XElement cable = ById(Cables(), A(task, "cableUUID"));
			if (type == "WorkOrderDisconnectCableTask" && status == 2 && cable != null)
			{
				Disconnect(cable);
			}
			XElement item = Node(A(task, type == "WorkOrderAddTask" ? "newItemUUID" : type == "WorkOrderRemoveTask" ? "removeItemUUID" : "destinationItemUUID"), "R", "BE", "BL");
			if (item == null || A(item, "stage") == "E" || A(item, "stage") == "N")
			{
				return new string[0];
			}
			if (status == 3)
			{
				Cancel(item);
			}
			return status == 2 ? Execute(item) : new string[0];
		}

		private static string PhaseCode(string phase)
		{
			return Array.IndexOf(new[] { "L1", "L2", "L3", "L1_L2", "L1_L3", "L2_L3", "L1_L2_L3" }, phase).ToString(CultureInfo.InvariantCulture);
		}
		#endregion

		#region console
		/// <summary>
		/// "alarm &lt;equipment name or barcode&gt; &lt;text&gt;" raises an alarm, "resolve &lt;id&gt;" resolves one.
		/// </summary>
		public string Command(string line)
		{
			lock (this)
			{
				string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				long now = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
				if (words.Length >= 2 && words[0] == "alarm")
				{
					for (int count = words.Length - 1; count >= 1; count--)
					{
						string name = string.Join(" ", words, 1, count);
						XElement item = Nodes().FirstOrDefault(e => e.Name != "room" && (A(e, "label") == name || A(e, "barcode") == name));
						if (item != null)
						{
							string id = "A-" + (m_data.Elements("alarm").Count() + 1).ToString(CultureInfo.InvariantCulture);
							int type = Array.IndexOf(new[] { "BE", "R", "floor" }, Kind(item));
							XElement alarm = new XElement("alarm", new XAttribute("alarmId", id), new XAttribute("alarmState", 0), new XAttribute("alarmSeverity", 2),
								new XAttribute("activeTime", now), new XAttribute("description", string.Join(" ", words, count + 1, words.Length - count - 1)),
								new XAttribute("recommendedAction", ""), new XAttribute("sensorID", ""), new XAttribute("deviceId", A(item, "deviceId")),
								new XAttribute("equipmentIdType", type < 0 ? 3 : type), new XAttribute("equipmentId", A(item, "id")));
							m_data.Add(alarm);
							Publish(new CreateEvent { valueObject = AlarmVO(alarm) });
							return "raised " + id;
						}
					}
					return "no equipment named " + string.Join(" ", words, 1, words.Length - 1);
				}
				XElement resolved = words.Length == 2 && words[0] == "resolve" ? ById(m_data.Elements("alarm"), words[1], "alarmId") : null;
				if (resolved != null && A(resolved, "alarmState") == "0")
				{
					Set(resolved, "alarmState", "1");
					Set(resolved, "resolvedTime", now.ToString(CultureInfo.InvariantCulture));
					// a resolved alarm leaves the active ones: the client applies its final state, then drops it
					Publish(new DeleteEvent { valueObject = AlarmVO(resolved) });
					return "resolved " + words[1];
				}
				return "commands: alarm <equipment name or barcode> <text> | resolve <alarm id> | quit";
			}
		}
		#endregion

		/// <summary>
		/// Runs a web-service operation for the given user; an exception becomes a SOAP fault.
		/// </summary>
		public object Call(string service, string operation, object[] a, string userName)
		{
			lock (this)
			{
				string s0 = a.Length > 0 ? a[0] as string : null;
				string s1 = a.Length > 1 ? a[1] as string : null;
				string s2 = a.Length > 2 ? a[2] as string : null;
				XElement user = m_data.Elements("user").FirstOrDefault(u => A(u, "name") == userName);
				bool write = operation.StartsWith("update") || operation.StartsWith("delete") || operation.StartsWith("move") || operation.StartsWith("add")
					|| operation.StartsWith("remove") || operation.StartsWith("connect") || operation.StartsWith("disconnect") || operation.EndsWith("PlannedChange");
				if (write && A(user, "permission") != "PERM_SMA_READWRITE")
				{
					throw new UnauthorizedAccessException("user " + userName + " may not change data");
				}
				XElement e;
				switch (operation)
				{
					// LoginService, ProductServicesWebService
					case "loginUser":
						e = User(s0, s1);
						return e == null ? null : new User { roles = new[] { new Role { permissions = new[] { new Permission { name = A(e, "permission") } } } } };
					case "getInstalledModules":
						return m_data.Elements("module").Select(m => new WebService.Module { name = A(m, "name"), version = A(m, "version") }).ToArray();

					// CoreEditorService reads
					case "getAllRooms":
						return m_data.Elements("room").Select(Encode).ToArray();
					case "getAllFloorEquipmentInContainer":
						return Children(s0, Encode, "floor");
					case "getAllEquipmentInContainer":
						return Children(s0, Encode, "item");
					case "getAllBladeEnclosuresInContainer":
						return Children(s0, Encode, "BE");
					case "getAllCustomPropertiesInContainer":
						return Children(s0, PropertyEnc, "property");
					case "getAllEquipmentKeywordsInContainer":
						return Children(s0, r => TagEnc(Tag(A(r, "id"))), "tagref");
					case "getConnectorRoutes":
						return Children(s0, r => Enc(r, "N", "port", "type", "route"), "route");
					case "getAllCatalogKeywordsInCategory":
						e = string.IsNullOrEmpty(s0) ? m_data.Element("tags") : Tag(s0);
						return e == null ? new string[0] : e.Elements().Select(TagEnc).ToArray();
					case "getAllConnectedInRackPowerCables":
						return Cables().Where(c => string.Equals(A(c, "distributor"), s0, StringComparison.OrdinalIgnoreCase) || string.Equals(A(c, "consumer"), s0, StringComparison.OrdinalIgnoreCase)).Select(CableEnc).ToArray();
					case "getAllCatalogEntitiesInCategory":
						e = string.IsNullOrEmpty(s0) ? m_data.Element("catalog") : m_data.Element("catalog").Descendants("category").FirstOrDefault(c => CategoryPath(c) == s0);
						return e == null ? new string[0] : e.Elements().Select(CatalogEnc).ToArray();
					case "getFilteredCatalogItems":
						return m_data.Element("catalog").Descendants("product").Where(p => new[] { "model", "manufacturer", "partNumber" }
							.Any(n => A(p, n).IndexOf(s0 ?? "", StringComparison.OrdinalIgnoreCase) != -1)).Select(CatalogEnc).ToArray();
					case "getSelectedCatalogItems":
						return m_data.Element("catalog").Descendants("product").Where(p => ((string[])a[0] ?? new string[0]).Contains(A(p, "id"), StringComparer.OrdinalIgnoreCase)).Select(CatalogEnc).ToArray();
					case "getFloorEquipment":
						return EncodeOrNull(Node(s0, "floor"));
					case "getRackEquipment":
						return EncodeOrNull(Node(s0, "R", "BE"));
					case "getBlade":
						return EncodeOrNull(Node(s0, "BL"));
					case "getDevice":
						e = ById(m_data.Elements("device"), s0);
						return e == null ? null : DeviceEnc(e);
					case "getParentRoom":
						e = Node(s0);
						return e == null ? null : EncodeOrNull(e.Ancestors("room").FirstOrDefault());
					case "getParentFloorEquipment":
						e = Node(s0);
						return e == null ? null : EncodeOrNull(e.Ancestors("floor").FirstOrDefault());
					case "getParentBladeEnclosure":
						e = Node(s0, "BL");
						return e == null || Kind(e.Parent) != "BE" ? null : Encode(e.Parent);
					case "getRackEquipmentByBarcode":
						return ByBarcode(s0, "R", "BE");
					case "getFloorEquipmentByBarcode":
						return ByBarcode(s0, "floor");
					case "getBladeByBarcode":
						return ByBarcode(s0, "BL");

					// CoreEditorService writes
					case "updateFloorEquipment":
					case "updateBlade":
					case "updateRackEquipment":
						e = operation == "updateFloorEquipment" ? Need(s0, "floor") : operation == "updateBlade" ? Need(s0, "BL") : Need(s0, "R", "BE");
						Set(e, "label", s1);
						Set(e, "barcode", s2);
						if (operation == "updateRackEquipment")
						{
							Set(e, "redundancy", (string)a[3]);
							if (a[4] != null)
							{
								Set(e, "uHeight", ((int)a[4]).ToString(CultureInfo.InvariantCulture));
							}
						}
						Updated(e);
						return null;
					case "deleteRackEquipment":
					case "deleteBlade":
						Remove(operation == "deleteBlade" ? Need(s0, "BL") : Need(s0, "R", "BE"), true);
						return null;
					case "moveRackEquipment":
					case "moveBlade":
						e = operation == "moveBlade" ? Need(s0, "BL") : Need(s0, "R", "BE");
						XElement destination = Destination(e, s1);
						Remove(e, false);
						Place(e, destination, s2, (int)a[3]);
						return null;
					case "addRackEquipment":
					case "addBlade":
						XElement product = ById(m_data.Element("catalog").Descendants("product"), s0, "itemId");
						if (product == null || (ItemKind(A(product, "code")) == "BL") != (operation == "addBlade"))
						{
							throw new ArgumentException("no catalog item " + s0);
						}
						e = new XElement("item", new XAttribute("kind", ItemKind(A(product, "code"))), new XAttribute("id", Guid.NewGuid().ToString()),
							new XAttribute("stage", "E"), new XAttribute("phases", "1"), s_copied.Where(n => product.Attribute(n) != null).Select(n => new XAttribute(product.Attribute(n))));
						Place(e, Destination(e, s1), s2, (int)a[3]);
						return Encode(e);
					case "addCustomProperties":
						e = Need(s0);
						foreach (string[] pair in (string[][])a[1] ?? new string[0][])
						{
							XElement old = e.Elements("property").FirstOrDefault(p => A(p, "name") == pair[0]);
							if (old != null)
							{
								old.Remove();
								Removed(e, PropertyEnc(old));
							}
							XElement property = new XElement("property", new XAttribute("name", pair[0]), new XAttribute("value", pair[1] ?? ""));
							e.Add(property);
							Added(e, PropertyEnc(property));
						}
						return null;
					case "deleteCustomProperties":
						e = Need(s0);
						foreach (XElement property in e.Elements("property").Where(p => ((string[])a[1] ?? new string[0]).Contains(A(p, "name"))).ToList())
						{
							property.Remove();
							Removed(e, PropertyEnc(property));
						}
						return null;
					case "addKeywordRelation":
					case "removeKeywordRelation":
						e = Need(s0);
						XElement tag = Tag(s1);
						if (tag == null)
						{
							throw new ArgumentException("no tag " + s1);
						}
						XElement relation = ById(e.Elements("tagref"), A(tag, "id"));
						if (operation == "addKeywordRelation" && relation == null)
						{
							e.Add(new XElement("tagref", new XAttribute("id", A(tag, "id"))));
							Added(e, TagEnc(tag));
						}
						else if (operation == "removeKeywordRelation" && relation != null)
						{
							relation.Remove();
							Removed(e, TagEnc(tag));
						}
						return null;
					case "connectRackEquipmentPowerCable":
						return Connect(s0, s1, s2, Guid.NewGuid().ToString());
					case "disconnectRackEquipmentPowerCable":
						e = ById(Cables(), s0);
						if (e == null)
						{
							throw new ArgumentException("no cable " + s0);
						}
						Disconnect(e);
						return null;

					// WorkOrderService, WorkOrderTaskService
					case "getFilteredWorkOrders":
						return FilteredWorkOrders((IFilterData)a[0] ?? new IFilterData()).Select(WorkOrderVO).ToArray();
					case "getWorkOrderTasks":
						e = ById(m_data.Elements("workorder"), ((WebService.WorkOrder)a[0]).guid, "guid");
						return e == null ? new WorkOrderTask[0] : e.Elements("task").Select(TaskVO).ToArray();
					case "updateWorkOrder":
						WebService.WorkOrder workOrder = (WebService.WorkOrder)a[0];
						e = ById(m_data.Elements("workorder"), workOrder.guid, "guid") ?? throw new ArgumentException("no work order " + workOrder.guid);
						if (workOrder.comment != null)
						{
							Set(e, "comment", workOrder.comment);
						}
						if (workOrder.status != null)
						{
							Set(e, "status", workOrder.status.Value.ToString(CultureInfo.InvariantCulture));
						}
						Publish(new UpdateEvent { valueObject = WorkOrderVO(e) });
						return null;
					case "updateWorkOrderTaskGetGuidAssignment":
						WorkOrderTask task = (WorkOrderTask)a[0];
						e = ById(m_data.Elements("workorder").Elements("task"), task.guid, "guid") ?? throw new ArgumentException("no task " + task.guid);
						string[] pairs = task.status != null ? ApplyTask(e, task.status.Value) : new string[0];
						if (task.status != null)
						{
							Set(e, "status", task.status.Value.ToString(CultureInfo.InvariantCulture));
						}
						Publish(new UpdateEvent { valueObject = TaskVO(e) });
						return pairs;
					case "executePlannedChange":
						return Execute(Need(s0, "R", "BE", "BL"));
					case "cancelPlannedChange":
						Cancel(Need(s0, "R", "BE", "BL"));
						return null;

					// AlarmHandheldService
					case "getAllActiveAlarms":
						return m_data.Elements("alarm").Where(l => A(l, "alarmState") == "0").Select(AlarmVO).ToArray();

					// DeviceLaunchWebService, EventWebService
					case "registerClient":
						string clientId = Guid.NewGuid().ToString();
						if (service == "DeviceLaunchWebService")
						{
							m_deviceClients[clientId] = DateTime.UtcNow.AddMinutes(30);
							return new ClientId { clientId = clientId };
						}
						m_eventClients[clientId] = new HashSet<string>();
						m_eventQueues[clientId] = new List<WebEvent>();
						return clientId;
					case "refreshClientId":
					case "getLinkForDeviceIp":
						string deviceClient = ((ClientId)a[0] ?? new ClientId()).clientId;
						DateTime expiry;
						if (deviceClient == null || !m_deviceClients.TryGetValue(deviceClient, out expiry) || expiry < DateTime.UtcNow)
						{
							throw new ArgumentException("unknown or expired client " + deviceClient);
						}
						m_deviceClients[deviceClient] = DateTime.UtcNow.AddMinutes(30);
						return operation == "refreshClientId" ? null : ((bool)a[3] ? "https://" : "http://") + s1 + ":" + ((int)a[2]).ToString(CultureInfo.InvariantCulture)
							+ "/devicelaunch?client=" + deviceClient + "&ip=" + Uri.EscapeDataString((string)a[4] ?? "");
					case "registerModelChanges1":
						EventClient(s0).UnionWith(((ModelChangeEventRegistrationVO[])a[1] ?? new ModelChangeEventRegistrationVO[0]).Select(Key));
						return null;
					case "unregisterModelChanges1":
						EventClient(s0).ExceptWith(((ModelChangeEventRegistrationVO[])a[1] ?? new ModelChangeEventRegistrationVO[0]).Select(Key));
						return null;
					case "getOrWaitforNewEvents":
						return WaitForEvents(s0, (int)a[1]);
					case "unregisterClient":
						EventClient(s0);
						m_eventClients.Remove(s0);
						m_eventQueues.Remove(s0);
						Monitor.PulseAll(this);
						return null;
					default:
						throw new NotSupportedException("unknown operation " + operation);
				}
			}
		}
	}

	/// <summary>
	/// The work-order stream: the work orders the filter lets through, each with its tasks.
	/// </summary>
	[XmlRoot("workOrders")]
	public class WorkOrderStream
	{
		public int workOrderCount;
		[XmlElement("WorkOrder")]
		public WorkOrderWithTasks[] workOrders;
	}

	public class WorkOrderWithTasks : WebService.WorkOrder
	{
		[XmlArrayItem("WorkOrderTask")]
		public WorkOrderTask[] tasks;
	}
}
