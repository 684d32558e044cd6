using Xunit;

namespace Bradarex.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheLoginFormShowsOnFirstStart()
        {
            using var website = new Website();
            using var phone = new Phone();
            string screen = phone.Run(website);
            Assert.Contains("Entry", screen);
        }
    }
}
