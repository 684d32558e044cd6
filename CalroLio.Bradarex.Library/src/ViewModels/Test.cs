/*
 * Drives an ungraded test, whose questions are view models chosen by question type. It watches
 * every question's answer so that the send icon and the grade command turn on only when each
 * question has a given answer. Grading goes to the server behind a loading popup. On success the
 * answers are stored, the test is marked done, completion is announced, the result screen is shown
 * and this page is removed.
 */
using Xamarin.Forms;
using System.Threading.Tasks;
using System.Linq;

using CalroLio.Bradarex.Library.Exceptions;
using CalroLio.Bradarex.Library.Extensions;
using CalroLio.Bradarex.Library.Models;
using CalroLio.Bradarex.Library.Resources;
using CalroLio.Bradarex.Library.Commands;

using CalroLio.Bradarex.Library.Events;

namespace CalroLio.Bradarex.Library.ViewModels
{
    public class Test : QuestionList
    {
        #region Constants

        private const string SEND_ICON_FILE_OFF = "CalroLio.Bradarex.Library.Resources.Images.icon_send_off.png";
        private const string SEND_ICON_FILE_ON = "CalroLio.Bradarex.Library.Resources.Images.icon_send_on.png";
        private const string SEND_ICON_FILE_ON_TOUCHED = "CalroLio.Bradarex.Library.Resources.Images.icon_send_on_touched.png";

        #endregion

        #region Variables

        private string title;

        private RelayCommand gradeTestCommand;

        #endregion

        #region Properties

        public override string Title
        {
            get { return title; }
            set { Set(ref title, value); }
        }

        public ImageSource SendIcon
        {
            get
            {
                string filePath;
                // Recomputed on each read. question_AnswerGiven raises SendIcon's change
                // notification so the binding reads it again.
                if (AllQuestionsAnswered)
                    filePath = SEND_ICON_FILE_ON;
                else
                    filePath = SEND_ICON_FILE_OFF;

                return ImageSource.FromResource(filePath);
            }
        }

        public bool AllQuestionsAnswered
        {
            // Enumerable.All is true for an empty list, so a test with no questions counts as
            // fully answered.
            get { return Questions.All(x => x.HasGivenAnswer); }
        }

        #endregion

        #region Commands

        public RelayCommand GradeTestCommand
        {
            // The command can run only while not busy and once every question has an answer.
            get { return (gradeTestCommand ?? (gradeTestCommand = new AsyncRelayCommand(gradeTestClicked, () => !IsBusy && AllQuestionsAnswered, this))); }
        }
        #endregion

        #region Overrides

        protected override async Task ModelChanged()
        {
            // The title is built from the short name of the server level whose number matches the
            // test's level, plus the test date. It is set before base.ModelChanged runs.
            Models.ServerSettings serverSettings = await BradarexApp.Me.GetServerSettings();
            Title = string.Format(Strings.test_title_with_date, serverSettings.Levels.Find(x => x.Number == Model.Level).ShortName, Model.DateString_DMText);
            await base.ModelChanged();
        }

        /// <summary>
        /// Each question view model reports answer changes back here, which keeps SendIcon in step.
        /// </summary>
        protected override void ModelChanged_AddQuestionListeners(Question viewModel)
        {
            viewModel.AnswerGiven += question_AnswerGiven;
        }

        protected override async Task<Question> CreateViewModel(Models.Question model)
        {
            Question viewmodel;
            // Only open and multiple-choice questions are supported. Any other type throws, with
            // the type's name as the message.
            switch (model.Type)
            {
                case Models.QuestionType.Open:
                    viewmodel = new OpenQuestion();
                    break;
                case Models.QuestionType.MultipleChoice:
                    viewmodel = new MultipleChoiceQuestion();
                    break;
                default:
                    throw BradarexException.NotImplemented("" + model.Type);
            }

            await viewmodel.SetModel(model);
            return viewmodel;
        }

        private async void question_AnswerGiven(Question question)
        {
            NotifyPropertyChanged("SendIcon");
        }

        protected override async Task OnAppearing()
        {
            await Task.Delay(500);
            // After a half-second delay, the swipe and send tutorials are requested together.
            await BradarexApp.Me.ShowTutorial(new[] { Models.Tutorial.TestSwipeID, Models.Tutorial.TestSendID });
        }

        #endregion

        #region Methods

        private async Task gradeTestClicked()
        {
            // The request passes CancellationToken.None, so it cannot be cancelled. A
            // GradeResponse's Answers go to onSendAnswersSucceeded, and failures go to ShowError.
            await this.RequestWithPopup<Net.Responses.GradeResponse, Answers>(Strings.loading_results,
                                         () => BradarexApp.Me.Server.GradeTest(this.Model, System.Threading.CancellationToken.None),
                                         this.onSendAnswersSucceeded,
                                         this.ShowError);
        }
        
        private async Task onSendAnswersSucceeded(Answers answers)
        {
            // Answers are stored and IsDone is set before the completion event, so listeners
            // receive a graded test. The result screen is then shown before this page is removed.
            Model.Add(answers);
            Model.IsDone = true;
            
            SyncEvent<TestCompletedEvent, TestCompletedEventArgs>.Fire(this, new TestCompletedEventArgs(this.Model));
            
            await BradarexApp.Me.ShowResult(Model);

            this.Navigation.RemovePageWithBindingContext(this);
        }
    

        #endregion
    }
}
