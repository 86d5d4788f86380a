/*
 * Stages of a piece of equipment, each pinned to a fixed numeric value.
 */
namespace DALDARA.Mobile.Model
{
    public enum EquipmentStage
    {
        New = 0,
        Existing = 1,
        PendingMoveDestination = 2,
        PendingAdd = 3,
        PendingMoveSource = 4,
        PendingDelete = 5
    }
}
