using System.Collections.Generic;

namespace CalroLio.Bradarex.Library.Models
{
    /// <summary>
    /// The server's grading of a test.
    /// </summary>
    public class Answers : Model
    {
        public List<Answer> Items { get; } = new List<Answer>();
    }
}
