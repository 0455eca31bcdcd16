using System.Collections.Generic;
using System.Linq;

namespace MelraLix
{
    /// <summary>
    /// Joins sequences for CartesianProduct, Permuter and Chooser.
    /// </summary>
    public static class Combiner
    {
        public static IEnumerable<IEnumerable<T>> Combine<T>(IEnumerable<IEnumerable<T>> first, IEnumerable<IEnumerable<T>> second)
        {
            // An empty first stands as one empty sequence, so that second comes back as it is.
            return from f in first.DefaultIfEmpty(new T[0]) from s in second select f.Concat(s);
        }

        public static IEnumerable<IEnumerable<T>> Combine<T>(T item, IEnumerable<IEnumerable<T>> rest)
        {
            // Where rest holds no sequence, item stands alone.
            return from r in rest.DefaultIfEmpty(new T[0]) select new[] { item }.Concat(r);
        }
    }
}
