namespace CalroLio.Bradarex.Library.Models.Messages
{
    /// <summary>
    /// An error, from the server or from the app itself; its text is under "error_" + id.
    /// </summary>
    public class Error : Message
    {
        private const string UNKNOWN = "1";
        private const string NO_CONNECTION = "connection";
        private const string FAILED_TO_GET_CALENDAR = "calendar";

        protected override string ResourcePrefix => "error_";

        public Error(string id, string extraValue) : base(id, extraValue)
        {
        }

        /// <summary>
        /// The general error, also used when a reply cannot be read.
        /// </summary>
        public static Error Unknown() => new Error(UNKNOWN, null);

        public static Error NoConnection() => new Error(NO_CONNECTION, null);

        public static Error FailedToGetCalendar() => new Error(FAILED_TO_GET_CALENDAR, null);
    }
}
