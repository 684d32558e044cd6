/*
 * Login request: sends the user's email address and the hashed password kept on the user, not a
 * plain password.
 */
using CalroLio.Bradarex.Library.Models;
using CalroLio.Bradarex.Library.Net.Responses;

namespace CalroLio.Bradarex.Library.Net.Requests
{
	internal class LoginRequest : Request
	{
		public LoginRequest(User user) : base(BradarexXml.Login)
		{
			this.Add(BradarexXml.Email, user.EmailAddress);
			this.Add(BradarexXml.Password, user.PasswordHashed);
		}
	}
}
