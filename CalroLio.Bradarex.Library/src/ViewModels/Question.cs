/*
 * Base for question view models that present a question as one self-contained HTML page for a
 * hybrid web view. Html rebuilds the page on every read, in this order: styles from app resources,
 * script, title and text, the subclass's answer part, and, once the model has an Answer, the
 * explanation with "see also" links. Script on the page calls bradarexApp with tagged strings, and
 * these arrive in onCSharpMethodCalledFromJavaScript. A "Link: n" message runs the tapped command
 * of Links[n], so ModelChanged fills Links in the same order that the page numbers its rows.
 * Moving the carousel blurs the page's focus and hides the keyboard.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;

using CalroLio.Bradarex.Library.Commands;
using CalroLio.Bradarex.Library.Events;
using CalroLio.Bradarex.Library.Interfaces;
using CalroLio.Bradarex.Library.Resources;

namespace CalroLio.Bradarex.Library.ViewModels
{
    public abstract class Question : ViewModel<Models.Question>
    {
        #region Constants

        private const string LINK = "Link: ";

        #endregion

        #region Variables

        private RelayCommand<string> javascriptToCSharp;
        private IHybridWebView functions;
        private bool isCurrent;

        #endregion

        #region Initialization

        protected Question() { }

        #endregion

        #region Commands

        public RelayCommand<string> JavascriptToCSharp
        {
            // Built on first use. Messages from the page are refused while the view model is busy.
            get { return (javascriptToCSharp ?? (javascriptToCSharp = new RelayCommand<string>(onCSharpMethodCalledFromJavaScript, x => !IsBusy, this))); }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Position matters: the index that onLinkClicked sends back is an index into this
        /// collection.
        /// </summary>
        public ObservableCollection<Link> Links { get; } = new ObservableCollection<Link>();

        public IHybridWebView Functions
        {
            get { return functions; }
            set { Set(ref functions, value); }
        }



        /// <summary>
        /// Not cached and never notified here. Each read builds a fresh string from the current
        /// model.
        /// </summary>
        public string Html
        {
            get { return createHtmlPage(); }
        }

        public bool HasGivenAnswer
        {
            get { return Model.HasGivenAnswer; }
        }

        public bool IsCurrent
        {
            get { return isCurrent; }
            set { Set(ref isCurrent, value); }
        }

        public bool IsCorrect
        {
            get { return Model.IsCorrectlyAnswered; }
        }

        /// <summary>
        /// True once the model holds the graded answer. This is separate from HasGivenAnswer, which
        /// reflects the user's own input.
        /// </summary>
        public bool HasAnswer
        {
            get { return Model.Answer != null; }
        }

        #endregion

        #region Events

        public delegate void AnswerGivenHandler(Question question);
        public event AnswerGivenHandler AnswerGiven;

        #endregion

        #region Overrides

        public override void SetEvents(bool subscribe)
        {
            base.SetEvents(subscribe);
            // The same flag drives base events and the carousel event, so a later call with false
            // removes this handler again.
            SyncEvent<CarouselViewPositionChangedEvent, CarouselViewPositionChangedEventArgs>.Set(subscribe, onCarouselPositionChanged);
        }

        protected override async Task ModelChanged()
        {
            await base.ModelChanged();

            if (HasAnswer)
            {
                // Cleared first so that setting the model again does not append a second copy of
                // the links.
                Links.Clear();

                foreach (Bradarex.Library.Models.Link model in Model.Answer.Links)
                {
                    Link viewmodel = new Link();
                    await viewmodel.SetModel(model);
                    Links.Add(viewmodel);
                }
            }
        }

        #endregion

        #region Overridables

        protected abstract string createHtmlPage_JavaScriptPart_Specific();

        protected abstract string createHtmlPage_AnswerPart();

        #endregion

        #region Methods

        /// <summary>
        /// Raised by subclasses after the user's answer changes, so bindings and AnswerGiven
        /// subscribers both refresh.
        /// </summary>
        protected void OnGivenAnswerChanged()
        {
            NotifyPropertyChanged("HasGivenAnswer");
            AnswerGiven?.Invoke(this);
        }

        #endregion

        #region Events

        /// <summary>
        /// Any carousel move reaches every subscribed question, not only the current one. Both
        /// calls are skipped while Functions is null.
        /// </summary>
        private void onCarouselPositionChanged(object sender, CarouselViewPositionChangedEventArgs args)
        {
            Functions?.CSharpToJavascript("resetFocus()");
            Functions?.HideKeyboard();
        }

        #endregion

        #region HTML Creation

        private string createHtmlPage()
        {
            string content = "<!DOCTYPE html><html><head><meta name='viewport' content='width=device-width, initial-scale=1.0, maximum-scale=1.0'><title>" + string.Format(Strings.question_title_with_number, Model.Number) + "</title>" + createHtmlPage_StylePart() + "</head><body>" + createHtmlPage_JavaScriptPart();

            content += "<h1>" + string.Format(Strings.question_title_with_number, Model.Number) + "</h1> ";
            content += "<div class='textblock'>" + Model.Text + "</div>";

            content += createHtmlPage_AnswerPart();

            if (HasAnswer)
            {
                content += createHtmlPage_ExplanationPart();
            }

            content += "</body></html>";

            return content;
        }

        private string createHtmlPage_JavaScriptPart()
        {
            // resetFocus is always defined because onCarouselPositionChanged calls it whether or
            // not the question is graded.
            string javaScript = "<script type='text/javascript'>function resetFocus() { if (document != null && document.activeElement != null) document.activeElement.blur(); } " + createHtmlPage_JavaScriptPart_Specific();

            // The link handler is only needed when the explanation table with its clickable rows
            // is rendered.
            if (HasAnswer)
            {
                javaScript += "function onLinkClicked(linkIndex){";
                javaScript += "   bradarexApp('" + LINK + "' + linkIndex);";
                javaScript += "}";
            }

            javaScript += "</script>";
            return javaScript;
        }

        private string createHtmlPage_StylePart()
        {
            string fontSpecifier = "";

            if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.iOS)
            {
                fontSpecifier += "font-family: '-apple-system'; ";
            }

            string colorMain = colorToCssString(BradarexApp.Me.GetResource<Color>("colorMain"));
            double fontSizeNormal = BradarexApp.Me.GetResource<double>("fontSize_normal");
            double fontSizeXLarge = BradarexApp.Me.GetResource<double>("fontSize_xlarge");

            // Phones get fixed 25px side margins, while larger devices get 10% on each side.
            string totalMargin = Device.Idiom == TargetIdiom.Phone ? "25px" : "10%";

            string style = "<style>body, html, table { font-size: " + fontSizeNormal + "px; " + fontSpecifier + "color: black; } html, table { margin: 0; padding: 0; } body { margin: 0 " + totalMargin + " 0 " + totalMargin + "; padding: 0 0 25px 0; } html { -webkit-text-size-adjust: none; }h1 { font-weight: normal; font-size: " + fontSizeXLarge + "px; color: " + colorMain + "} .textblock { padding-bottom: 10px; } table, tr, td { border: 0; padding: 0; } .option, .option_image { padding-top: 15px; padding-bottom: 15px; } .seealso, .seealso_image { padding-top: 10px; padding-bottom: 10px; } .option_image, .seealso_image { vertical-align: top; } .option_image img { width: 30px; height: 30px; margin-right: 15px; } .seealso_image img { width: 40px; height: 40px; margin-right: 10px; } input { width: 100%; height: 30px; padding: 5px; border: 1px solid " + colorMain + "; font-size: " + fontSizeNormal + "px; " + fontSpecifier + "} ";

            if (Device.RuntimePlatform == Device.iOS)
            {
                style += "* { -webkit-tap-highlight-color: rgba(0,0,0,0); } ";
            }

            style += "</style>";

            return style;
        }

        private string colorToCssString(Color color)
        {
            // Channels in 0–1 are scaled to 0–255 and truncated, e.g. R = 0.5 gives 127 and R = 1
            // gives 255.
            return "rgb(" + ((int)(color.R * 255)) + "," + ((int)(color.G * 255)) + "," + ((int)(color.B * 255)) + ")";
        }

        protected string createHtmlPage_SingleOptionWithAnswer(Option option)
        {
            // The option's number is the image's alt text, and the option text goes into the cell
            // unchanged.
            return "<tr>" + string.Format("<td class='option_image'><img src='{0}' alt='{1}' />", createHtmlPage_GetAnswerIcon(option.IsSelected, option.IsCorrect), option.Model.Number) + "<td class='option'>" + option.Text + "</td></tr>";
        }

        private string createHtmlPage_GetAnswerIcon(bool selected, bool correct)
        {
            // For example, correct = false and selected = true gives
            // ".../img_app/icon_answer_incorrect_yours.png" on the server host.
            return BradarexApp.Me.Server.Host + "/website/img_app/icon_answer_" + (correct ? "correct" : "incorrect") + "_" + (selected ? "yours" : "other") + ".png";
        }

        private string createHtmlPage_ExplanationPart()
        {
            string explanation = "<h1>" + Strings.results_explanation_title + "</h1> ";
            explanation += "<div class='textblock'>" + Model.Answer.Explanation + "</div>";

            explanation += "<table>";

            // i advances in step with the loop over Links, so row i calls onLinkClicked(i), which
            // maps back to Links[i].
            int i = 0;
            foreach (Link link in this.Links)
            {
                // The alt text formats results_seealso_external with an empty argument and trims
                // what remains.
                explanation += string.Format("<tr onclick='onLinkClicked({0})'>", i) +
                                             "   <td class='seealso_image'><img src='" + BradarexApp.Me.Server.Host + "/website/img_app/icon_seealso.png' alt='" + string.Format(Strings.results_seealso_external, string.Empty).Trim() + "' /></td>" +
                                             "   <td class='seealso'>" + link.Text + "</td>" +
                                             "</tr>";
                i++;
            }

            explanation += "</table>";
            return explanation;
        }

        #endregion

        protected virtual void onCSharpMethodCalledFromJavaScript(string data)
        {
            // For example, "Link: 2" runs Links[2]'s TappedCommand with this question as its
            // parameter. A non-numeric suffix or an unknown tag is ignored here.
            if (data.StartsWith(LINK) && int.TryParse(data.Remove(0, LINK.Length), out int linkIndex))
            {
                Links[linkIndex]
                    .TappedCommand?
                    .Execute(this);
            }
        }
    }
}
