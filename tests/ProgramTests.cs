using System.Diagnostics;
using Xunit;

namespace OneKeyTheater.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void StopSwitchEndsTheRunningInstance()
        {
            Process resident = ProgramRun.StartResident();
            try
            {
                Assert.Equal(1, ProgramRun.ReadValue("PreviousMode"));

                var stopwatch = Stopwatch.StartNew();
                Assert.Equal(0, ProgramRun.Run("-t"));
                Assert.True(stopwatch.ElapsedMilliseconds < 10000, "-t did not return at once");

                Assert.True(resident.WaitForExit(5000), "the running instance did not exit");
                Assert.Null(ProgramRun.ReadValue("Command Line"));
            }
            finally
            {
                ProgramRun.End(resident);
            }
        }
    }
}
