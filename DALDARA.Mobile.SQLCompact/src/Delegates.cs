/*
 * Declares the shared vocabulary for synchronisation: enums naming sync steps, progress states and
 * issue kinds, plus internal delegates that report progress counts and issues with string
 * descriptions.
 */
namespace DALDARA.Mobile.SQLCompact
{
	public enum SyncStepType
	{
		/// <summary>
		/// Zero is the enum's default, so an unset step reads as Unknown; the steps after it take 1
		/// through 6 in declaration order.
		/// </summary>
		Unknown = 0x00,

		SendChanges,
		ReceiveRoom,
		ReceiveTagCatalog,		
		ReceiveProductCatalog,
		ReceiveWorkOrders,

		Finalizing
	}

	internal delegate void ProgressCallback(int current, int max);

	public enum SyncProgressType
	{
		Step,	// Step started
		StepProgress,	// Step progress
		Error,	// Step error
		Success,	// Step success
		Aborted,	// Step aborted
		Failed	// Step failed
	}

	public enum SyncIssueType
	{
		SendUpdateWorkOrderTask,
		SendUpdateWorkOrder,
		SendUpdateRack,
		SendUpdateEquipment,
		SendDeleteEquipment,
		SendExecuteChange,
		SendCancelChange,
		SendMoveEquipment,
		SendAddEquipment,
		SendAddCatalogProperties,
		SendAddCustomProperty,
		SendDeleteCustomProperty,
		SendReceiveDevice,
		SendAssignTag,
		SendUnassignTag,
		SendConnectPowerConnection,
		SendDisconnectPowerConnection,

		ReceiveWorkOrder,
		ReceiveWorkOrderTask,
		ReceiveRoom,
		ReceiveRack,
		ReceiveEquipment,
		ReceiveCustomProperty,
		ReceiveDevice,
		ReceiveEquipmentTag,
		ReceivePowerCable,
		ReceiveConnectorRoute,
		ReceiveCatalogTag,
		ReceiveCatalogCategory,
		ReceiveCatalogItem
	}

	/// <summary>
	/// With params, a caller can pass description strings one by one, whereas the receive callback
	/// needs a ready-built array.
	/// </summary>
	internal delegate void SendIssueCallback(SyncIssueType issueType, params string[] description);

	internal delegate void ReceiveIssueCallback(SyncIssueType issueType, string[] description);
}
