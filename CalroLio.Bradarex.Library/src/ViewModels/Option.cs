namespace CalroLio.Bradarex.Library.ViewModels
{
    /// <summary>
    /// One answer option of a question, as a row of the question page.
    /// </summary>
    public class Option : ViewModel<Models.Option>
    {
        #region Properties
        public string Text
        {
            get
            {
                return Model.Text;
            }
        }

        public bool IsSelected
        {
            get
            {
                return Model.IsSelected;
            }
            set
            {
                Model.IsSelected = value;
                NotifyPropertyChanged(nameof(IsSelected));
            }
        }

        /// <summary>
        /// For a multiple choice question the correct answer is the number of the correct option.
        /// False while the question has not been graded.
        /// </summary>
        public virtual bool IsCorrect
        {
            get
            {
                return Model.Question.Answer != null && Model.Question.Answer.CorrectAnswer?.Trim() == Model.Number.ToString();
            }
        }
        #endregion
    }
}
