namespace DALDARA.Mobile.Model
{
    /// <summary>
    /// Provides enumeration for the unit-U position of the rack equipment container (blade).
    /// </summary>
    public enum RackEquipmentContainerItemSlot
    {
        Unspecified,
        UpperSlot,
        LowerSlot
    }
}
