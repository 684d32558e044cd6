using CalroLio.Bradarex.Library.Resources;
using System.Collections.Generic;
using System.Linq;

namespace CalroLio.Bradarex.Library.Models
{
    /// <summary>
    /// The tests of one month. Months sort by their first test.
    /// </summary>
    public class Month : Model
    {
        public List<Test> Tests { get; } = new List<Test>();

        /// <summary>
        /// The month name in the app's culture, e.g. "december".
        /// </summary>
        public string Name => Tests.Count > 0 ? Tests.Min(x => x.Date).ToString("MMMM", Strings.Culture) : null;

        public override int CompareTo(object obj)
        {
            return obj is Month other && Tests.Count > 0 && other.Tests.Count > 0
                ? Tests.Min(x => x.Date).CompareTo(other.Tests.Min(x => x.Date))
                : 0;
        }
    }
}
