/*
 * Request with action "test"; the test is passed on to TestRequest.
 */
using CalroLio.Bradarex.Library.Models;

namespace CalroLio.Bradarex.Library.Net.Requests
{
	internal class GetTestRequest : TestRequest
	{
		public GetTestRequest(Test test) : base("test", test)
		{
		}
	}
}
