/*
 * Builds the graded view of an open question, where the learner's typed answer is shown next to
 * the expected answer when the two differ. ModelChanged wraps each answer text in an Option model,
 * turns it into an OpenOption view model and stores it. createHtmlPage_AnswerPart then reads those
 * stored options to emit table rows. Because the page answer is only assigned in ModelChanged, a
 * model must be set before the page is built.
 */
using CalroLio.Bradarex.Library.Models;

namespace CalroLio.Bradarex.Library.ViewModels
{
    public class OpenExplanation : Question
    {
        private OpenOption yourAnswer;
        private OpenOption correctAnswer;
        private OpenOption yourAnswerForPage;

        public OpenOption YourAnswer
        {
            get { return yourAnswer; }
            private set { Set(ref yourAnswer, value); }
        }
        public OpenOption CorrectAnswer
        {
            get { return correctAnswer; }
            private set { Set(ref correctAnswer, value); }
        }

        protected override async System.Threading.Tasks.Task ModelChanged()
        {
            await base.ModelChanged();

            // This option is the user's answer with its raw text, exposed through YourAnswer for
            // bindings.
            Models.Option yourOption = new Models.Option()
            {
                Question = Model,
                IsSelected = true,
                Text = Model.GivenAnswer
            };

            YourAnswer = new OpenOption();
            await YourAnswer.SetModel(yourOption);

            // This copy is HTML-encoded because it goes into the generated page, so a typed "a<b"
            // shows as text ("a&lt;b") and does not become markup.
            Models.Option yourOptionForPage = new Models.Option()
            {
                Question = Model,
                IsSelected = true,
                Text = System.Net.WebUtility.HtmlEncode(Model.GivenAnswer)
            };

            yourAnswerForPage = new OpenOption();
            await yourAnswerForPage.SetModel(yourOptionForPage);

            // A second row is built only for a wrong answer. When the answer is correct,
            // CorrectAnswer is not assigned here.
            if (!IsCorrect)
            {
                Models.Option correctOption = new Models.Option()
                {
                    Question = Model,
                    IsSelected = false,
                    Text = Model.Answer.CorrectAnswer
                };

                CorrectAnswer = new OpenOption();
                await CorrectAnswer.SetModel(correctOption);
            }
        }

        /// <summary>
        /// The graded page has nothing for the user to type, so no script of its own is added; the
        /// base class still adds resetFocus and the link handler.
        /// </summary>
        protected override string createHtmlPage_JavaScriptPart_Specific()
        {
            return "";
        }

        /// <summary>
        /// Each row comes from createHtmlPage_SingleOptionWithAnswer, which picks its icon from the
        /// option's IsSelected flag: the user's row is selected and the correct row is not.
        /// </summary>
        protected override string createHtmlPage_AnswerPart()
        {
            string answerPart = "<table>";

            answerPart += createHtmlPage_SingleOptionWithAnswer(yourAnswerForPage);

            if (!IsCorrect)
            {
                answerPart += createHtmlPage_SingleOptionWithAnswer(CorrectAnswer);
            }

            answerPart += "</table>";
            return answerPart;
        }
    }
}
