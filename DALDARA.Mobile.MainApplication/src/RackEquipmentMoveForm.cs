using DALDARA.Mobile.Model;

namespace DALDARA.Mobile.MainApplication
{
    /// <summary>
    /// Moves rack equipment: the location form with a move record.
    /// </summary>
    public class RackEquipmentMoveForm : AddRackEquipmentLocationForm
    {
        public RackEquipmentMoveForm(RackEquipment rackEquipment, FloorEquipment floorEquipment, Room room)
            : base(new AddMoveRackEquipmentRecord(rackEquipment, room, floorEquipment, null, null))
        {
        }
    }
}
