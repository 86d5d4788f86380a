/*
 * Represents one task of a work order, keyed by a Guid. It holds type, order number, status, item
 * name, source and destination locations and Guids, power phase and text. UpdateTask asks
 * DataSource to change the status but does not change the local field; new values arrive through
 * Updated, which copies every field from an instance with the same Guid and fires OnUpdated. Each
 * lookup helper fetches equipment from DataSource and registers a non-null result in
 * IdentifiableRegistryCache. AddedToWorkOrder and RemovedFromWorkOrder, called by events such as
 * WorkOrderTaskAddedEvent, register the work order and fire their signals.
 */
using System;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
	public class WorkOrderTask : Identifiable<Guid>
	{
		private WorkOrderTaskType m_taskType;
		private int m_orderNumber;
		private WorkOrderTaskStatus m_status;
		private string m_itemName;
		private string m_sourceItemLocation;
		private Guid m_sourceItemIdentifier;
		private string m_destinationItemLocation;
		private Guid m_destinationItemIdentifier;
		private PowerPhase m_powerPhase;
		private string m_text;

		/// <summary>
		/// These signals stay null until their getters are first read, and firing is skipped while
		/// they are null.
		/// </summary>
		private Signal<WorkOrder> m_onAddedToWorkOrder;
		private Signal<WorkOrder> m_onRemovedFromWorkOrder;
		private Signal<WorkOrderTask> m_onUpdated;

		public WorkOrderTask(Guid identifier, WorkOrderTaskType taskType, int orderNumber, WorkOrderTaskStatus status, string itemName, string sourceItemLocation, Guid sourceItemIdentifier, string destinationItemLocation, Guid destinationItemIdentifier, PowerPhase powerPhase, string text)
			: base(identifier)
		{
			m_taskType = taskType;
			m_orderNumber = orderNumber;
			m_status = status;
			m_itemName = itemName;
			m_sourceItemLocation = sourceItemLocation;
			m_sourceItemIdentifier = sourceItemIdentifier;
			m_destinationItemLocation = destinationItemLocation;
			m_destinationItemIdentifier = destinationItemIdentifier;
			m_powerPhase = powerPhase;
			m_text = text;
		}

		public WorkOrderTaskType TaskType
		{
			get { return m_taskType; }
		}

		public int OrderNumber
		{
			get { return m_orderNumber; }
		}

		public WorkOrderTaskStatus Status
		{
			get { return m_status; }
		}

		/// <summary>
		/// Only Text maps null to ""; the other string getters return null as stored.
		/// </summary>
		public string ItemName
		{
			get { return m_itemName; }
		}

		public string SourceItemLocation
		{
			get { return m_sourceItemLocation; }
		}

		public Guid SourceItemIdentifier
		{
			get { return m_sourceItemIdentifier; }
		}

		public string DestinationItemLocation
		{
			get	{ return m_destinationItemLocation; }
		}

		public Guid DestinationItemIdentifier
		{
			get { return m_destinationItemIdentifier; }
		}

		public PowerPhase PowerPhase
		{
			get { return m_powerPhase; }
		}

		public string Text
		{
			get { return m_text == null ? "" : m_text; }
		}

		public Signal<WorkOrder> OnAddedToWorkOrder
		{
			get
			{
				if (m_onAddedToWorkOrder == null)
				{
					m_onAddedToWorkOrder = new Signal<WorkOrder>();
				}

				return m_onAddedToWorkOrder;
			}
		}

		public Signal<WorkOrder> OnRemovedFromWorkOrder
		{
			get
			{
				if (m_onRemovedFromWorkOrder == null)
				{
					m_onRemovedFromWorkOrder = new Signal<WorkOrder>();
				}

				return m_onRemovedFromWorkOrder;
			}
		}

		public Signal<WorkOrderTask> OnUpdated
		{
			get
			{
				if (m_onUpdated == null)
				{
					m_onUpdated = new Signal<WorkOrderTask>();
				}

				return m_onUpdated;
			}
		}

		/// <summary>
		/// Returns false without contacting DataSource when the task is already Completed or
		/// Canceled. Otherwise it returns true after the call, and m_status keeps its old value.
		/// </summary>
		public bool UpdateTask(WorkOrderTaskStatus status)
		{
			if ((m_status != WorkOrderTaskStatus.Completed) && (m_status != WorkOrderTaskStatus.Canceled))
			{
				DataSource.UpdateWorkOrderTask(this, status);
				
				return true;
			}

			return false;
		}

		/// <summary>
		/// Looks up whatever Guid is passed in; m_destinationItemIdentifier is not used. A null
		/// result is returned without being registered.
		/// </summary>
		public RackEquipment GetRackEquipment(Guid destinationItemIdentifier)
		{
            RackEquipment item = DataSource.GetRackEquipment(destinationItemIdentifier);
			if (item != null)
			{
				IdentifiableRegistryCache.Add(item);
			}
			return item;
		}

		/// <summary>
		/// Asks DataSource for the blade enclosure holding the item and registers it when one is
		/// found.
		/// </summary>
		public RackEquipment GetParentRackEquipmentContainer(RackEquipmentContainerItem item)
		{
			RackEquipment parentContainer = DataSource.GetParentBladeEnclosure(item);
			if (parentContainer != null)
			{
				IdentifiableRegistryCache.Add(parentContainer);
			}
			return parentContainer;
		}

		public RackEquipmentContainerItem GetRackEquipmentContainerItem(Guid destinationItemIdentifier)
		{
			RackEquipmentContainerItem item = DataSource.GetRackEquipmentContainerItem(destinationItemIdentifier);
			if (item != null)
			{
				IdentifiableRegistryCache.Add(item);
			}
			return item;
		}

		internal void AddedToWorkOrder(WorkOrder workOrder)
		{
			IdentifiableRegistryCache.Add(workOrder);

			if (m_onAddedToWorkOrder != null)
			{
				m_onAddedToWorkOrder.Fire(workOrder);
			}
		}

		internal void RemovedFromWorkOrder(WorkOrder workOrder)
		{
			// Removal also adds the work order to the registry before the signal fires.
			IdentifiableRegistryCache.Add(workOrder);

			if (m_onRemovedFromWorkOrder != null)
			{
				m_onRemovedFromWorkOrder.Fire(workOrder);
			}
		}

		/// <summary>
		/// Nothing changes unless the Guids match. Text is copied through its getter, so a null
		/// text on the source is stored as "".
		/// </summary>
		internal void Updated(WorkOrderTask task)
		{
			if (this.Identifier == task.Identifier)
			{
				m_taskType = task.TaskType;
				m_orderNumber = task.OrderNumber;
				m_status = task.Status;
				m_itemName = task.ItemName;
				m_sourceItemLocation = task.SourceItemLocation;
				m_sourceItemIdentifier = task.SourceItemIdentifier;
				m_destinationItemLocation = task.DestinationItemLocation;
				m_destinationItemIdentifier = task.DestinationItemIdentifier;
				m_powerPhase = task.PowerPhase;
				m_text = task.Text;

				if (m_onUpdated != null)
				{
					m_onUpdated.Fire(this);
				}				
			}
		}
	}
}
