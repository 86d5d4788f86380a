namespace DALDARA.Mobile.Model
{
    /// <summary>
    /// Provides an enumeration of rack equipment orientation.
    /// </summary>
    public enum RackMountPosition
    {
        Front,
        Rear,
        LeftRear,
        RightRear,
        NotMounted,
        Top
    }
}
