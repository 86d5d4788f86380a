namespace DALDARA.Mobile.Model
{
    /// <summary>
    /// Provides an enumeration that describes power equipment redundancy.
    /// </summary>
    public enum PowerRedundancy
    {
        None,
        N,
        NPlusOne,
        TwoN,
        TwoNPlusOne
    }
}
