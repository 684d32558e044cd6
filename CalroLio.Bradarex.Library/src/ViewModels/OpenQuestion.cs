/*
 * Renders an open question as an input field inside the generated question page and carries each
 * edit back into the model.
 */
using CalroLio.Bradarex.Library.Resources;

namespace CalroLio.Bradarex.Library.ViewModels
{
    /// <summary>
    /// Open question the user types into; the page reports every change back through the bradarexApp
    /// bridge.
    /// </summary>
    public class OpenQuestion : Question
    {
        #region Constants

        /// <summary>
        /// Tag that marks input messages from the page, kept distinct from the base class's "Link:
        /// " tag so both can share one callback.
        /// </summary>
        private const string OPEN_QUESTION = "Open: ";

        #endregion

        #region Overrides

        protected override string createHtmlPage_JavaScriptPart_Specific()
        {
            // Once the model has an Answer, the question is graded and no input handler is
            // emitted.
            if (HasAnswer)
            {
                return "";
            }
            else
            {
                string part = "";
                part += "function onOpenInputChanged(element) {";
                part += "   var newAnswer = element.value;";
                part += "   bradarexApp('" + OPEN_QUESTION + "' + newAnswer);";
                // An empty field is tinted light red, and a non-empty one turns white again.
                part += "    if (newAnswer == '' || newAnswer == null)";
                part += "        element.style.backgroundColor = '#ffcccc';";
                part += "    else";
                part += "        element.style.backgroundColor = '#ffffff';";
                part += "}";
                return part;
            }
        }

        protected override string createHtmlPage_AnswerPart()
        {
            Bradarex.Library.Models.OpenQuestion model = Model as Models.OpenQuestion;

            string answerPart = "";

            answerPart += "<h1>" + Strings.question_open_title + "</h1>";

            string type = "text";
            // Numeric questions get an HTML number input, so the web view can offer a numeric
            // keyboard.
            if (model.RequiresNumericAnswer)
            {
                type = "number";
            }

            answerPart += "<input type='" + type + "' placeholder='" + Strings.question_open_title + "' oninput='onOpenInputChanged(this)' ";

            // The value is HTML-encoded, which also turns ' into &#39;, so a stored answer cannot
            // end the single-quoted attribute early.
            if (model.HasGivenAnswer)
            {
                answerPart += "value='" + System.Net.WebUtility.HtmlEncode(model.GivenAnswer) + "' ";
            }

            answerPart += ">";
            return answerPart;
        }

        protected override void onCSharpMethodCalledFromJavaScript(string data)
        {
            // For example, "Open: 42" yields the answer "42". Any other message, such as a link
            // tap, goes to the base handler.
            if (data.StartsWith(OPEN_QUESTION))
            {
                answerChanged(data.Remove(0, OPEN_QUESTION.Length));
            }
            else
            {
                base.onCSharpMethodCalledFromJavaScript(data);
            }
        }

        /// <summary>
        /// The model is updated first, so listeners of AnswerGiven (the test view model refreshing
        /// its send icon) see the new HasGivenAnswer.
        /// </summary>
        private void answerChanged(string newAnswer)
        {
            (this.Model as Models.OpenQuestion).SetGivenAnswer(newAnswer);
            OnGivenAnswerChanged();
        }

        #endregion
    }
}
