namespace DALDARA.Mobile.Model
{
    /// <summary>
    /// Provides an enumeration of working order status.
    /// </summary>
    public enum WorkOrderStatus
    {
        NotStarted,
        InProgress,
        Completed,
        Canceled
    }
}
