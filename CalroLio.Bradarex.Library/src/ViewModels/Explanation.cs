/*
 * Turns a graded test into an explanation list. When the test model is set, ModelChanged awaits
 * the server settings and builds the title from the level's short name and the test's date before
 * running the base handling. CreateViewModel picks a question view model by question type.
 */
using System.Threading.Tasks;

using CalroLio.Bradarex.Library.Exceptions;
using CalroLio.Bradarex.Library.Resources;

namespace CalroLio.Bradarex.Library.ViewModels
{
    /// <summary>
    /// The graded questions of a test, each shown with its correct answer and explanation.
    /// </summary>
    public class Explanation : QuestionList
    {
        #region Properties
        private string title;
        public override string Title
        {
            get
            {
                return title;
            }
            set
            {
                Set(ref title, value);
            }
        }
        #endregion

        #region Methodes
        protected override async Task ModelChanged()
        {
            Models.ServerSettings serverSettings = await BradarexApp.Me.GetServerSettings();
            // The level is found by matching its Number to the test's Level.
            Title = string.Format(Strings.results_title_with_date, serverSettings.Levels.Find(x => x.Number == Model.Level).ShortName, Model.DateString_DMText);
            await base.ModelChanged();
        }

        protected override async Task<Question> CreateViewModel(Models.Question model)
        {
            Question viewmodel;
            switch (model.Type)
            {
                case Models.QuestionType.Open:
                    viewmodel = new OpenExplanation();
                    break;
                case Models.QuestionType.MultipleChoice:
                    // The graded model carries its answer, so the page shows the options with it.
                    viewmodel = new MultipleChoiceQuestion();
                    break;
                default:
                    // A question type with no case here throws, so each new QuestionType needs its
                    // own case.
                    throw BradarexException.NotImplemented("" + model.Type);
            }

            // The view model is filled from its question before it is returned.
            await viewmodel.SetModel(model);
            return viewmodel;
        }
        #endregion
    }
}
