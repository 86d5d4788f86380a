namespace DALDARA.Mobile.Model
{
    /// <summary>
    /// Provides means of a rack equipment whether it is a power distributor or consumer.
    /// </summary>
    public enum RackEquipmentPowerType
    {
        Unspecified,
        PowerConsumer,
        PowerDistributor
    }
}
