/*
 * Checks both directions of the server protocol. XML documents are turned into models through
 * Response<T>.Parse with a response type, and an error document becomes an Error with a looked-up
 * text. Request objects are encoded as form-URL-encoded bodies, which fieldsOf decodes back into a
 * name-to-value map for the asserts. Several tests set static request state (DeviceInfo, UserID)
 * before building requests, which is why the class shares the "Library" collection with the other
 * library tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using CalroLio.Bradarex.Library.Models;
using CalroLio.Bradarex.Library.Models.Messages;
using CalroLio.Bradarex.Library.Net;
using CalroLio.Bradarex.Library.Net.Requests;
using CalroLio.Bradarex.Library.Net.Responses;
using CalroLio.Bradarex.Library.Resources;
using Xunit;

namespace Bradarex.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after the other, so the static request state set
    /// here is not changed by another test at the same time.
    /// </summary>
    [Collection("Library")]
    public class NetLibraryTests
    {
        /// <summary>
        /// The server sends text attributes as Base64 of UTF-8, so expected texts are encoded the
        /// same way; the accented Spanish words below exercise the UTF-8 step.
        /// </summary>
        private static string b64(string text) => Convert.ToBase64String(Encoding.UTF8.GetBytes(text));

        private static async Task<Dictionary<string, string>> fieldsOf(Request request)
        {
            // Reading the content as a string gives the exact body that would be posted.
            string body = await request.AsFormUrlEncodedContent().ReadAsStringAsync();
            // Pairs are split on '&' and '=' before URL-decoding. This works because encoded
            // values carry '&' and '=' escaped, as "a b&c" in the form test does. A repeated field
            // name would make ToDictionary throw, and a pair without '=' would fail on x[1].
            return body.Split('&').Select(x => x.Split('=')).ToDictionary(x => WebUtility.UrlDecode(x[0]), x => WebUtility.UrlDecode(x[1]));
        }

        [Fact]
        public void GoodDocumentsParseToTheirModels()
        {
            User user = Response<User>.Parse<LoginResponse>($"<login id=\"7\" userName=\"{b64("Ana")}\" chk=\"4711\" level=\"2\" getEmail=\"1\" getNotification=\"0\" notificationSound=\"1\"/>").Model;
            // The 1/0 flags become booleans, and the Base64 userName is decoded into Nickname.
            Assert.Equal((7, "Ana", 4711, 2, true, false, true), (user.UserID, user.Nickname, user.Checksum, user.Level, user.ReceiveEmails, user.ReceiveNotifications, user.NotificationSound));

            Calendar calendar = Response<Calendar>.Parse<CalendarResponse>("<calendar level=\"2\"><testdate date=\"2024-12-30\" done=\"1\"/><testdate date=\"2025-01-02\" done=\"0\"/></calendar>").Model;
            // The level is given once on the calendar element and ends up on every test date, so
            // both dates show 2.
            Assert.Equal("2024-12-30 True 2, 2025-01-02 False 2", string.Join(", ", calendar.Tests.Select(x => $"{x.Date:yyyy-MM-dd} {x.IsDone} {x.Level}")));

            Test test = Response<Test>.Parse<TestResponse>($"<test date=\"2025-01-02\" level=\"2\"><question nr=\"1\" open=\"0\" txt=\"{b64("¿Qué?")}\"><option id=\"1\" txt=\"{b64("sí")}\"/><option id=\"2\" txt=\"{b64("no")}\"/></question><question nr=\"2\" open=\"1\" txt=\"{b64("casa")}\"/></test>").Model;
            // open="0" gives a MultipleChoiceQuestion with its options; open="1" gives an
            // OpenQuestion.
            var choice = Assert.IsType<MultipleChoiceQuestion>(test.Questions[0]);
            Assert.Equal("1 ¿Qué? sí,no", $"{choice.Number} {choice.Text} {string.Join(",", choice.Options.Select(x => x.Text))}");
            // Each parsed option points back to the question that holds it.
            Assert.Same(choice, choice.Options[1].Question);
            Assert.Equal("casa", Assert.IsType<OpenQuestion>(test.Questions[1]).Text);

            Answers answers = Response<Answers>.Parse<GradeResponse>($"<grade><answer question=\"1\" correct=\"2\" txt=\"{b64("Porque")}\" moreTxt=\"{b64("Más")}\" moreId=\"13\"><seeAlso url=\"{b64("https://a.example")}\" txt=\"{b64("Ver")}\"/></answer><answer question=\"2\" correct=\"casa\" txt=\"{b64("Casa")}\"/></grade>").Model;
            Answer first = answers.Items[0];
            Assert.Equal("1 2 Porque", $"{first.QuestionNumber} {first.CorrectAnswer} {first.Explanation}");
            // The moreTxt and moreId attributes of an answer become an in-app link that comes
            // before the links from its seeAlso children.
            Assert.Equal("Más 13", $"{Assert.IsType<BradarexLink>(first.Links[0]).Text} {((BradarexLink)first.Links[0]).PageID}");
            Assert.Equal("Ver https://a.example", $"{Assert.IsType<ExternalLink>(first.Links[1]).Text} {((ExternalLink)first.Links[1]).URL}");
            // An answer without those attributes or children gets an empty list, not null.
            Assert.Empty(answers.Items[1].Links);

            ServerSettings settings = Response<ServerSettings>.Parse<ServerSettingsResponse>("<settings hasGroups=\"1\"><level id=\"1\" shortName=\"A1\" mediumName=\"Niveau 1\" longName=\"Beginners\"/><level id=\"2\" shortName=\"A2\" mediumName=\"Niveau 2\" longName=\"Gevorderd\"/></settings>").Model;
            Assert.True(settings.HasGroups);
            Assert.Equal("1 A1 Niveau 1 Beginners, 2 A2 Niveau 2 Gevorderd", string.Join(", ", settings.Levels.Select(x => $"{x.Number} {x.ShortName} {x.MediumName} {x.LongName}")));

            Form form = Response<Form>.Parse<FormResponse>("<form title=\"Register\" message=\"Hi\" buttonText=\"Send\"><field fieldId=\"1\" type=\"string\" name=\"Nickname\" mandatory=\"1\" maxLength=\"20\"/><field fieldId=\"5\" type=\"list\" name=\"Level\" mandatory=\"0\" value=\"0\"><option text=\"Choose\" value=\"0\"/><option text=\"A1\" value=\"1\"/></field></form>").Model;
            Assert.Equal("Register Hi Send", $"{form.Title} {form.Message} {form.ButtonText}");
            // Attributes that are left out, such as maxLength on the list and mustMatch on both
            // fields, parse to -1.
            Assert.Equal("1 string Nickname True 20 -1, 5 list Level False -1 -1", string.Join(", ", form.Fields.Select(x => $"{x.FieldID} {x.Type} {x.Name} {x.Mandatory} {x.MaxLength} {x.MustMatch}")));
            Assert.Equal("Choose=0 A1=1", string.Join(" ", form.Fields[1].Options.Select(x => $"{x.Text}={x.Value}")));
        }

        [Fact]
        public void AnErrorDocumentTurnsIntoAnErrorWithItsText()
        {
            // The same bare error document is accepted by all seven response types, whatever model
            // they would otherwise hold.
            const string xml = "<error id=\"2\"/>";
            var errors = new Error[]
            {
                Response<User>.Parse<LoginResponse>(xml).Error,
                Response<Calendar>.Parse<CalendarResponse>(xml).Error,
                Response<Test>.Parse<TestResponse>(xml).Error,
                Response<Answers>.Parse<GradeResponse>(xml).Error,
                Response<ServerSettings>.Parse<ServerSettingsResponse>(xml).Error,
                Response<Form>.Parse<FormResponse>(xml).Error,
                Response<Message>.Parse<MessageResponse>(xml).Error
            };

            // MessageID stays the string "2", Text comes from the resource error_2, and ExtraValue
            // is null. The ?. operators make a missing Error fail this comparison instead of
            // throwing.
            Assert.All(errors, error => Assert.Equal(("2", Strings.error_2, (string)null), (error?.MessageID, error?.Text, error?.ExtraValue)));
            // Without this check, an empty resource could make the text comparison pass with
            // nothing on either side.
            Assert.False(string.IsNullOrEmpty(Strings.error_2));
        }

        /// <summary>
        /// The login passes a token it can cancel; a website that does not answer within the 30 seconds is still an error.
        /// </summary>
        [Fact]
        public async Task ARequestWithATokenThatTimesOutEndsInAnError()
        {
            // Disposing the responder at the end of the test stops it for the tests that follow.
            using var website = new Responder(null);

            // The token source is never cancelled, so only the timeout can end this request.
            var response = await LibraryApp.Me.Server.GetServerSettings(new System.Threading.CancellationTokenSource().Token);

            // A timeout is reported with the message ID of Error.Unknown.
            Assert.Equal(Error.Unknown().MessageID, response.Error?.MessageID);
            // Exactly one request reached the site, so the timeout is not followed by a retry.
            Assert.Single(website.Requests);
        }

        [Fact]
        public async Task LoginPostsEmailPasswordHashAndDevice()
        {
            // The result is discarded; the read only runs the getter of LibraryApp.Me before any
            // request is built.
            _ = LibraryApp.Me;
            // DeviceInfo is static, so every request built afterwards takes its device fields from
            // this test double.
            Request.DeviceInfo = new TestDeviceInfo();
            var request = new LoginRequest(new User { EmailAddress = "demo@example.com", PasswordHashed = Server.HashPassword("demo") });
            // The device ID is added in a separate async step, which must finish before the body
            // is read.
            await request.AppendFirebaseDeviceID();

            var fields = await fieldsOf(request);

            Assert.Equal("login Spaans demo@example.com", $"{fields["action"]} {fields["appId"]} {fields["email"]}");
            // The password is posted as passwd2 in the form of 32 lowercase hex characters.
            Assert.Matches("^[0-9a-f]{32}$", fields["passwd2"]);
            Assert.Equal("device-1 Phone 1 Maker 13", $"{fields["deviceId"]} {fields["deviceModel"]} {fields["deviceOEM"]} {fields["deviceOSVersion"]}");
        }

        [Fact]
        public async Task TestRequestsPostLevelDateAndAnswers()
        {
            _ = LibraryApp.Me;
            // UserID is static and is read when a request is built. It is set back to -1 right
            // after building, before the asserts, so a failing assert does not leave it set for
            // later tests.
            RequestWithUserID.UserID = 7;
            var test = new Test { Level = 2, Date = new DateTime(2025, 1, 2) };
            var choice = new MultipleChoiceQuestion { Number = 1 };
            choice.AddOption(new Option { Number = 1 });
            // Only option 2 is selected, so the grade request sends "2" as answer1. The open
            // question sends its given text as answer2.
            choice.AddOption(new Option { Number = 2, IsSelected = true });
            var open = new OpenQuestion { Number = 2 };
            open.SetGivenAnswer("casa");
            test.Add(choice);
            test.Add(open);

            var calendar = await fieldsOf(new CalendarRequest(2));
            var get = await fieldsOf(new GetTestRequest(test));
            var grade = await fieldsOf(new GradeTestRequest(test));
            RequestWithUserID.UserID = -1;

            Assert.Equal("calendar 7 2", $"{calendar["action"]} {calendar["userId"]} {calendar["level"]}");
            Assert.Equal("test 7 2 2025-01-02", $"{get["action"]} {get["userId"]} {get["level"]} {get["date"]}");
            Assert.Equal("grade 2 2025-01-02 2 casa", $"{grade["action"]} {grade["level"]} {grade["date"]} {grade["answer1"]} {grade["answer2"]}");
        }

        [Fact]
        public async Task NotificationRequestsAppendDeviceIdAndToken()
        {
            _ = LibraryApp.Me;
            Request.DeviceInfo = new TestDeviceInfo();
            var login = new LoginForNotificationsRequest();
            await login.AppendFirebaseDeviceID();
            await login.AppendFirebaseToken();
            // The false value is posted as "0".
            var setting = new NotificationSettingRequest("sound", false);
            await setting.AppendFirebaseDeviceID();

            var loginFields = await fieldsOf(login);
            var settingFields = await fieldsOf(setting);

            Assert.Equal("loginForNotifications device-1 token-1", $"{loginFields["action"]} {loginFields["deviceId"]} {loginFields["notificationToken"]}");
            Assert.Equal("notificationSetting device-1 sound 0", $"{settingFields["action"]} {settingFields["deviceId"]} {settingFields["subaction"]} {settingFields["value"]}");
            // The setting request had only the device ID appended, so no token field is posted
            // with it.
            Assert.False(settingFields.ContainsKey("notificationToken"));
        }

        [Fact]
        public async Task FormSubmitPostsEachValueUnderItsFieldID()
        {
            _ = LibraryApp.Me;
            // The IDs 1 and 3 are not consecutive, and "a b&c" holds a space and an '&' to test
            // the encoding on the way out.
            var values = new Dictionary<int, string> { { 1, "Ana" }, { 3, "a b&c" } };

            var change = await fieldsOf(FormRequest.Submit(new User { UserID = 7 }, FormType.ChangeNickname, values));
            var register = await fieldsOf(FormRequest.Submit(null, FormType.Registration, values));

            // Each value is posted under value[ID], next to the form type's name and the user's
            // ID.
            Assert.Equal("submitForm ChangeNickname 7 Ana a b&c", $"{change["action"]} {change["form"]} {change["userId"]} {change["value[1]"]} {change["value[3]"]}");
            // Without a user, userId is posted as -1.
            Assert.Equal("Registration -1", $"{register["form"]} {register["userId"]}");
        }
    }
}
