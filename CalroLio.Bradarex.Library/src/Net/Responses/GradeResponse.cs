/*
 * Reads a grading reply in which each answer child becomes an Answer holding its question number,
 * correct answer, decoded explanation and a list of links.
 */
using CalroLio.Bradarex.Library.Extensions;
using CalroLio.Bradarex.Library.Models;
using System.Xml.Linq;

namespace CalroLio.Bradarex.Library.Net.Responses
{
	internal class GradeResponse : Response<Answers>
	{
		protected override Answers Parse(XElement xml)
		{
			var answers = new Answers();

			foreach (var el in xml.Elements(BradarexXml.Answer))
			{
				var answer = new Answer();
				answer.QuestionNumber = el.GetAttributeValue<int>(BradarexXml.Question);
				answer.CorrectAnswer = el.GetAttributeValue<string>(BradarexXml.Correct);
				answer.Explanation = el.GetAttributeValue<string>(BradarexXml.Text).Base64Decode();

				// Read with the true flag and then checked for null, so an answer without moreTxt
				// gets no internal link; when moreTxt is present, moreId supplies the page number.
				var moreText = el.GetAttributeValue<string>(BradarexXml.MoreText, true);
				if (moreText != null)
				{
					answer.Links.Add(new BradarexLink
					{
						Text = moreText.Base64Decode(),
						PageID = el.GetAttributeValue<int>(BradarexXml.MoreID)
					});
				}

				// Each seeAlso child adds an external link after the internal one, in document
				// order; an answer with no such children gets no external links.
				var seeAlso = el.Elements(BradarexXml.SeeAlso);
				if (seeAlso != null)
				{
					foreach (var alsoElement in seeAlso)
					{
						answer.Links.Add(new ExternalLink
						{
							Text = alsoElement.GetAttributeValue<string>(BradarexXml.SeeAlsoText).Base64Decode(),
							URL = alsoElement.GetAttributeValue<string>(BradarexXml.SeeAlsoUrl).Base64Decode()
						});
					}
				}

				answers.Items.Add(answer);
			}

			return answers;
		}
	}
}
