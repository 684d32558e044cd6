using CalroLio.Bradarex.Library.Net.Responses;

namespace CalroLio.Bradarex.Library.Net.Requests
{
	internal abstract class RequestWithUserID : Request
	{
		/// <summary>
		/// The signed-in user, -1 when there is none.
		/// </summary>
		public static int UserID { get; set; } = -1;

		protected RequestWithUserID(string action) : base(action)
		{
			this.Add(BradarexXml.UserID, UserID.ToString());
		}
	}
}
