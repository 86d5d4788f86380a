namespace DALDARA.Mobile.Model
{
    /// <summary>
    /// Provides an enumeration that describes type of container.
    /// </summary>
    public enum RackEquipmentContainerType
    {
        Unspecified,
        BladeEnclosure
    }
}
