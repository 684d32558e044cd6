using CalroLio.Bradarex.Library.Models;
using CalroLio.Bradarex.Library.Net.Responses;

namespace CalroLio.Bradarex.Library.Net.Requests
{
	internal class GradeTestRequest : TestRequest
	{
		/// <summary>
		/// Sends the given answer of each question as answer{number}.
		/// </summary>
		public GradeTestRequest(Test test) : base("grade", test)
		{
			foreach (var question in test.Questions)
			{
				this.Add(BradarexXml.Answer + question.Number, question.GivenAnswer);
			}
		}
	}
}
