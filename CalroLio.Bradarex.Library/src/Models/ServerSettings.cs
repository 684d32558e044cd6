using SQLite;
using System.Collections.Generic;

namespace CalroLio.Bradarex.Library.Models
{
    public class ServerSettings : Model
    {
        /// <summary>
        /// Always 0, so saving new settings replaces the stored row.
        /// </summary>
        [PrimaryKey]
        public int ID { get; set; }

        public bool HasGroups { get; set; }

        /// <summary>
        /// Not a column: the levels are stored as rows of their own table.
        /// </summary>
        [Ignore]
        public List<LevelDescription> Levels { get; set; } = new List<LevelDescription>();
    }
}
