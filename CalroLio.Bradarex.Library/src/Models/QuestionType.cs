/*
 * Whether a question takes free text or a choice among options.
 */
namespace CalroLio.Bradarex.Library.Models
{
    public enum QuestionType
    {
        Open,
        MultipleChoice
    }
}
