// Stand-in for the Ixtetor.Vcp framework, which no registry serves: only what Ixtetor.Vcp.Batching calls.
namespace System.Collections.Generic;

public static class CollectionExtensions
{
    /// <summary>
    /// Adds <paramref name="item"/> unless the collection holds it already; true when it was added.
    /// </summary>
    public static bool AddIfNotContains<T>(this ICollection<T> source, T item)
    {
        if (source.Contains(item))
        {
            return false;
        }

        source.Add(item);
        return true;
    }
}
