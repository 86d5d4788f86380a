namespace DALDARA.Mobile.Model
{
    /// <summary>
    /// Provides an enumeration of tasks for a specified working order.
    /// </summary>
    public enum WorkOrderTaskStatus
    {
        NotStarted,
        InProgress,
        Completed,
        Canceled
    }
}
