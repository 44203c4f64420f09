/*
 * Generic collection helpers: chunking a sequence into fixed-size arrays, adding only items not
 * already present, and swapping one list entry in place.
 */
using System.Collections.Generic;
using System.Linq;

namespace Configuration.Generator.Extensions;

public static class CollectionExtensions
{
    public static ICollection<T[]> Split<T>(this IEnumerable<T> enumerable, int chunkSize)
    {
        T[] rawArray = enumerable.ToArray();
        // Ceiling division gives the chunk count, so 7 items with chunkSize 3 give 3 chunks of
        // sizes 3, 3 and 1.
        int count = (rawArray.Length + chunkSize - 1) / chunkSize;
        var splittedCollection = new System.Collections.ObjectModel.Collection<T[]>();

        int sourceIndex = 0;
        for (int i = 0; i < count; i++)
        {
            T[] newArray = new T[Math.Min(chunkSize, rawArray.Length - sourceIndex)];
            for (int j = 0; j < newArray.Length; j++)
            {
                newArray[j] = rawArray[sourceIndex];
                sourceIndex++;
            }

            splittedCollection.Add(newArray);
        }

        return splittedCollection;
    }

    public static void AddIfNew<T>(this ICollection<T> baseCollection, IEnumerable<T> newCollection)
    {
        foreach (T item in newCollection)
        {
            // Uses the collection's Contains, so items repeated within newCollection are also
            // added once only.
            if (!baseCollection.Contains(item))
            {
                baseCollection.Add(item);
            }
        }
    }

    public static void Replace<T>(this IList<T> list, T objectToReplace, T replacement)
    {
        int i = list.IndexOf(objectToReplace);
        list[i] = replacement;
    }
}
