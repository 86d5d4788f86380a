/*
 * Blade width, single or double; zero, the default, means Unspecified.
 */
namespace DALDARA.Mobile.Model
{
    public enum BladeWidth
    {
        Unspecified = 0,
        Single,
        Double
    }
}
