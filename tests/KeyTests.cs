/*
 * Checks the key handling end to end. A resident program registers in the firmware IO file, and
 * each One Key Display event switches screen and audio between Normal and Cinema. Other events
 * must change nothing, and a press handed in from another thread must move the form on the form's
 * own thread.
 */
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace OneKeyTheater.Tests
{
    public class KeyTests
    {
        [Fact]
        public void StartRegistersWithTheFirmwareInNormal()
        {
            Process resident = ProgramRun.StartResident();
            try
            {
                // After registration the IO buffer must still be 128 bytes long and hold these
                // bytes at these offsets.
                byte[] io = File.ReadAllBytes(ProgramRun.StandInFile("WMIACPI_IO"));

                Assert.Equal(128, io.Length);
                Assert.Equal(0x01, io[0]);
                Assert.Equal(0x10, io[1]);
                Assert.Equal(0x09, io[8]);
                Assert.Equal(0x03, io[9]);
                Assert.Equal(1, io[0x10]);
                // Cinema is stored as the previous mode; the screen and audio were put to Normal.
                Assert.Equal(1, ProgramRun.ReadValue("PreviousMode"));
            }
            finally
            {
                ProgramRun.End(resident);
            }
        }

        [Fact]
        public void EachPressAlternatesTheModeAndOtherEventsChangeNothing()
        {
            Process resident = ProgramRun.StartResident();
            try
            {
                // Cinema is stored at start, so the first press stores Normal and shows Cinema.
                ProgramRun.SendEvent(ProgramRun.KeyEvent(ProgramRun.OneKeyDisplay));
                ProgramRun.WaitForMode(true);
                Assert.Equal(0, ProgramRun.ReadValue("PreviousMode"));
                // In Cinema the first red entry of the ramp must be 0.
                Assert.Equal(0, ProgramRun.ReadGamma()[0]);

                ProgramRun.SendEvent(ProgramRun.KeyEvent(ProgramRun.OneKeyDisplay));
                ProgramRun.WaitForMode(false);
                Assert.Equal(1, ProgramRun.ReadValue("PreviousMode"));

                // An event of another length or key changes nothing, so the press after it still
                // switches the mode.
                bool cinema = false;
                // None of these may count as a press: two are 63 and 65 bytes long instead of 64,
                // and one carries key 0x83 instead of 0x84. Each is followed by a real press, so
                // the waits expect Cinema, Normal, Cinema. Had one been taken as a press, it and
                // the real press would cancel out and the wait would time out.
                foreach (byte[] other in new[] { ProgramRun.KeyEvent(ProgramRun.OneKeyDisplay, 63),
                                                 ProgramRun.KeyEvent(0x83),
                                                 ProgramRun.KeyEvent(ProgramRun.OneKeyDisplay, 65) })
                {
                    cinema = !cinema;
                    ProgramRun.SendEvent(other);
                    ProgramRun.SendEvent(ProgramRun.KeyEvent(ProgramRun.OneKeyDisplay));
                    ProgramRun.WaitForMode(cinema);
                }
            }
            finally
            {
                ProgramRun.End(resident);
            }
        }

        [Fact]
        public void PressFromTheWatcherThreadMovesTheOverlayOnTheFormsThread()
        {
            // With this set, touching a control from a thread other than the one that made it
            // throws. The overlay can only reach the corner if the press is passed to the form's
            // thread.
            Control.CheckForIllegalCrossThreadCalls = true;
            try
            {
                using (var form = new MainForm(null))
                {
                    // The corner lies 96 pixels in from the right and bottom of the primary
                    // screen's working area.
                    var shown = new Point(Screen.PrimaryScreen.WorkingArea.Width - 96,
                                          Screen.PrimaryScreen.WorkingArea.Height - 96);
                    ProgramRun.PressInProcess(form, () => form.Location == shown, "the overlay in the corner");
                }
            }
            finally
            {
                // The setting is static, so it is set back for the tests that follow.
                Control.CheckForIllegalCrossThreadCalls = false;
            }
        }
    }
}
