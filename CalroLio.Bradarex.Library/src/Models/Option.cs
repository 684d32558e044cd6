/*
 * A numbered, selectable answer choice that belongs to a question.
 */
namespace CalroLio.Bradarex.Library.Models
{
    public class Option : Model
    {
        public int Number { get; set; }

        public string Text { get; set; }

        public Question Question { get; set; }

        public bool IsSelected { get; set; }
    }
}
