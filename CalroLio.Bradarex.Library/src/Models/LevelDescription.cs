/*
 * A user level with three name lengths, stored by SQLite with Number as primary key.
 */
using SQLite;

namespace CalroLio.Bradarex.Library.Models
{
    public class LevelDescription : Model
    {
        [PrimaryKey]
        public int Number { get; set; }

        public string ShortName { get; set; }

        public string MediumName { get; set; }

        public string LongName { get; set; }
    }
}
