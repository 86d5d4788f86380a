/*
 * Kinds of equipment an alarm can refer to, including None and Blade.
 */
namespace DALDARA.Mobile.Model
{
    public enum AlarmEquipmentType
    {
        RackEquipmentContainer,
        RackEquipment,
        FloorEquipment,
        None,
        Blade
    }
}
