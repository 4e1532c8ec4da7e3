using Xunit;

namespace Tests
{
    public class SmokeTest
    {
        [Fact]
        public void TestHostRuns()
        {
            Assert.True(true);
        }
    }
}
