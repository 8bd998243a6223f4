/*
 * Drives Gamma and MainForm inside the test process. It checks the ramps written to the gamma
 * state file, the gamma estimate, the refusal of a ramp of the wrong size, and how a stored mode
 * outside the known ones is read.
 */
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace OneKeyTheater.Tests
{
    /// <summary>
    /// The rules that the key's mode change rests on, run in this process on the stand-ins.
    /// </summary>
    public class GammaTests
    {
        [Fact]
        public void BrightnessReachesTheTopEntryAndValuesAreClamped()
        {
            var gamma = new Gamma(null);

            // A brightness of 2 must give every entry of all three channels 65280, that is 255 <<
            // 8, and a brightness of 0 must give every entry 0.
            Assert.True(gamma.SetGamma(1, 2, 1));
            Assert.All(ProgramRun.ReadGamma(), entry => Assert.Equal(65280, entry));

            Assert.True(gamma.SetGamma(1, 0, 1));
            Assert.All(ProgramRun.ReadGamma(), entry => Assert.Equal(0, entry));

            // Half brightness takes the top entry from white to mid-grey, 128 << 8.
            Assert.True(gamma.SetGamma(1, 0.5, 1));
            ushort[] ramp = ProgramRun.ReadGamma();
            for (int channel = 0; channel < 3; channel++)
            {
                // This is entry 255 of each 256-entry channel: index 255 for red, 511 for green
                // and 767 for blue.
                Assert.Equal(32768, ramp[channel * 256 + 255]);
            }
        }

        [Fact]
        public void GetGammaEstimatesTheStoredRamp()
        {
            File.Delete(ProgramRun.StandInFile("gamma"));

            Assert.InRange(new Gamma(null).GetGamma(Gamma.GammaOperation.GetGammaOnly), 0.97f, 0.99f);
        }

        [Fact]
        public void RampOfAnotherLengthIsRefused()
        {
            File.Delete(ProgramRun.StandInFile("gamma"));

            // Three 256-entry channels make 768 entries, so 767 must be refused before anything is
            // written.
            Assert.False(new Gamma(null).SetGamma(new ushort[767]));
            Assert.False(File.Exists(ProgramRun.StandInFile("gamma")));
        }

        [Fact]
        public void StoredModeOutOfRangeCountsAsCinema()
        {
            using (var key = Registry.CurrentUser.CreateSubKey(MainForm.ProductRegistryPath))
            {
                key.SetValue("PreviousMode", 8, RegistryValueKind.DWord);
            }
            // Taken as it is, 8 would step to 1, Cinema.
            using (var form = new MainForm(null))
            {
                // The press must store 0, Normal, just as it does after Cinema.
                ProgramRun.PressInProcess(form, () => 0.Equals(ProgramRun.ReadValue("PreviousMode")), "PreviousMode 0");
            }
        }
    }
}
