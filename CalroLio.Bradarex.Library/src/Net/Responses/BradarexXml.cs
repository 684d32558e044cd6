/*
 * Holds the element and attribute names used in the server's XML replies and some request fields,
 * so parsers and requests share one spelling of each name. Several constants carry the same
 * string, and each parser picks one by context, so changing one of a duplicated pair affects only
 * the code that uses that constant.
 */
using System;

namespace CalroLio.Bradarex.Library.Net.Responses
{
	internal sealed class BradarexXml
	{
		public const string AppID = "appId";

		public const string Email = "email";
		public const string Password = "passwd2";

		// Login result
		public const string UserName = "userName";
		/// <summary>
		/// UserID is "userId", but LoginResponse takes the user's number from ID ("id") instead.
		/// </summary>
		public const string UserID = "userId";
		public const string Message = "message";
		public const string Level = "level";

		public const string Date = "date";

		public const string Correct = "correct";

		public const string Answers = "answers";
		public const string Answer = "answer";
		/// <summary>
		/// The numbered answer names sit beside Answer, which GradeResponse uses as the element
		/// name of each graded answer.
		/// </summary>
		public const string Answer_1 = "answer1";
		public const string Answer_2 = "answer2";
		public const string Answer_3 = "answer3";
		public const string Answer_4 = "answer4";

		public const string TestDate = "testdate";

		public const string Done = "done";

		public const string Error = "error";
		/// <summary>
		/// ID and LevelID are both "id"; ID is read from reply roots, error roots and options, and
		/// LevelID from level elements in the server settings.
		/// </summary>
		public const string ID = "id";
		public const string Checksum = "chk";
		public const string Questions = "questions";
		public const string Question = "question";
		public const string QuestionNumber = "nr";
		public const string QuestionIntro = "intro";
		public const string Options = "option";
		public const string Value = "value";
		public const string Explanation = "explanation";

		public const string MoreID = "moreId";
		public const string MoreText = "moreTxt";
		public const string SeeAlso = "seeAlso";
		/// <summary>
		/// SeeAlsoUrl repeats Url ("url") and SeeAlsoText repeats Text ("txt"); each pair names
		/// attributes on different elements.
		/// </summary>
		public const string SeeAlsoUrl = "url";
		public const string SeeAlsoText = "txt";
		public const string Text = "txt";

		public const string Login = "login";

		public const string Banner = "banner";

		// Banner
		public const string Url = "url";
		public const string Image = "img";
		public const string ImageRaw = "imgRaw";

		public const string Niveau = "niveau";
		public const string Name = "nm";
		public const string Password_Register = "ww";
		public const string DateOfBirth = "geb";
		public const string Gender = "gesl";
		public const string Niveau_Register = "niv";

		/// <summary>
		/// QuestionType is the "open" flag on a question element; TestResponse converts it with
		/// ToBradarexBool to choose between an open and a multiple-choice question.
		/// </summary>
		public const string QuestionType = "open";
		public const string Action = "action";

		public const string GetEmail = "getEmail";
		public const string GetNotification = "getNotification";

		public const string NotificationToken = "notificationToken";
		public const string ExtraValue = "extraValue";

		public const string NotificationSound = "notificationSound";
		public const string NotificationVibration = "notificationVibration";
		public const string NotificationLight = "notificationLight";

		// Server settings
		public const string LevelID = "id";
		public const string LevelName_Short = "shortName";
		public const string LevelName_Medium = "mediumName";
		public const string LevelName_Long = "longName";
		public const string HasGroups = "hasGroups";

		public const string DeviceModel = "deviceModel";
		public const string DeviceOEM = "deviceOEM";
		public const string DeviceOSVersion = "deviceOSVersion";
	}
}
