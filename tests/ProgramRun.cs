using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

// The tests share the registry and the stand-ins' folder.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OneKeyTheater.Tests
{
    /// <summary>
    /// Runs OneKeyTheater.exe under Mono as a user does, in the environment the tests run in.
    /// </summary>
    static class ProgramRun
    {
        public const string RegistryPath = "SOFTWARE\\OneKeyTheater\\OneKeyTheater";

        public static Process Start(string args, bool withStandIns = true, bool withDisplay = true)
        {
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OneKeyTheater.exe") + "\" " + args)
            {
                UseShellExecute = false
            };
            if (!withStandIns)
            {
                info.EnvironmentVariables.Remove("MONO_CONFIG");
            }
            if (!withDisplay)
            {
                info.EnvironmentVariables.Remove("DISPLAY");
            }
            return Process.Start(info);
        }

        /// <summary>
        /// Runs the program to its end and gives its exit code.
        /// </summary>
        public static int Run(string args, bool withStandIns = true, bool withDisplay = true)
        {
            using (var process = Start(args, withStandIns, withDisplay))
            {
                bool exited = process.WaitForExit(30000);
                if (!exited)
                {
                    process.Kill();
                }
                Assert.True(exited, "OneKeyTheater " + args + " did not exit");
                return process.ExitCode;
            }
        }

        public static void WaitUntil(Func<bool> condition, string what, int seconds = 30)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out waiting for " + what);
                Thread.Sleep(100);
            }
        }

        public static object ReadValue(string name)
        {
            using (var key = Registry.CurrentUser.OpenSubKey(RegistryPath))
            {
                return key == null ? null : key.GetValue(name);
            }
        }

        public static void DeleteValue(string name)
        {
            using (var key = Registry.CurrentUser.CreateSubKey(RegistryPath))
            {
                key.DeleteValue(name, false);
                // Mono writes a changed key out later, over what the program has written since.
                key.Flush();
            }
        }

        /// <summary>
        /// A file of the stand-ins' state folder that stubs/run sets up.
        /// </summary>
        public static string StandInFile(string name)
        {
            return Path.Combine(Environment.GetEnvironmentVariable("STANDIN_DIR"), name);
        }

        /// <summary>
        /// Raises a firmware event as the README says, and waits until the stand-in has taken it.
        /// </summary>
        public static void SendEvent(byte[] evtBytes)
        {
            string evtFile = StandInFile("WMIACPIEvent");
            File.WriteAllBytes(evtFile + ".tmp", evtBytes);
            File.Move(evtFile + ".tmp", evtFile);
            WaitUntil(() => !File.Exists(evtFile), "the event to be taken");
        }

        public static byte[] KeyEvent(byte key, int length = 64)
        {
            var evtBytes = new byte[length];
            evtBytes[1] = 0x19;
            evtBytes[4] = key;
            return evtBytes;
        }

        public const byte OneKeyDisplay = 0x84;

        /// <summary>
        /// Hands a form in this process a key press from another thread, as the WMI watcher does,
        /// and runs the form's messages until done() holds.
        /// </summary>
        public static void PressInProcess(MainForm form, Func<bool> done, string what)
        {
            GC.KeepAlive(form.Handle);
            var watcher = new Thread(() => form.ParseWMIEventData(KeyEvent(OneKeyDisplay)));
            watcher.Start();
            watcher.Join();
            WaitUntil(() =>
            {
                Application.DoEvents();
                return done();
            }, what, 10);
        }

        /// <summary>
        /// The display stand-in's gamma ramp: red, green and blue, 256 entries each.
        /// </summary>
        public static ushort[] ReadGamma()
        {
            byte[] bytes = File.ReadAllBytes(StandInFile("gamma"));
            var ramp = new ushort[bytes.Length / 2];
            Buffer.BlockCopy(bytes, 0, ramp, 0, bytes.Length);
            return ramp;
        }

        /// <summary>
        /// Waits until the gamma ramp's entry 128 and the MaxxAudio mode are those of a mode:
        /// 32768 and 0 for Normal, 32000 and 1 for Cinema.
        /// </summary>
        public static void WaitForMode(bool cinema)
        {
            ushort entry = (ushort)(cinema ? 32000 : 32768);
            string audioMode = cinema ? "1" : "0";
            WaitUntil(() =>
            {
                if (!File.Exists(StandInFile("gamma")) || !File.Exists(StandInFile("maxxaudio")))
                {
                    return false;
                }
                ushort[] ramp = ReadGamma();
                return ramp[128] == entry && ramp[256 + 128] == entry && ramp[512 + 128] == entry &&
                       File.ReadAllText(StandInFile("maxxaudio")).Trim() == audioMode;
            }, cinema ? "Cinema" : "Normal");
        }

        /// <summary>
        /// Starts the resident program on fresh stand-ins and waits until it has registered with the
        /// firmware and put the screen and audio to Normal.
        /// </summary>
        public static Process StartResident()
        {
            DeleteValue("PreviousMode");
            DeleteValue(MainForm.CommandLineRegKey);
            foreach (string name in new[] { "WMIACPI_IO", "WMIACPIEvent", "gamma", "maxxaudio" })
            {
                File.Delete(StandInFile(name));
            }
            var process = Start("");
            WaitUntil(() => File.Exists(StandInFile("WMIACPI_IO")), "the registration");
            WaitForMode(false);
            return process;
        }

        /// <summary>
        /// Ends a resident program however the test went, so the next test can start one.
        /// </summary>
        public static void End(Process process)
        {
            if (!process.HasExited)
            {
                process.Kill();
                process.WaitForExit(10000);
            }
            process.Dispose();
        }
    }
}
