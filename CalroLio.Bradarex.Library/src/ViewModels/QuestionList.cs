/*
 * Shows a test's questions one at a time and tracks which one is current. When the model changes,
 * each question model gets a view model from the subclass's CreateViewModel and then the listener
 * hook, and the index goes back to the first question.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace CalroLio.Bradarex.Library.ViewModels
{
    /// <summary>
    /// The questions of a test shown one at a time in a carousel; the subclasses decide which
    /// view model each question gets.
    /// </summary>
    public abstract class QuestionList : ViewModel<Models.Test>
    {
        #region Properties
        public virtual string Title { get; set; }

        public ObservableCollection<Question> Questions { get; } = new ObservableCollection<Question>();

        private int questionIndex;
        public int QuestionIndex
        {
            get
            {
                return questionIndex;
            }
            set
            {
                // Not range-checked: an index outside Questions is stored as is and marks no
                // question current.
                questionIndex = value;
                // Exactly one question is marked current.
                for (int i = 0; i < Questions.Count; i++)
                {
                    Questions[i].IsCurrent = (i == questionIndex);
                }

                NotifyPropertyChanged(nameof(QuestionIndex));
            }
        }
        #endregion

        #region Methodes
        protected override async Task ModelChanged()
        {
            await base.ModelChanged();

            await FillObservableCollection(Questions, Model.Questions, async model =>
            {
                Question viewModel = await CreateViewModel(model);
                ModelChanged_AddQuestionListeners(viewModel);
                return viewModel;
            });

            // Set after the collection is filled so the setter marks the first new question
            // current; with no questions it just stores 0.
            QuestionIndex = 0;
        }

        /// <summary>
        /// Runs once for each new question view model as it is created; the default adds nothing.
        /// </summary>
        protected virtual void ModelChanged_AddQuestionListeners(Question viewModel) { }

        protected abstract Task<Question> CreateViewModel(Models.Question model);
        #endregion
    }
}
