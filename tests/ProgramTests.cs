/*
 * Runs OneKeyTheater.exe as separate processes. It checks the exit codes and how the switches and
 * the single-instance lock act on a running instance, the registry and the screen.
 */
using System.Diagnostics;
using SingleInstance;
using Xunit;

namespace OneKeyTheater.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void AudioSwitchTellsWhetherTheDriverIsThere()
        {
            // The exit code must be 16 when the audio driver is reachable, and 0 when MONO_CONFIG
            // is removed.
            Assert.Equal(16, ProgramRun.Run("-audio"));
            Assert.Equal(0, ProgramRun.Run("-audio", withStandIns: false));
        }

        [Fact]
        public void StopSwitchEndsTheRunningInstanceInNormal()
        {
            Process resident = ProgramRun.StartResident();
            try
            {
                ProgramRun.SendEvent(ProgramRun.KeyEvent(ProgramRun.OneKeyDisplay));
                ProgramRun.WaitForMode(true);

                // -t must return 0 within 10 seconds. Then the resident must exit, leave no
                // command line value behind, and put screen and audio back to Normal.
                var stopwatch = Stopwatch.StartNew();
                Assert.Equal(0, ProgramRun.Run("-t"));
                Assert.True(stopwatch.ElapsedMilliseconds < 10000, "-t did not return at once");

                Assert.True(resident.WaitForExit(5000), "the running instance did not exit");
                Assert.Null(ProgramRun.ReadValue(MainForm.CommandLineRegKey));
                ProgramRun.WaitForMode(false);
            }
            finally
            {
                ProgramRun.End(resident);
            }
        }

        [Fact]
        public void StartThatFailsEndsWithAnErrorCode()
        {
            // With no display, the form cannot be made.
            Assert.Equal(1, ProgramRun.Run("", withDisplay: false));
        }

        [Fact]
        public void StopSwitchWithNoneRunningStartsAndClosesAtOnce()
        {
            // The value is cleared first, so a value found afterwards can only come from this run.
            ProgramRun.DeleteValue(MainForm.CommandLineRegKey);

            Assert.Equal(0, ProgramRun.Run("-t"));
            Assert.Null(ProgramRun.ReadValue(MainForm.CommandLineRegKey));
        }

        [Fact]
        public void LaunchWhileAnotherHoldsTheInstanceDoesNotStart()
        {
            // The lock is taken here under the program's own name. The launch must then exit with
            // 0 without writing PreviousMode, which is deleted first so that any write would show.
            using (var held = new SingleProgramInstance(AppMain.ProductMutexStr))
            {
                Assert.True(held.IsSingleInstance);

                ProgramRun.DeleteValue("PreviousMode");
                Assert.Equal(0, ProgramRun.Run(""));
                Assert.Null(ProgramRun.ReadValue("PreviousMode"));
            }
        }
    }
}
