using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace CalroLio.Bradarex.Library.Extensions
{
    public static class ObservableCollectionExtensions
    {
        /// <summary>
        /// Sorts in place with Move, so bound views see the items move rather than a new list.
        /// </summary>
        public static void Sort<T>(this ObservableCollection<T> collection, Comparison<T> comparison)
        {
            var sorted = collection.ToList();
            sorted.Sort(comparison);

            for (int i = 0; i < sorted.Count; i++)
            {
                int oldIndex = i;
                while (!Equals(collection[oldIndex], sorted[i]))
                {
                    oldIndex++;
                }

                if (oldIndex != i)
                {
                    collection.Move(oldIndex, i);
                }
            }
        }
    }
}
