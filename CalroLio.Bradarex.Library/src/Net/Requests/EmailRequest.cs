/*
 * Shared base for the email on and off requests; adds nothing itself.
 */
namespace CalroLio.Bradarex.Library.Net.Requests
{
	internal abstract class EmailRequest : RequestWithUserID
	{
		protected EmailRequest(string action) : base(action)
		{
		}
	}
}
