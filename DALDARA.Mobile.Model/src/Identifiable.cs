using System.Collections.Generic;

namespace DALDARA.Mobile.Model
{
    /// <summary>
    /// A model object identified by a value of type T.
    /// </summary>
    public class Identifiable<T> : AIdentifiable
    {
        private T m_identifier;

        public Identifiable(T identifier)
        {
            m_identifier = identifier;
        }

        public T Identifier
        {
            get { return m_identifier; }
        }

        /// <summary>
        /// Compares only the identifier values, whatever the runtime type of the other object.
        /// </summary>
        public override bool IdentifierEquals(AIdentifiable identifiable)
        {
            Identifiable<T> other = identifiable as Identifiable<T>;
            return other != null && EqualityComparer<T>.Default.Equals(m_identifier, other.m_identifier);
        }

        public override int GetIdentifierHashCode()
        {
            return EqualityComparer<T>.Default.GetHashCode(m_identifier);
        }
    }
}
