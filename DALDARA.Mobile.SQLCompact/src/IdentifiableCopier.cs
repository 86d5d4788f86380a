using DALDARA.Mobile.Model;

namespace DALDARA.Mobile.SQLCompact
{
	/// <summary>
	/// Copies model objects for events, so the dispatched object is not the one handed out
	/// </summary>
	internal static class IdentifiableCopier
	{
		public static RackEquipmentContainerItem RackEquipmentContainerItem(RackEquipmentContainerItem b)
		{
			return new RackEquipmentContainerItem(b.Identifier, b.BladeEquipmentPowerType, b.Label, b.Barcode, b.Manufacturer, b.ModelName, b.PartNumber,
				b.Stage, b.BladeHeight, b.BladeWidth, b.Slot, b.BayPositionNumber, b.PositionInBladeEnclosure, b.BladeFamily,
				b.LinkedEquipmentIdentifier, b.LinkedEquipmentLocation, b.DeviceId);
		}
	}
}
