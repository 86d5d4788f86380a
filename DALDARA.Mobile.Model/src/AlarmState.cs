/*
 * Whether an alarm is still Active or has been Resolved.
 */
namespace DALDARA.Mobile.Model
{
    public enum AlarmState
    {
        Active,
        Resolved
    }
}
