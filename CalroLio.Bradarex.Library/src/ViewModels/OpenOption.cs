namespace CalroLio.Bradarex.Library.ViewModels
{
    /// <summary>
    /// A row of an answered open question: the given answer (selected) or the correct answer
    /// (not selected).
    /// </summary>
    public class OpenOption : Option
    {
        #region Properties
        /// <summary>
        /// The given answer is correct when the question was answered correctly; the other row
        /// always holds the correct answer.
        /// </summary>
        public override bool IsCorrect
        {
            get
            {
                return !Model.IsSelected || Model.Question.IsCorrectlyAnswered;
            }
        }
        #endregion
    }
}
