namespace DALDARA.Mobile.Model
{
    /// <summary>
    /// Provides a container of a device equipment.
    /// </summary>
    public interface IDeviceContainer
    {
        /// <summary>
        /// Get device equipment.
        /// </summary>
        /// <returns>Device instance.</returns>
        Device GetDevice();
    }
}
