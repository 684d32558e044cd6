/*
 * Request with action "enableEmails"; it adds no fields of its own.
 */
namespace CalroLio.Bradarex.Library.Net.Requests
{
	internal class EnableEmailsRequest : EmailRequest
	{
		public EnableEmailsRequest() : base("enableEmails")
		{
		}
	}
}
