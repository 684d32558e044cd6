/*
 * Maps a login reply root onto a new User: the id, the decoded nickname, the checksum, the level
 * and three yes/no flags read through ToBradarexBool. The email address and password hash are not
 * read here; Server.Login copies them from the user that was sent.
 */
using CalroLio.Bradarex.Library.Extensions;
using CalroLio.Bradarex.Library.Models;
using System.Xml.Linq;

namespace CalroLio.Bradarex.Library.Net.Responses
{
	internal class LoginResponse : Response<User>
	{
		protected override User Parse(XElement xml)
		{
			return new User
			{
				UserID = xml.GetAttributeValue<int>(BradarexXml.ID),
				Nickname = xml.GetAttributeValue<string>(BradarexXml.UserName).Base64Decode(),
				Checksum = xml.GetAttributeValue<int>(BradarexXml.Checksum),
				Level = xml.GetAttributeValue<int>(BradarexXml.Level),
				ReceiveEmails = xml.GetAttributeValue(BradarexXml.GetEmail, StringExtensions.ToBradarexBool),
				ReceiveNotifications = xml.GetAttributeValue(BradarexXml.GetNotification, StringExtensions.ToBradarexBool),
				NotificationSound = xml.GetAttributeValue(BradarexXml.NotificationSound, StringExtensions.ToBradarexBool)
			};
		}
	}
}
