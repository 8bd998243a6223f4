/*
 * Checks that Arguments accepts the -, -- and / prefixes and takes a value after = or :. A bare
 * switch must give "true", and a plain word or an absent name must give null.
 */
using CommandLine.Utility;
using Xunit;

namespace OneKeyTheater.Tests
{
    public class ArgumentsTests
    {
        [Fact]
        public void SwitchFormsAndValues()
        {
            var arguments = new Arguments(new[] { "-t", "--audio", "/x", "-name=value", "/mode:2", "plain" });

            Assert.Equal("true", arguments["t"]);
            Assert.Equal("true", arguments["audio"]);
            Assert.Equal("true", arguments["x"]);
            Assert.Equal("value", arguments["name"]);
            Assert.Equal("2", arguments["mode"]);
            Assert.Null(arguments["plain"]);
            Assert.Null(arguments["missing"]);
        }
    }
}
