using System.Collections.Generic;
using System.Linq;

namespace CalroLio.Bradarex.Library.Models
{
    public class MultipleChoiceQuestion : Question
    {
        public override QuestionType Type => QuestionType.MultipleChoice;

        public List<Option> Options { get; } = new List<Option>();

        /// <summary>
        /// The number of the selected option, or null when none is selected.
        /// </summary>
        public override string GivenAnswer => Options.FirstOrDefault(x => x.IsSelected)?.Number.ToString();

        public void AddOption(Option option)
        {
            option.Question = this;
            Options.Add(option);
        }
    }
}
