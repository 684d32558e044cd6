/*
 * Request with action "disableEmails"; it adds no fields of its own.
 */
namespace CalroLio.Bradarex.Library.Net.Requests
{
	internal class DisableEmailsRequest : EmailRequest
	{
		public DisableEmailsRequest() : base("disableEmails")
		{
		}
	}
}
