/*
 * Registry of model objects held through WeakReference entries and grouped into 4096 buckets by
 * identifier hash. Add registers a specific instance once, reusing a slot whose target is gone.
 * Find returns every live registered instance of a type whose identifier equals the given
 * object's. The event classes use Find to reach every registered instance with that identifier.
 */
using System;
using System.Collections.Generic;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
    using DALDARA.Mobile.Foundation;

    public static class IdentifiableRegistryCache
    {
        /// <summary>
        /// Must stay a power of two, because CalculateHashIndex masks with TABLE_SIZE - 1 instead
        /// of taking a remainder.
        /// </summary>
        private const Int32 TABLE_SIZE = 4096;
        private static List<WeakReference<AIdentifiable>>[] s_hashTable = new List<WeakReference<AIdentifiable>>[TABLE_SIZE];

        public static void Add(AIdentifiable identifiable)
        {
            if (identifiable != null)
            {
                Int32 index = CalculateHashIndex(identifiable);

                if (s_hashTable[index] == null)
                {
                    s_hashTable[index] = new List<WeakReference<AIdentifiable>>();
                }

                List<WeakReference<AIdentifiable>> weakReferenceList = s_hashTable[index];

                WeakReference<AIdentifiable> deadRef = null;
                foreach (WeakReference<AIdentifiable> weakReference in weakReferenceList)
                {
                    AIdentifiable aIdentifiable = weakReference.Target;
                    // Matches by reference, not by identifier, so two distinct objects with the
                    // same identifier are both kept.
                    if (ReferenceEquals(aIdentifiable, identifiable))
                        return;
                    // Remembers an entry whose target is gone; if there are several, the last one
                    // seen is reused.
                    if (aIdentifiable == null)
                        deadRef = weakReference;
                }

                if (deadRef == null)
                {
                    weakReferenceList.Add(new WeakReference<AIdentifiable>(identifiable));
                }
                else
                {
                    deadRef.Target = identifiable;
                }
            }
        }

        public static IList<T> Find<T>(T identifiable) where T : AIdentifiable
        {
            return Find<T>((AIdentifiable)identifiable);
        }

        public static IList<T> Find<T>(AIdentifiable identifiable) where T : AIdentifiable
        {
            List<T> list = new List<T>();

            if (identifiable != null)
            {
                Int32 index = CalculateHashIndex(identifiable);
                List<WeakReference<AIdentifiable>> weakReferenceList = s_hashTable[index];

                if (weakReferenceList != null)
                {
                    foreach (WeakReference<AIdentifiable> weakReference in weakReferenceList)
                    {
                        // The as cast skips live entries of other types that share the bucket.
                        T itemFound = weakReference.Target as T;
                        if ((itemFound != null) && identifiable.IdentifierEquals(itemFound))
                        {
                            list.Add(itemFound);
                        }
                    }
                }
            }
            // Returns an empty list, never null, when the argument is null or nothing matches.
            return list.AsReadOnly();
        }

        private static Int32 CalculateHashIndex(AIdentifiable identifiable)
        {
            // Masking keeps the index within 0 to 4095 even for negative hash codes; for example,
            // 5000 & 4095 = 904 and -1 & 4095 = 4095.
            return identifiable.GetIdentifierHashCode() & (TABLE_SIZE - 1);
        }
    }
}
