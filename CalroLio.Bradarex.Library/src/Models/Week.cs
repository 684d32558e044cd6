using System.Collections.Generic;
using System.Linq;

namespace CalroLio.Bradarex.Library.Models
{
    /// <summary>
    /// The tests of one week. Weeks sort by their first test, so a week 1 at the end of December
    /// comes after week 52.
    /// </summary>
    public class Week : Model
    {
        /// <summary>
        /// The ISO week number.
        /// </summary>
        public int Number { get; set; }

        public List<Test> Tests { get; } = new List<Test>();

        public override int CompareTo(object obj)
        {
            return obj is Week other && Tests.Count > 0 && other.Tests.Count > 0
                ? Tests.Min(x => x.Date).CompareTo(other.Tests.Min(x => x.Date))
                : 0;
        }
    }
}
