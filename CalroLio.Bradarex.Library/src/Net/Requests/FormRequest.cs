using CalroLio.Bradarex.Library.Models;
using CalroLio.Bradarex.Library.Net.Responses;
using System.Collections.Generic;

namespace CalroLio.Bradarex.Library.Net.Requests
{
	internal class FormRequest : Request
	{
		private const string FORM = "form";

		private FormRequest(string action, FormType formType) : base(action)
		{
			this.Add(FORM, formType.ToString());
		}

		public static FormRequest Get(FormType formType)
		{
			return new FormRequest("getForm", formType);
		}

		/// <summary>
		/// Sends each value as value[fieldID], with the id of the given user (-1 when there is none, as when registering).
		/// </summary>
		public static FormRequest Submit(User user, FormType formType, Dictionary<int, string> values)
		{
			var request = new FormRequest("submitForm", formType);
			request.Add(BradarexXml.UserID, user == null ? "-1" : user.UserID.ToString());

			foreach (var value in values)
			{
				request.Add(BradarexXml.Value + "[" + value.Key + "]", value.Value);
			}

			return request;
		}
	}
}
