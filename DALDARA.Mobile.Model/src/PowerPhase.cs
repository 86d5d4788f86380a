namespace DALDARA.Mobile.Model
{
    /// <summary>
    /// Power phase of connection.
    /// </summary>
    public enum PowerPhase
    {
        None = 0,
        L1 = 1,
        L2 = 2,
        L3 = 3,
        L1_L2 = 4,
        L1_L3 = 5,
        L2_L3 = 6,
        L1_L2_L3 = 7
    }
}
