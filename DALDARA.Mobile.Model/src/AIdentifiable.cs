namespace DALDARA.Mobile.Model
{
    /// <summary>
    /// A model object that is known by an identifier rather than by reference.
    /// </summary>
    public abstract class AIdentifiable
    {
        /// <summary>
        /// Tells whether the given object has the same identifier as this one.
        /// </summary>
        public abstract bool IdentifierEquals(AIdentifiable identifiable);

        /// <summary>
        /// Hash code of the identifier, equal for objects with equal identifiers.
        /// </summary>
        public abstract int GetIdentifierHashCode();
    }
}
