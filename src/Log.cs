/*
 * Catches unhandled exceptions and passes them to Write, which logs exceptions from the UI thread
 * as Error and those from other threads as Fatal.
 */
using System;
using System.Threading;


namespace Cylatra
{
    public partial class Log
    {
        public static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            Exception ex = e.Exception;
            if (ex == null)
            { // No Message
                return;
            }
            Write("UI Exception:", Log.MessageType.Error, ex);
        }
        public static void CurrentDomain_NonUI_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject need not be an Exception; if it is not, the as-cast gives null and
            // nothing is logged.
            Exception ex = e.ExceptionObject as Exception;
            if (ex == null)
            { // No Message
                return;
            }

            // The IsTerminating flag goes into the message text, so the log shows whether the
            // process was ending.
            Write("No-UI Exception:(IsTerminating:" + e.IsTerminating.ToString() + ")", Log.MessageType.Fatal, ex);
        }
    }
}
