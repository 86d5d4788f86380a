namespace DALDARA.Mobile.Model
{
    /// <summary>
    /// Provides an enumeration that describes the rack equipment classification.
    /// </summary>
    public enum RackEquipmentType
    {
        Unspecified,
        RackEquipment,
        RackEquipmentContainer,
        RackEquipmentContainerItem
    }
}
