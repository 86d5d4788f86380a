/*
 * Heights a blade enclosure takes; Unspecified is zero, the default value.
 */
namespace DALDARA.Mobile.Model
{
    public enum BladeEnclosureHeight
    {
        Unspecified = 0,
        Full,
        Half,
        FullAndHalf
    }
}
