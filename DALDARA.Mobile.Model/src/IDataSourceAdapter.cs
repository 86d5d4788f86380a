using System;
using System.Collections.Generic;

namespace DALDARA.Mobile.Model
{
    /// <summary>
    /// Provides a means to acquire, change and maintain data from a physical repository.
    /// </summary>
    public interface IDataSourceAdapter
    {
        /// <summary>
        /// Authenticate user with DMS application server.
        /// </summary>
        /// <param name="logOnIdentity">User credential to be verified with DMS server.</param>
        /// <returns>Cached data information is available.</returns>
        LogOnResult LogOn(LogOnIdentity logOnIdentity);

        /// <summary>
        /// Unauthenticate user.
        /// </summary>
        void LogOff();

        /// <summary>
        /// Request work orders.
        /// </summary>
        /// <param name="workOrderFilter">Working order search criteria.</param>
        /// <param name="workOrders">Working orders.</param>
        void GetFilteredWorkOrders(WorkOrderFilter workOrderFilter, ICollection<WorkOrder> workOrders);

        /// <summary>
        /// Request work order tasks.
        /// </summary>
        /// <param name="workOrder">Parent working order.</param>
        /// <param name="tasks">Working order tasks.</param>
        void GetWorkOrderTasks(WorkOrder workOrder, ICollection<WorkOrderTask> tasks);

        /// <summary>
        /// Update working order task.
        /// </summary>
        /// <param name="workOrderTask">Working order task instance.</param>
        /// <param name="status">Working order task status.</param>
        void UpdateWorkOrderTask(WorkOrderTask workOrderTask, WorkOrderTaskStatus status);

        /// <summary>
        /// Update working order.
        /// </summary>
        /// <param name="workOrder">Working order instance.</param>
        /// <param name="comment">Comment added by the user.</param>
        /// <param name="status">Working order status.</param>
        void UpdateWorkOrder(WorkOrder workOrder, string comment, WorkOrderStatus status);

        /// <summary>
        /// Request rooms.
        /// </summary>
        /// <param name="rooms">Rooms available for a specific acting user role.</param>
        void GetRooms(ICollection<Room> rooms);

        /// <summary>
        /// Get floor equipments in a room.
        /// </summary>
        /// <param name="room">Parent room.</param>
        /// <param name="floorEquipment">Floor equipments.</param>
        void GetFloorEquipment(Room room, ICollection<FloorEquipment> floorEquipment);

        /// <summary>
        /// Get specific floor equipment.
        /// </summary>
        /// <param name="identifier">Floor equipment identifier.</param>
        /// <returns>Floor equipment instance.</returns>
        /// <exception cref="ArgumentOutOfRangeException" />
        /// <exception cref="ApplicationException" />
        FloorEquipment GetFloorEquipment(Guid identifier);

        /// <summary>
        /// Update floor equipment details.
        /// </summary>
        /// <param name="floorEquipment">Floor equipment instance.</param>
        /// <param name="label">Label</param>
        /// <param name="barcode">Barcode</param>
        void UpdateFloorEquipment(FloorEquipment floorEquipment, string label, string barcode);

        /// <summary>
        /// Get rack equipments in the room.
        /// </summary>
        /// <param name="room">Parent room.</param>
        /// <param name="rackEquipment">Rack equipments.</param>
        void GetRackEquipment(Room room, ICollection<RackEquipment> rackEquipment);

        /// <summary>
        /// Get rack equipments in the floor equipments.
        /// </summary>
        /// <param name="floorEquipment">Parent floor equipment.</param>
        /// <param name="rackEquipment">Rack equipments.</param>
        void GetRackEquipment(FloorEquipment floorEquipment, ICollection<RackEquipment> rackEquipment);

        /// <summary>
        /// Get specific rack equipment.
        /// </summary>
        /// <param name="identifier">Rack equipment identifier.</param>
        /// <returns>Rack equipment instance.</returns>
        /// <exception cref="ArgumentOutOfRangeException" />
        /// <exception cref="ApplicationException" />
        RackEquipment GetRackEquipment(Guid identifier);

        /// <summary>
        /// Update rack equipment details.
        /// </summary>
        /// <param name="rackEquipment">Rack equipment instance.</param>
        /// <param name="label">Label</param>
        /// <param name="barcode">Barcode</param>
        /// <param name="powerRedundancy">Power redundancy value</param>
        /// <param name="uHeight">Unit U-Height</param>
        void UpdateRackEquipment(RackEquipment rackEquipment,
            string label, string barcode, PowerRedundancy powerRedundancy, int uHeight);

        /// <summary>
        /// Get rack equipment containers in the floor equipments.
        /// </summary>
        /// <param name="floorEquipment">Parent floor equipment.</param>
        /// <param name="rackEquipmentContainer">Rack equipment containers.</param>
        void GetRackEquipmentContainer(FloorEquipment floorEquipment, ICollection<RackEquipment> rackEquipmentContainer);

        /// <summary>
        /// Get rack equipment containers in the room.
        /// </summary>
        /// <param name="room">Parent room.</param>
        /// <param name="rackEquipmentContainer">Rack equipment containers.</param>
        void GetRackEquipmentContainer(Room room, ICollection<RackEquipment> rackEquipmentContainer);

        /// <summary>
        /// Get rack equipment container items in a rack equipment container.
        /// </summary>
        /// <param name="rackEquipmentContainer">Rack Equipment Container.</param>
        /// <param name="bladeEquipment">Rack Equipment container items.</param>
        void GetRackEquipmentContainerItem(RackEquipment rackEquipmentContainer,
            ICollection<RackEquipmentContainerItem> bladeEquipment);

        /// <summary>
        /// Get rack equipment container items in the room.
        /// </summary>
        /// <param name="room">Room.</param>
        /// <param name="containerItem">Rack Equipment container items.</param>
        void GetRackEquipmentContainerItem(Room room, ICollection<RackEquipmentContainerItem> containerItem);

        /// <summary>
        /// Get rack equipment container item instance.
        /// </summary>
        /// <param name="bladeId">Blade identifier.</param>
        /// <returns>Blade instance.</returns>
        RackEquipmentContainerItem GetRackEquipmentContainerItem(Guid bladeId);

        /// <summary>
        /// Delete blade from the rack equipment container.
        /// </summary>
        /// <param name="rackEquipmentContainerItem">Rack Equipment container item to be deleted.</param>
        void DeleteRackEquipmentContainerItem(RackEquipmentContainerItem rackEquipmentContainerItem);

        /// <summary>
        /// Update rack equipment container details.
        /// </summary>
        /// <param name="rackEquipment">Rack equipment container to be updated.</param>
        /// <param name="label">Label.</param>
        /// <param name="barcode">Barcode.</param>
        void UpdateRackEquipmentContainer(RackEquipment rackEquipment, string label, string barcode);

        /// <summary>
        /// Delete blade enclosure from the floor.
        /// </summary>
        /// <param name="rackEquipment">Rack equipment container to be deleted.</param>
        void DeleteRackEquipmentContainer(RackEquipment rackEquipment);

        /// <summary>
        /// Get parent room of the floor equipment.
        /// </summary>
        /// <param name="floorEquipment">Child floor equipment.</param>
        /// <returns>Parent room.</returns>
        /// <exception cref="ArgumentNullException" />
        Room GetParentRoom(FloorEquipment floorEquipment);

        /// <summary>
        /// Get parent floor equipment of the rack equipment.
        /// </summary>
        /// <param name="rackEquipment">Child rack equipment.</param>
        /// <returns>Parent floor equipment.</returns>
        /// <exception cref="ArgumentNullException" />
        FloorEquipment GetParentFloorEquipment(RackEquipment rackEquipment);

        /// <summary>
        /// Get parent room of the rack equipment.
        /// </summary>
        /// <param name="rackEquipment">Child rack equipment.</param>
        /// <returns>Parent room.</returns>
        /// <exception cref="ArgumentNullException" />
        Room GetParentRoom(RackEquipment rackEquipment);

        /// <summary>
        /// Delete rack equipment from the floor.
        /// </summary>
        /// <param name="equipment">Rack equipment to be deleted.</param>
        void DeleteRackEquipment(RackEquipment equipment);

        /// <summary>
        /// Execute pending qualified equipment change.
        /// </summary>
        /// <param name="equipment">Active equipment.</param>
        void ExecuteChange(Equipment equipment);

        /// <summary>
        /// Cancel pending qualified change.
        /// </summary>
        /// <param name="equipment">Active equipment.</param>
        void CancelChange(Equipment equipment);

        /// <summary>
        /// Move rack equipment to other floor.
        /// </summary>
        /// <param name="rackEquipment">Active rack equipment.</param>
        /// <param name="destinationRoom">Destination room.</param>
        void MoveEquipment(Equipment rackEquipment, Room destinationRoom);

        /// <summary>
        /// Moves rack equipment to a different equipment with appropriate orientation and position.
        /// </summary>
        /// <param name="rackEquipment">Active rack equipment.</param>
        /// <param name="destinationFloorEquipment">Destination floor equipment.</param>
        /// <param name="rackMountPosition">Rack equipment orientation.</param>
        /// <param name="bottomUPosition">Lower U-position.</param>
        void MoveEquipment(RackEquipment rackEquipment, FloorEquipment destinationFloorEquipment,
            RackMountPosition rackMountPosition, int bottomUPosition);

        /// <summary>
        /// Add rack equipment to the room.
        /// </summary>
        /// <param name="catalogItem">Catalog item in use.</param>
        /// <param name="destinationRoom">Destination room.</param>
        RackEquipment AddRackEquipment(CatalogItem catalogItem, Room destinationRoom);

        /// <summary>
        /// Add rack equipment to the floor equipment.
        /// </summary>
        /// <param name="catalogItem">Catalog item in use.</param>
        /// <param name="destinationFloorEquipment">Destination floor equipment.</param>
        /// <param name="rackMountPosition">Rack equipment orientation.</param>
        /// <param name="bottomUPosition">Lower U-position.</param>
        RackEquipment AddRackEquipment(CatalogItem catalogItem, FloorEquipment destinationFloorEquipment,
            RackMountPosition rackMountPosition, int bottomUPosition);

        /// <summary>
        /// Add rack blade to the room.
        /// </summary>
        /// <param name="catalogItem">Catalog item</param>
        /// <param name="destinationRoom">Container destination room</param>
        RackEquipmentContainerItem AddRackEquipmentContainerItem(CatalogItem catalogItem, Room destinationRoom);

        /// <summary>
        /// Add rack blade to the container.
        /// </summary>
        /// <param name="catalogItem">Catalog item</param>
        /// <param name="rackEquipmentContainer">Blade enclosure container</param>
        /// <param name="bladePosition">Blade position in the blade enclosure</param>
        RackEquipmentContainerItem AddRackEquipmentContainerItem(CatalogItem catalogItem,
            RackEquipment rackEquipmentContainer, BladePosition bladePosition);

        /// <summary>
        /// Get custom properties of the floor equipment.
        /// </summary>
        /// <param name="floorEquipment">Floor equipment.</param>
        /// <param name="customProperties">Custom properties.</param>
        void GetCustomProperties(FloorEquipment floorEquipment, ICollection<CustomProperty> customProperties);

        /// <summary>
        /// Get custom properties of the rack equipment.
        /// </summary>
        /// <param name="rackEquipment">Rack equipment.</param>
        /// <param name="customProperties">Custom properties.</param>
        void GetCustomProperties(Equipment rackEquipment, ICollection<CustomProperty> customProperties);

        /// <summary>
        /// Add catalog properties in catalog property collection.
        /// </summary>
        /// <param name="equipment">Equipment</param>
        /// <param name="catalogProperties">Catalog Properties</param>
        void AddCatalogProperties(Equipment equipment, ICollection<CatalogProperty> catalogProperties);

        /// <summary>
        /// Add new custom property to the floor equipment.
        /// </summary>
        /// <param name="floorEquipment">Floor equipment to be updated.</param>
        /// <param name="name">Custom property name</param>
        /// <param name="value">Custom property value</param>
        void AddCustomProperty(FloorEquipment floorEquipment, string name, string value);

        /// <summary>
        /// Add new custom property to the rack equipment.
        /// </summary>
        /// <param name="rackEquipment">Rack equipment to be updated.</param>
        /// <param name="name">Custom property name</param>
        /// <param name="value">Custom property value</param>
        void AddCustomProperty(Equipment rackEquipment, string name, string value);

        /// <summary>
        /// Delete existing custom property.
        /// </summary>
        /// <param name="customProperty">Custom property to be deleted.</param>
        void DeleteCustomProperty(CustomProperty customProperty);

        /// <summary>
        /// Get device by identifier.
        /// </summary>
        /// <param name="identifier">Device identifier</param>
        /// <returns>Device instance</returns>
        Device GetDevice(string identifier);

        /// <summary>
        /// Get device URL.
        /// </summary>
        /// <param name="ipAddress">Device IP address.</param>
        /// <param name="server">Device server URL.</param>
        /// <param name="port">Device server port.</param>
        /// <param name="ssl">Device server use SSL.</param>
        /// <param name="deviceClientId">Device client identifier</param>
        /// <returns>Device URL.</returns>
        string GetDeviceUri(string ipAddress, string server, int port, bool ssl, ref string deviceClientId);

        /// <summary>
        /// Get tags of the a floor equipment.
        /// </summary>
        /// <param name="floorEquipment">Floor equipment whose tags will be returned.</param>
        /// <param name="tags">Tags of the specified floor equipment.</param>
        void GetTagsForEquipment(FloorEquipment floorEquipment, ICollection<TagItem> tags);

        /// <summary>
        /// Get tags of the a rack equipment.
        /// </summary>
        /// <param name="rackEquipment">Rack equipment whose tags will be returned.</param>
        /// <param name="tags">Tags of the specified rack equipment.</param>
        void GetTagsForEquipment(RackEquipment rackEquipment, ICollection<TagItem> tags);

        /// <summary>
        /// Get tag sub-items in catalog.
        /// </summary>
        /// <param name="tagItem">Tag item whose tag sub-items will be returned.</param>
        /// <param name="tags">Tags of the tag item in catalog.</param>
        void GetTagItemsInCatalog(TagItem tagItem, ICollection<TagItem> tags);

        /// <summary>
        /// Assign tag to floor equipment.
        /// </summary>
        /// <param name="floorEquipment">Floor equipment to be tagged.</param>
        /// <param name="tagItem">Catalog tag to be used for the floor equipment.</param>
        void AssignTagToEquipment(FloorEquipment floorEquipment, TagItem tagItem);

        /// <summary>
        /// Assign tag to rack equipment.
        /// </summary>
        /// <param name="rackEquipment">Rack equipment to be tagged.</param>
        /// <param name="tagItem">Catalog tag to be used for the rack equipment.</param>
        void AssignTagToEquipment(RackEquipment rackEquipment, TagItem tagItem);

        /// <summary>
        /// Unassign tag from floor equipment.
        /// </summary>
        /// <param name="floorEquipment">Floor equipment.</param>
        /// <param name="tagItem">Tag to be unassigned.</param>
        void UnassignTagFromEquipment(FloorEquipment floorEquipment, TagItem tagItem);

        /// <summary>
        /// Unassign tag from rack equipment.
        /// </summary>
        /// <param name="rackEquipment">Rack equipment.</param>
        /// <param name="tagItem">Tag to be unassigned.</param>
        void UnassignTagFromEquipment(RackEquipment rackEquipment, TagItem tagItem);

        /// <summary>
        /// Get power cables connected in the rack equipment.
        /// </summary>
        /// <param name="rackEquipment">Rack equipment.</param>
        /// <param name="powerCables">Power cables.</param>
        void GetPowerCables(RackEquipment rackEquipment, ICollection<PowerCable> powerCables);

        /// <summary>
        /// Connect power connection between a rack equipment.
        /// </summary>
        /// <param name="powerDistributor">Power distributor.</param>
        /// <param name="powerConsumer">Power consumer.</param>
        /// <param name="powerPhase">Power phase.</param>
        /// <returns>Physical power cable.</returns>
        PowerCable ConnectPowerConnection(RackEquipment powerDistributor, RackEquipment powerConsumer,
            PowerPhase powerPhase);

        /// <summary>
        /// Disconnect power connection between a rack equipment.
        /// </summary>
        /// <param name="powerCable">Power cable connecting rack equipments.</param>
        void DisconnectPowerConnection(PowerCable powerCable);

        /// <summary>
        /// Get connector routes.
        /// </summary>
        /// <param name="equipment">Active equipment.</param>
        /// <param name="connections">Connections.</param>
        void GetConnectorRoutes(Equipment equipment, ICollection<ConnectorRoute> connections);

        /// <summary>
        /// Get catalog items based on category.
        /// </summary>
        /// <param name="category">Catalog category.</param>
        /// <param name="catalogCategory">Sub-categories.</param>
        /// <param name="catalogItems">Catalog items.</param>
        void GetCatalogItems(CatalogCategory category, ICollection<CatalogCategory> catalogCategory,
            ICollection<CatalogItem> catalogItems);

        /// <summary>
        /// Get filtered catalog items.
        /// </summary>
        /// <param name="filterText">Search filter text.</param>
        /// <param name="catalogItems">Filtered catalog items.</param>
        void GetFilteredCatalogItems(string filterText, ICollection<CatalogItem> catalogItems);

        /// <summary>
        /// Get selected catalog items based on the given identifiers.
        /// </summary>
        /// <param name="catalogIdentifiers">Catalog item identifiers.</param>
        /// <param name="catalogItems">Catalog items.</param>
        void GetSelectedCatalogItems(ICollection<Guid> catalogIdentifiers, ICollection<CatalogItem> catalogItems);

        /// <summary>
        /// Get rack equipment using barcode.
        /// </summary>
        /// <param name="barcode">Rack equipment barcode</param>
        /// <returns>Rack equipment</returns>
        RackEquipment GetRackEquipmentByBarcode(string barcode);

        /// <summary>
        /// Get floor equipment using barcode.
        /// </summary>
        /// <param name="barcode">Floor equipment barcode</param>
        /// <returns>Floor equipment</returns>
        FloorEquipment GetFloorEquipmentByBarcode(string barcode);

        /// <summary>
        /// Get blade using barcode.
        /// </summary>
        /// <param name="barcode">Blade barcode</param>
        /// <returns>Blade instance</returns>
        RackEquipmentContainerItem GetBladeByBarcode(string barcode);

        /// <summary>
        /// Get a collection of alarms.
        /// </summary>
        /// <param name="alarms">Alarm collection.</param>
        void GetAllActiveAlarms(ICollection<Alarm> alarms);

        /// <summary>
        /// Update rack equipment container (blade) details.
        /// </summary>
        /// <param name="blade">Blade to be updated.</param>
        /// <param name="label">Label.</param>
        /// <param name="barcode">Barcode.</param>
        void UpdateRackEquipmentContainerItem(RackEquipmentContainerItem blade, string label, string barcode);

        /// <summary>
        /// Moves blade to a different position.
        /// </summary>
        /// <param name="blade">Blade to be moved.</param>
        /// <param name="containerId">Destination container blade eclosure id.</param>
        /// <param name="position">Destination blade position in the blade enclosure.</param>
        void MoveBlade(Equipment blade, Guid containerId, BladePosition position);

        /// <summary>
        /// Unassign tag from blade.
        /// </summary>
        /// <param name="blade">Blade</param>
        /// <param name="item">Catalog tag item</param>
        void UnassignTagFromEquipment(RackEquipmentContainerItem blade, TagItem item);

        /// <summary>
        /// Get assigned tags to a blade.
        /// </summary>
        /// <param name="blade">Target blade</param>
        /// <param name="items">Assigned tags</param>
        void GetTagsForEquipment(RackEquipmentContainerItem blade, IdentifiableList<TagItem> items);

        /// <summary>
        /// Assign tag to blade.
        /// </summary>
        /// <param name="blade">Target blade</param>
        /// <param name="item">Tag to be assigned</param>
        void AssignTagToEquipment(RackEquipmentContainerItem blade, TagItem item);

        /// <summary>
        /// Get parent blade enclosure.
        /// </summary>
        /// <param name="item">Blade to retrieve parent from.</param>
        /// <returns>Parent blade enclosure.</returns>
        RackEquipment GetParentBladeEnclosure(RackEquipmentContainerItem item);

        /// <summary>
        /// Get parent room of the blade.
        /// </summary>
        /// <param name="blade">Child blade.</param>
        /// <returns>Parent room.</returns>
        /// <exception cref="ArgumentNullException" />
        Room GetParentRoom(RackEquipmentContainerItem blade);

        /// <summary>
        /// Get parent floor equipment of the rack equipment container (blades).
        /// </summary>
        /// <param name="blade">Child blade.</param>
        /// <returns>Parent floor equipment.</returns>
        /// <exception cref="ArgumentNullException" />
        FloorEquipment GetParentFloorEquipment(RackEquipmentContainerItem blade);
    }
}
