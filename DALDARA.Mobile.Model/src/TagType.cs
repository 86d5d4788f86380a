namespace DALDARA.Mobile.Model
{
    /// <summary>
    /// Describes the tag.
    /// </summary>
    public enum TagType
    {
        Category = 0,
        Tag = 1
    }
}
