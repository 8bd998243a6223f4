/*
 * Sends trace strings to up to two outputs chosen at construction: an NLog file logger and a
 * DebugForm window. Each constructor runs LoggerInit, and all but the (bool, string) one then run
 * DebugFormInit. traceInfo writes every message to whichever outputs were enabled.
 */
using System.Text;
using NLog;
using NLog.Config;
using NLog.Targets;
using System.Windows.Forms;

namespace InformationTrace
{
    public class DebugInfoTrace
    {
        private bool traceByLog = false; // False is shown default.
        private string logFileName = Application.ProductName + " - DebugInfoTrace.txt";
        private Logger debugInfoTraceLogger = null;

        private bool traceByDbgForm = false;   // False is shown default.
        private DebugForm dbgForm = null;

        public DebugInfoTrace(bool traceByLog, bool traceByDbgForm)
        {
            LoggerInit(traceByLog, null);
            DebugFormInit(traceByDbgForm);
        }
        public DebugInfoTrace(bool traceByLog, string logFileName)
        {
            LoggerInit(traceByLog, logFileName);
        }
        public DebugInfoTrace(bool traceByLog, string logFileName, bool traceByDbgForm)
        {
            LoggerInit(traceByLog, logFileName);
            DebugFormInit(traceByDbgForm);
        }

        private void LoggerInit(bool traceByLog, string logFileName) 
        {
            this.traceByLog = traceByLog;
            if (!this.traceByLog) {
                return;
            }
            // A null or empty name keeps the default, which is built from the product name.
            if (logFileName != null && logFileName.Length > 0) {
                this.logFileName = logFileName;
            }

            LoggingConfiguration config = new LoggingConfiguration();

            // Step 2. Create targets and add them to the configuration 
            FileTarget fileTarget = new FileTarget();
            config.AddTarget("DebugInfoTrace", fileTarget);

            // Step 3. Set target properties 
            fileTarget.Encoding = Encoding.UTF8;
            // ${basedir} puts the file in the application's base directory. Each line holds a
            // timestamp to ten-thousandths of a second, four spaces, then the message, and the
            // backslashes escape '-' and ':' inside the date format.
            fileTarget.FileName = "${basedir}/" + this.logFileName;
            fileTarget.Layout = "${date:format=yyyy\\-MM\\-dd HH\\:mm\\:ss.ffff}    ${message}";

            // Step 4. Define rules
            LoggingRule rule1 = new LoggingRule("DebugInfoTraceLogger", LogLevel.Trace, fileTarget);
            config.LoggingRules.Add(rule1);

            // Step 5. Activate the configuration
            LogManager.Configuration = config;

            debugInfoTraceLogger = LogManager.GetLogger("DebugInfoTraceLogger");
        }
        private void DebugFormInit(bool traceByDbgForm)
        {
            this.traceByDbgForm = traceByDbgForm;
            if (!this.traceByDbgForm)
            {
                return;
            }
            dbgForm = new DebugForm();

            // Show is non-modal, so the constructor returns while the window stays open.
            dbgForm.Show();
        }

        public void traceInfo(string info)
        {
            if (traceByLog)
            {
                debugInfoTraceLogger.Trace(info);
            }

            // Each message gets "\r\n" so it appears on its own line in the box.
            if (traceByDbgForm && dbgForm != null && dbgForm.isTracing) 
            {
                dbgForm.SetText(info + "\r\n");
            }
        }
    }
}
