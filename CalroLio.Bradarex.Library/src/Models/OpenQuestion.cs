/*
 * Holds a free-text question whose answer is whatever string SetGivenAnswer last stored, so
 * GivenAnswer stays null until it is called.
 */
namespace CalroLio.Bradarex.Library.Models
{
    public class OpenQuestion : Question
    {
        private string givenAnswer;

        public override QuestionType Type => QuestionType.Open;

        public override string GivenAnswer => givenAnswer;

        public bool RequiresNumericAnswer { get; set; }

        public void SetGivenAnswer(string answer)
        {
            givenAnswer = answer;
        }
    }
}
