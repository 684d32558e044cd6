using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalroLio.Bradarex.Library.ViewModels
{
    /// <summary>
    /// Multiple choice question; tapping an option row reports its number through the bradarexApp
    /// bridge. Once graded, the options are shown with the answer.
    /// </summary>
    public class MultipleChoiceQuestion : Question
    {
        #region Properties
        private readonly List<Option> options = new List<Option>();
        #endregion

        #region Methodes
        protected override async Task ModelChanged()
        {
            await base.ModelChanged();

            options.Clear();
            foreach (Models.Option model in (Model as Models.MultipleChoiceQuestion).Options)
            {
                Option viewmodel = new Option();
                await viewmodel.SetModel(model);
                options.Add(viewmodel);
            }
        }

        protected override string createHtmlPage_JavaScriptPart_Specific()
        {
            // Once an answer has arrived the rows are not tappable any more.
            if (HasAnswer)
            {
                return "";
            }
            else
            {
                string part = "";
                part += "function onOptionClicked(number) {";
                part += "   bradarexApp('' + number);";
                // The tapped row is shown in bold, the other rows in normal text.
                part += "   var rows = document.getElementsByClassName('option_row');";
                part += "   for (var i = 0; i < rows.length; i++)";
                part += "       rows[i].style.fontWeight = (rows[i].id == 'option' + number) ? 'bold' : 'normal';";
                part += "}";
                return part;
            }
        }

        protected override string createHtmlPage_AnswerPart()
        {
            string answerPart = "<table>";

            foreach (Option option in options)
            {
                if (HasAnswer)
                {
                    answerPart += createHtmlPage_SingleOptionWithAnswer(option);
                }
                else
                {
                    answerPart += string.Format("<tr id='option{0}' class='option_row' onclick='onOptionClicked({0})' style='font-weight: {1};'>", option.Model.Number, option.IsSelected ? "bold" : "normal") + "<td class='option'>" + option.Text + "</td></tr>";
                }
            }

            answerPart += "</table>";
            return answerPart;
        }

        protected override void onCSharpMethodCalledFromJavaScript(string data)
        {
            // A bare number is an option tap; anything else goes to the base handler, which
            // handles link taps.
            if (int.TryParse(data, out int optionNumber))
            {
                answerChanged(optionNumber);
            }
            else
            {
                base.onCSharpMethodCalledFromJavaScript(data);
            }
        }

        private void answerChanged(int optionNumber)
        {
            foreach (Option option in options)
            {
                option.IsSelected = (option.Model.Number == optionNumber);
            }
            OnGivenAnswerChanged();
        }
        #endregion
    }
}
