/*
 * Joins directory entities' names into one path string: entries are ordered by
 * BuildListFromLeftRight, then passed to DrawingHelpers.BuildFullPath with a name selector and
 * separator.
 */
namespace CysaTo.Database.LinqToDb.Extensions;

using System.Collections.Generic;
using System.Linq;
using Utils;

public static class BuildEntityFullPathExtensions
{
    /// <exception cref="ArgumentNullException"></exception>
    public static string BuildEntityFullPath<TKey>(this IEnumerable<IDirectoryEntity<TKey>> directories,
        string separatorChar = "/")
    {
        if (directories == null) throw new ArgumentNullException(nameof(directories));

        // Entities that are not IDirectoryNameEntity, or that have a null Name, add an empty
        // segment.
        string Selector(IDirectoryEntity<TKey>? o) => (o as IDirectoryNameEntity)?.Name ?? string.Empty;

        // An array input is reused, and any other sequence is materialized once.
        var enumerable = directories as IDirectoryEntity<TKey>[] ?? directories.ToArray();

        return DrawingHelpers.BuildFullPath(enumerable.BuildListFromLeftRight(), Selector, separatorChar);
    }
}
