/*
 * Floor equipment kinds with fixed values; Rack is the one besides Unspecified.
 */
namespace DALDARA.Mobile.Model
{
    public enum FloorEquipmentType
    {
        Unspecified = 0,
        Rack = 1,
    }
}
