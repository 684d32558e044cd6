using System;
using System.Collections.Generic;
using System.Linq;

namespace CalroLio.Bradarex.Library.Models
{
    /// <summary>
    /// The tutorial screens shown together, in the order of their IDs.
    /// </summary>
    public class TutorialList : Model
    {
        public IEnumerable<Tutorial> Tutorials { get; }

        public TutorialList(Guid[] ids)
        {
            Tutorials = ids.Select(x => new Tutorial(x)).ToList();
        }
    }
}
