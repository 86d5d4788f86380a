/*
 * Alarm severity levels; values follow declaration order, with Error as zero.
 */
namespace DALDARA.Mobile.Model
{
    public enum AlarmSeverity
    {
        Error,
        Failure,
        Critical,
        Warning,
        Informational
    }
}
