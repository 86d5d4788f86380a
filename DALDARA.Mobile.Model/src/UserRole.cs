namespace DALDARA.Mobile.Model
{
    /// <summary>
    /// Describes the user role.
    /// </summary>
    public enum UserRole
    {
        ReadOnly,
        ReadWrite
    }
}
