/*
 * Checks that DebugInfoTrace writes each line both to its log file and to its debug window. It
 * also checks that the window's Stop Tracing and Clean Up controls change only what the window
 * shows.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using InformationTrace;
using Xunit;

namespace OneKeyTheater.Tests
{
    public class TraceTests
    {
        [Fact]
        public void TraceWritesTheLogFileAndTheDebugWindow()
        {
            // The log goes to the base folder under the given name. Any old copy is deleted so
            // that only this run's lines can satisfy the checks.
            string logFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TraceTests.txt");
            File.Delete(logFile);

            var trace = new DebugInfoTrace(true, "TraceTests.txt", true);
            // Single fails unless exactly one open form has this title.
            Form window = Application.OpenForms.Cast<Form>().Single(f => f.Text == "Debug Information Trace");
            try
            {
                var text = (TextBox)window.Controls.Find("m_TextBox_DebugInfo", true)[0];

                trace.traceInfo("first line");
                Assert.Equal("first line\r\n", text.Text);

                ((RadioButton)window.Controls.Find("m_RadioButton_StopTracing", true)[0]).PerformClick();
                trace.traceInfo("second line");
                Assert.Equal("first line\r\n", text.Text);

                ((Button)window.Controls.Find("m_Button_CleanUp", true)[0]).PerformClick();
                Assert.Equal("", text.Text);

                // Stop Tracing keeps lines out of the window only.
                string log = File.ReadAllText(logFile);
                Assert.Contains("    first line", log);
                Assert.Contains("    second line", log);
            }
            finally
            {
                // The window is closed so that a later run again finds a single one.
                window.Close();
            }
        }
    }
}
