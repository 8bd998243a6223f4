using System.Diagnostics;
using System.IO;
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
                Assert.Equal(0, ProgramRun.ReadGamma()[0]);

                ProgramRun.SendEvent(ProgramRun.KeyEvent(ProgramRun.OneKeyDisplay));
                ProgramRun.WaitForMode(false);
                Assert.Equal(1, ProgramRun.ReadValue("PreviousMode"));

                // The stand-in takes an event only once the one before has been handled, so once an
                // event is taken, the one before it is done.
                ProgramRun.SendEvent(ProgramRun.KeyEvent(ProgramRun.OneKeyDisplay, 63));
                ProgramRun.SendEvent(ProgramRun.KeyEvent(0x83));
                Assert.Equal(1, ProgramRun.ReadValue("PreviousMode"));
                ProgramRun.SendEvent(ProgramRun.KeyEvent(ProgramRun.OneKeyDisplay, 65));
                Assert.Equal(1, ProgramRun.ReadValue("PreviousMode"));
            }
            finally
            {
                ProgramRun.End(resident);
            }
        }
    }
}
