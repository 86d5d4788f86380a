using System.Collections.Generic;

namespace DALDARA.Mobile.Model
{
    /// <summary>
    /// A list whose look-ups match items by identifier, so that a fresh instance of an object
    /// finds the stored one.
    /// </summary>
    public class IdentifiableList<T> : List<T> where T : AIdentifiable
    {
        public IdentifiableList()
        {
        }

        public IdentifiableList(int capacity)
            : base(capacity)
        {
        }

        public IdentifiableList(IEnumerable<T> collection)
            : base(collection)
        {
        }

        public new int IndexOf(T item)
        {
            if (item != null)
            {
                for (int index = 0; index < Count; ++index)
                {
                    if (item.IdentifierEquals(this[index]))
                        return index;
                }
            }
            return -1;
        }

        public new bool Contains(T item)
        {
            return IndexOf(item) >= 0;
        }

        public new bool Remove(T item)
        {
            return Extract(item) != null;
        }

        /// <summary>
        /// Removes the stored item with the identifier of the given one and returns it, or null.
        /// </summary>
        public T Extract(T item)
        {
            int index = IndexOf(item);
            if (index < 0)
                return null;

            T stored = this[index];
            RemoveAt(index);
            return stored;
        }
    }
}
