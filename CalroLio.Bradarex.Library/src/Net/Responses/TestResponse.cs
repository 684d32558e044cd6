/*
 * Builds a Test from a reply root that carries the date and level, turning each question child
 * into an open or a multiple-choice question and adding them in document order.
 */
using CalroLio.Bradarex.Library.Extensions;
using CalroLio.Bradarex.Library.Models;
using System;
using System.Xml.Linq;

namespace CalroLio.Bradarex.Library.Net.Responses
{
	internal class TestResponse : Response<Test>
	{
		protected override Test Parse(XElement xml)
		{
			var test = new Test();
			test.Date = xml.GetAttributeValue<DateTime>(BradarexXml.Date);
			test.Level = xml.GetAttributeValue<int>(BradarexXml.Level);

			foreach (var el in xml.Elements(BradarexXml.Question))
			{
				var isOpenQuestion = el.GetAttributeValue(BradarexXml.QuestionType, StringExtensions.ToBradarexBool);

				Question question;

				// When the open flag is true, any option children are ignored; otherwise each
				// option's id becomes its number and its decoded txt becomes its text.
				if (isOpenQuestion)
				{
					question = new OpenQuestion();
				}
				else
				{
					var multipleChoiceQuestion = new MultipleChoiceQuestion();
					foreach (var optionEl in el.Elements(BradarexXml.Options))
					{
						var option = new Option();
						option.Number = optionEl.GetAttributeValue<int>(BradarexXml.ID);
						option.Text = optionEl.GetAttributeValue<string>(BradarexXml.Text).Base64Decode();
						multipleChoiceQuestion.AddOption(option);
					}

					question = multipleChoiceQuestion;
				}

				// Both kinds read their number and text from the same attributes, so these are set
				// once after the branch.
				question.Number = el.GetAttributeValue<int>(BradarexXml.QuestionNumber);
				question.Text = el.GetAttributeValue<string>(BradarexXml.Text).Base64Decode();

				test.Add(question);
			}

			return test;
		}
	}
}
