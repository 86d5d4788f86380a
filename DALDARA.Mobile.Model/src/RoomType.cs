namespace DALDARA.Mobile.Model
{
    /// <summary>
    /// Provides an enumeration of room instance.
    /// </summary>
    public enum RoomType
    {
        ServerRoom,
        StoreRoom,
        ElectricalRoom
    }
}
