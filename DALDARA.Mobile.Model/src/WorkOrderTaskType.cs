namespace DALDARA.Mobile.Model
{
    /// <summary>
    /// Provides an enumeration of working order task.
    /// </summary>
    public enum WorkOrderTaskType
    {
        UnknownTask,
        AddTask,
        ConnectCableTask,
        DisconnectCableTask,
        MoveTask,
        RemoveTask,
        SystemTask,
        UserTask
    }
}
