using CalroLio.Bradarex.Library.Resources;

namespace CalroLio.Bradarex.Library.Models.Messages
{
    /// <summary>
    /// A message from the server, given by its id; the text comes from the resources.
    /// </summary>
    public class Message : Model
    {
        public string MessageID { get; }

        /// <summary>
        /// A value sent along with the message, such as the new nickname.
        /// </summary>
        public string ExtraValue { get; }

        /// <summary>
        /// The text under the key "message_" + id, or null when there is none.
        /// </summary>
        public string Text => Strings.ResourceManager.GetString(ResourcePrefix + MessageID, Strings.Culture);

        protected virtual string ResourcePrefix => "message_";

        public Message()
        {
        }

        public Message(string id, string extraValue)
        {
            MessageID = id;
            ExtraValue = extraValue;
        }
    }
}
