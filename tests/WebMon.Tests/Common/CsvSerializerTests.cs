using Xunit;

namespace WebMon.Tests.Common
{
    public class SmokeTests
    {
        [Fact]
        public void Runs() { Assert.True(true); }
    }
}
