using System.Collections.Generic;

namespace CalroLio.Bradarex.Library.Models
{
    /// <summary>
    /// The correct answer to one question, with its explanation and see-also links. For a
    /// multiple choice question CorrectAnswer is the number of the correct option.
    /// </summary>
    public class Answer : Model
    {
        public int QuestionNumber { get; set; }

        public string CorrectAnswer { get; set; }

        public string Explanation { get; set; }

        public List<Link> Links { get; } = new List<Link>();
    }
}
