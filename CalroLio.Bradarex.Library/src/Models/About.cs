/*
 * Holds the groups of an About page, kept in the order they are passed.
 */
using System.Collections.Generic;

namespace CalroLio.Bradarex.Library.Models
{
    public class About : Model
    {
        public IEnumerable<AboutItemGroup> ItemGroups { get; }

        public About(params AboutItemGroup[] itemGroups)
        {
            ItemGroups = itemGroups;
        }
    }
}
