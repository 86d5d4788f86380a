namespace DALDARA.Mobile.Model
{
    /// <summary>
    /// Provides an enumeration of working order priority.
    /// </summary>
    public enum WorkOrderPriority
    {
        High,
        Medium,
        Low
    }
}
