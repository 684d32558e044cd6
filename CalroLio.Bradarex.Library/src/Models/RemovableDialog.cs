using CalroLio.Bradarex.Library.Resources;
using System;
using System.Collections.Generic;

namespace CalroLio.Bradarex.Library.Models
{
    /// <summary>
    /// A yes/no dialog the user can switch off; the choice is kept under its ID.
    /// </summary>
    public class RemovableDialog : Model
    {
        private static readonly Guid testAlreadyDoneID = new Guid("6f1d2c3a-8b4e-4f0a-9c71-2e5d8a3b7c10");

        public static IEnumerable<Guid> AllIDs => new[] { testAlreadyDoneID };

        public Guid ID { get; }

        public string Title { get; }

        public string Content { get; }

        private RemovableDialog(Guid id, string title, string content)
        {
            ID = id;
            Title = title;
            Content = content;
        }

        /// <summary>
        /// Asks whether a test that was already done should be done again. All tests share the
        /// dialog's ID, so switching it off applies to every test.
        /// </summary>
        public static RemovableDialog CreateTestAlreadyDoneDialog(Test test)
        {
            return new RemovableDialog(testAlreadyDoneID, Strings.dialog_do_test_title, Strings.dialog_do_test_content_done);
        }
    }
}
