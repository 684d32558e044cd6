using System;

namespace CalroLio.Bradarex.Library.Models
{
    public abstract class Question : Model
    {
        public int Number { get; set; }

        public string Text { get; set; }

        public abstract QuestionType Type { get; }

        /// <summary>
        /// Null until the test has been graded.
        /// </summary>
        public Answer Answer { get; set; }

        /// <summary>
        /// The user's answer: the typed text, or the number of the selected option.
        /// </summary>
        public abstract string GivenAnswer { get; }

        public bool HasGivenAnswer => !string.IsNullOrWhiteSpace(GivenAnswer);

        /// <summary>
        /// Leading and trailing spaces and letter case do not count.
        /// </summary>
        public bool IsCorrectlyAnswered => Answer != null && HasGivenAnswer && Answer.CorrectAnswer != null
            && string.Equals(GivenAnswer.Trim(), Answer.CorrectAnswer.Trim(), StringComparison.OrdinalIgnoreCase);
    }
}
