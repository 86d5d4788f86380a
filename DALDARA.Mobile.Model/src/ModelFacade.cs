/*
 * Gives the application one static entry into the model. The container and catalog properties hand
 * out their singletons, log-on state is read from DataSource, and barcode look-ups register what
 * they find in the registry cache. A successful log-on and every log-off both end in ClearData,
 * which empties the five containers, so data loaded under the previous session or adapter is not
 * shown afterwards.
 */
using System;

namespace DALDARA.Mobile.Model
{
    /// <summary>
    /// Entry point of the model for the application: log on and off, the containers and barcode look-ups.
    /// </summary>
    public static class ModelFacade
    {
        public static RoomContainer RoomContainer
        {
            // Each property calls GetInstance on every read rather than holding its own reference.
            get { return RoomContainer.GetInstance(); }
        }

        public static WorkOrderContainer WorkOrderContainer
        {
            get { return WorkOrderContainer.GetInstance(); }
        }

        public static ProductCatalog ProductCatalog
        {
            get { return ProductCatalog.GetInstance(); }
        }

        public static TagCatalog TagCatalog
        {
            get { return TagCatalog.GetInstance(); }
        }

        public static AlarmMonitor AlarmMonitor
        {
            get { return AlarmMonitor.GetInstance(); }
        }

        public static LogOnIdentity LogOnIdentity
        {
            get { return DataSource.LogOnIdentity; }
        }

        public static LogOnResult LogOnResult
        {
            get { return DataSource.LogOnResult; }
        }

        public static IDataSourceAdapter DataSourceAdapter
        {
            get { return DataSource.DataSourceAdapter; }
        }

        /// <summary>
        /// Logs on through the given adapter; on success the data cached from the previous adapter is dropped.
        /// </summary>
        public static LogOnResult LogOn(LogOnIdentity logOnIdentity, IDataSourceAdapter dataSourceAdapter)
        {
            LogOnResult logOnResult = DataSource.LogOn(logOnIdentity, dataSourceAdapter);
            // A failed log-on leaves the cached data as it was.
            if (logOnResult.Success)
            {
                ClearData();
            }
            return logOnResult;
        }

        public static void LogOff()
        {
            DataSource.LogOff();
            // Unlike LogOn, clearing here does not depend on any result.
            ClearData();
        }

        public static FloorEquipment GetFloorEquipmentByBarcode(string barcode)
        {
            FloorEquipment floorEquipment = DataSource.GetFloorEquipmentByBarcode(barcode);
            // Registering the found object lets later dispatched events reach this instance
            // through the registry cache.
            IdentifiableRegistryCache.Add(floorEquipment);
            return floorEquipment;
        }

        public static RackEquipment GetRackEquipmentByBarcode(string barcode)
        {
            RackEquipment rackEquipment = DataSource.GetRackEquipmentByBarcode(barcode);
            IdentifiableRegistryCache.Add(rackEquipment);
            return rackEquipment;
        }

        public static RackEquipmentContainerItem GetBladeByBarcode(string barcode)
        {
            RackEquipmentContainerItem blade = DataSource.GetBladeByBarcode(barcode);
            IdentifiableRegistryCache.Add(blade);
            return blade;
        }

        /// <summary>
        /// Internal, so only the model decides when cached data is dropped; LogOn and LogOff call
        /// it.
        /// </summary>
        internal static void ClearData()
        {
            RoomContainer.ClearData();
            WorkOrderContainer.ClearData();
            ProductCatalog.ClearData();
            TagCatalog.ClearData();
            AlarmMonitor.ClearData();
        }
    }
}
