/*
 * Entry point that does one of three things: answers an audio-driver probe, runs the overlay form
 * as the only instance, or passes a close request from a later launch to the running one. A named
 * mutex wrapper decides which launch is first. The first launch shows MainForm until it exits. A
 * later launch with -t writes the Command Line value that MainForm's 500 ms timer consumes; any
 * other later launch just returns 0.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using Microsoft.Win32;
using SingleInstance;

namespace OneKeyTheater
{
    internal static class AppMain
    {
        /// <summary>
        /// Every launch must pass the same name so later launches detect the first one.
        /// </summary>
        public const    string  ProductMutexStr         =   "Zalvevia-OKT";
        public const    int     DefaultReturnCode       =   0;
        public const    int     ErrorReturnCode         =   1;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            try
            {
                //set the global exception handler
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(UnhandledExceptionHandler);

                // For Audio
                if (args != null && args.Length > 0)
                {
                    CommandLine.Utility.Arguments CommandLine =
                            new CommandLine.Utility.Arguments(args);

                    // An audio argument turns the run into a probe. The exit code is
                    // Audio.AudioDriverExistCode when the driver is present and 0 otherwise, and
                    // no window or mutex is created.
                    if (CommandLine["audio"] != null)
                    {
                        // detecting audio driver
                        if (Audio.IsAudioDriverExist())
                        {
                            return Audio.AudioDriverExistCode;
                        }

                        return DefaultReturnCode;
                    }
                }

                // Judging whether last instance is closed.
                using (SingleProgramInstance SPI = new SingleProgramInstance(ProductMutexStr))
                {
                    // The using block keeps the mutex wrapper alive for the whole Application.Run,
                    // so later launches see the first instance until its form exits.
                    if (SPI.IsSingleInstance)
                    {
                        Application.Run(new MainForm(args));
                    }
                    else
                    {
                        CommandLineArgsParse(args);
                    }
                    
                }
            }
            catch (Exception ex)
            {
                DebugInfoTrace(ex);
                // Only failures that escape the steps above reach here and give exit code 1.
                return ErrorReturnCode;
            }

            return DefaultReturnCode;
        }

        /// <summary>
        /// Only the t key matters. The value written is the non-empty string -t, which is what
        /// CheckAPNeedToClose treats as a request.
        /// </summary>
        private static void CommandLineArgsParse(string[] args)
        {
            try
            {
                if ( (null ==  args) || (args.Length == 0) )
                {
                    return ;
                }

                CommandLine.Utility.Arguments CommandLine   =
                            new CommandLine.Utility.Arguments(args);

                if (CommandLine["t"] != null)
                {
                    Microsoft.Win32.RegistryKey appReg
                                                    =   Microsoft.Win32.Registry.CurrentUser.CreateSubKey(MainForm.ProductRegistryPath);
                    // The running instance reads and deletes this value within about 500 ms.
                    appReg.SetValue(MainForm.CommandLineRegKey, "-t",
                                    Microsoft.Win32.RegistryValueKind.String);
                    appReg.Close();

                    return ;
                }
           }
            catch (Exception ex)
            {
                DebugInfoTrace(ex);
            }
        }

        //Exception handler
        //# Parameters
        //  - sender: event sender
        //  - args: exception argument info
        public static void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs args)
        {
            try
            {
                // A non-Exception ExceptionObject gives null here; the Exception overload then
                // throws on ex.Message, and that exception is caught below instead.
                Exception e = args.ExceptionObject as Exception;
                if(!(args.ExceptionObject is ThreadAbortException))
                    DebugInfoTrace(e);
            }
            catch(Exception ex)
            {
                DebugInfoTrace(ex);
            }
        }


        /// <summary>
        /// Empty body, so trace text built by the Exception overload is dropped.
        /// </summary>
        private static void DebugInfoTrace(string dbgInfo)
        {
        }

        private static void DebugInfoTrace(Exception ex)
        {
            string    ExInfoStr     =   "Exception: " + ex.Message +
                                        "\r\nException Information: " + 
                                        ex.ToString() + "\r\n";
            DebugInfoTrace(ExInfoStr);
        }
    }
}
