/*
 * Builds the form view model from one server form document and checks, field by field, which error
 * popup each kind of field shows for given values. The constructor deserializes the XML and waits
 * for SetModel. field<T> then picks a field by its fieldId and asserts its view-model type. check
 * listens to the popup event around a single CheckValidity call. Because xUnit creates a new class
 * instance for every test, each test starts from the untouched form and an empty popup list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CalroLio.Bradarex.Library.Events;
using CalroLio.Bradarex.Library.Helpers;
using CalroLio.Bradarex.Library.ViewModels.Forms;
using Xunit;

namespace Bradarex.Tests
{
    /// <summary>
    /// Each field of a form the server sends checks its own rule and shows its error as a popup.
    /// </summary>
    [Collection("Library")]
    public class FormLibraryTests
    {
        /// <summary>
        /// Six fields, one per kind of rule: a length limit, a mandatory password, a field that
        /// must match field 2, an optional int with bounds, a list whose preset value is the first
        /// option, and a mandatory checkbox.
        /// </summary>
        private const string xml = @"<form title=""Register"" message="""" buttonText=""Send"">
  <field fieldId=""1"" type=""string"" name=""Nickname"" mandatory=""1"" maxLength=""5"" errorWhenEmpty=""Nickname empty"" errorWhenInvalid=""Nickname too long""/>
  <field fieldId=""2"" type=""password"" name=""Password"" mandatory=""1"" errorWhenEmpty=""Password empty""/>
  <field fieldId=""3"" type=""password"" name=""Repeat"" mandatory=""1"" mustMatch=""2"" errorWhenEmpty=""Repeat empty"" errorWhenInvalid=""Passwords differ""/>
  <field fieldId=""4"" type=""int"" name=""Age"" mandatory=""0"" minValue=""1"" maxValue=""10"" errorWhenInvalid=""Age 1 to 10""/>
  <field fieldId=""5"" type=""list"" name=""Level"" mandatory=""1"" value=""0"" errorWhenEmpty=""Choose a level"">
    <option text=""Choose"" value=""0""/>
    <option text=""A1"" value=""1""/>
  </field>
  <field fieldId=""6"" type=""checkbox"" name=""Terms"" mandatory=""1"" errorWhenEmpty=""Accept the terms""/>
</form>";

        private readonly Form form = new Form();
        private readonly List<string> popups = new List<string>();

        public FormLibraryTests()
        {
            // A constructor cannot await, so the task is waited on here; Fields only holds the
            // fields after SetModel has finished.
            form.SetModel(Serialization.Deserialize<CalroLio.Bradarex.Library.Models.Form>(xml)).Wait();
        }

        private T field<T>(int fieldID) where T : FormField
        {
            // Single fails when no field or more than one field has the ID, and IsType fails
            // unless the field's type is exactly T.
            return Assert.IsType<T>(form.Fields.Single(x => x.Model.FieldID == fieldID));
        }

        /// <summary>
        /// Checks the field as submitting does and gives the popup it showed, or null when it is valid.
        /// </summary>
        private async Task<string> check(FormField field)
        {
            // Only popups sent by the field under check are recorded, so a popup raised for
            // another field cannot be taken for this one's error.
            Func<object, PopupEventArgs, Task<bool>> show = (sender, args) =>
            {
                if (sender == field)
                {
                    popups.Add(args.Message);
                }
                return Task.FromResult(true);
            };
            // Clearing first keeps the popup of an earlier check in the same test from being
            // returned again.
            popups.Clear();
            PopupEvent.Subscribe(show);
            try
            {
                bool valid = await field.CheckValidity();
                // Validity and popups must agree: the field is invalid exactly when it showed a
                // popup.
                Assert.Equal(valid, popups.Count == 0);
                // SingleOrDefault throws if one check showed two popups, so each test also proves
                // a field reports at most one error.
                return popups.SingleOrDefault();
            }
            finally
            {
                // Unsubscribing in finally keeps a failed assertion from leaving the handler on
                // the event for later tests.
                PopupEvent.Unsubscribe(show);
            }
        }

        [Fact]
        public async Task MandatoryFieldWithOnlySpacesShowsTheEmptyError()
        {
            var nickname = field<StringField>(1);

            // Three spaces count as empty, so the mandatory rule wins and the empty error is shown
            // rather than a length error.
            nickname.Value = "   ";

            Assert.Equal("Nickname empty", await check(nickname));
        }

        [Fact]
        public async Task StringLongerThanMaxLengthShowsTheInvalidError()
        {
            var nickname = field<StringField>(1);

            // "Ana12" has 5 characters, equal to maxLength 5, and passes; "Ana123" has 6 and
            // fails, so the limit is inclusive.
            nickname.Value = "Ana12";
            Assert.Null(await check(nickname));
            nickname.Value = "Ana123";
            Assert.Equal("Nickname too long", await check(nickname));
        }

        [Fact]
        public async Task RepeatedPasswordMustMatchItsField()
        {
            var password = field<PasswordField>(2);
            var repeat = field<PasswordField>(3);
            password.Value = "geheim";

            // The values differ only in the case of the first letter, so the match with field 2 is
            // case-sensitive.
            repeat.Value = "Geheim";
            Assert.Equal("Passwords differ", await check(repeat));
            repeat.Value = "geheim";
            Assert.Null(await check(repeat));
        }

        [Fact]
        public async Task IntOutsideItsInclusiveBoundsShowsTheInvalidError()
        {
            var age = field<IntField>(4);

            // 0 and 11 lie just outside minValue 1 and maxValue 10, while 1 and 10 sit on the
            // bounds and pass.
            age.Value = "0";
            Assert.Equal("Age 1 to 10", await check(age));
            age.Value = "1";
            Assert.Null(await check(age));
            age.Value = "10";
            Assert.Null(await check(age));
            age.Value = "11";
            Assert.Equal("Age 1 to 10", await check(age));
        }

        [Fact]
        public async Task IntThatIsNoNumberShowsTheInvalidErrorButAnEmptyOptionalOnePasses()
        {
            var age = field<IntField>(4);

            // A value that does not parse as a number gives the invalid error, not the empty one.
            age.Value = "5a";
            Assert.Equal("Age 1 to 10", await check(age));
            // Field 4 has mandatory="0", so an empty value skips both the empty and the bounds
            // checks.
            age.Value = "";
            Assert.Null(await check(age));
        }

        [Fact]
        public async Task MandatoryCheckboxMustBeTicked()
        {
            var terms = field<CheckboxField>(6);

            // A checkbox starts unticked, which counts as empty for a mandatory field.
            Assert.Equal("Accept the terms", await check(terms));
            terms.IsChecked = true;
            Assert.Null(await check(terms));
            // Ticking writes "1" into the model value that the form submits.
            Assert.Equal("1", terms.Model.Value);
        }

        [Fact]
        public async Task MandatoryListMustHaveAChoiceOtherThanTheFirst()
        {
            var level = field<ListField>(5);

            // The preset value 0 selects the first option, "Choose", which counts as no choice.
            Assert.Equal("Choose a level", await check(level));
            level.SelectedIndex = 1;
            Assert.Null(await check(level));
            // Selecting index 1 stores that option's value, "1", in the model.
            Assert.Equal("1", level.Model.Value);
        }
    }
}
