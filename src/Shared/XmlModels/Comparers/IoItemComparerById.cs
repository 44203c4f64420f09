/*
 * Equality comparer that treats IoItems as equal when their IoId values match, for sets,
 * dictionaries or Distinct. Two nulls are equal, a null never equals an item, and null hashes to
 * zero.
 */
using System.Collections.Generic;

namespace Configuration.Generator.Shared.XmlModels.Comparers
{
    public class IoItemComparerById : IEqualityComparer<IoItem>
    {
        public bool Equals(IoItem x, IoItem y)
        {
            if (ReferenceEquals(x, y)) return true;
            if (x == null || y == null) return false;

            return x.IoId == y.IoId;
        }

        public int GetHashCode(IoItem obj)
        {
            if (obj == null) return 0;

            return obj.IoId.GetHashCode();
        }
    }
}
