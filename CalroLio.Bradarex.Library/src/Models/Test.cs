using CalroLio.Bradarex.Library.Resources;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalroLio.Bradarex.Library.Models
{
    /// <summary>
    /// The test of one day and level. Tests sort by date.
    /// </summary>
    public class Test : Model
    {
        public DateTime Date { get; set; }

        public int Level { get; set; }

        public bool IsDone { get; set; }

        public List<Question> Questions { get; } = new List<Question>();

        public int CorrectCount => Questions.Count(x => x.IsCorrectlyAnswered);

        /// <summary>
        /// Day and month name in the app's culture, e.g. "14 december".
        /// </summary>
        public string DateString_DMText => Date.ToString("d MMMM", Strings.Culture);

        public void Add(Question question)
        {
            Questions.Add(question);
        }

        /// <summary>
        /// Each graded answer goes to the question with its number; an answer without a matching
        /// question is ignored.
        /// </summary>
        public void Add(Answers answers)
        {
            foreach (var answer in answers.Items)
            {
                var question = Questions.FirstOrDefault(x => x.Number == answer.QuestionNumber);
                if (question != null)
                {
                    question.Answer = answer;
                }
            }
        }

        public override int CompareTo(object obj)
        {
            return obj is Test other ? Date.CompareTo(other.Date) : 0;
        }
    }
}
