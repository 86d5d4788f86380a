/*
 * Blade height, full or half; zero, the default, means Unspecified.
 */
namespace DALDARA.Mobile.Model
{
    public enum BladeHeight
    {
        Unspecified = 0,
        Full,
        Half
    }
}
