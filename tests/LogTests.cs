/*
 * Checks Log's output by measuring what each action appends to a log file: Logged records the
 * file's length, runs the action, then reads from that offset. Each test calls Log.Init first or
 * inside the action, and the assertions pin down the exact line layout, level, logger type and
 * exception text.
 */
using System;
using System.IO;
using System.Threading;
using log4net;
using Xunit;

namespace Cylatra.Tests
{
    public class LogTests
    {
        static readonly string NL = Environment.NewLine;
        /// <summary>
        /// Strips .vshost.exe before .exe, so Foo.vshost.exe yields Foo; stripping .exe first would
        /// leave Foo.vshost.
        /// </summary>
        static readonly string Name = AppDomain.CurrentDomain.FriendlyName.Replace(".vshost.exe", "").Replace(".exe", "");
        static readonly string Base = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>Runs the action and returns what it added to the log file.</summary>
        static string Logged(Action action, string path = null)
        {
            // Defaults to Base/System/Logs/<Name>.log.txt; tests that redirect Log pass their own
            // path.
            path = path ?? Path.Combine(Base, "System", "Logs", Name + ".log.txt");
            // A missing file counts as empty; taking the length before the action means only the
            // action's output is returned.
            long start = File.Exists(path) ? new FileInfo(path).Length : 0;
            action();
            // FileShare.ReadWrite allows opening the file while another handle still has it open
            // for writing.
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                stream.Position = start;
                return new StreamReader(stream).ReadToEnd();
            }
        }

        [Fact]
        public void Write_LogsEachOverloadAtItsLevel()
        {
            Log.Init();
            var ex = new InvalidOperationException("broken");
            string text = Logged(() =>
            {
                Log.Write("plain", Log.MessageType.Debug);
                Log.Write("typed", Log.MessageType.Info, typeof(LogTests));
                Log.Write("failed", Log.MessageType.Warn, ex);
                Log.Write("typed failure", Log.MessageType.Error, ex, typeof(LogTests));
            });

            // The two spaces after DEBUG mark an empty logger name for the untyped overload, while
            // the untyped exception overload logs as System.Object.
            Assert.Contains("DEBUG  - plain" + NL, text);
            Assert.Contains("INFO Cylatra.Tests.LogTests - typed" + NL, text);
            Assert.Contains("WARN System.Object - failed" + NL + "System.InvalidOperationException: broken", text);
            Assert.Contains("ERROR Cylatra.Tests.LogTests - typed failure" + NL + "System.InvalidOperationException: broken", text);
        }

        [Fact]
        public void Assert_LogsInfoOnlyWhenConditionIsFalse()
        {
            Log.Init();
            // Assert writes at Info only for a false condition; a true one appends nothing, so the
            // read is empty.
            Assert.Contains("INFO  - not held" + NL, Logged(() => Log.Assert(false, "not held")));
            Assert.Equal("", Logged(() => Log.Assert(true, "held", typeof(LogTests))));
        }

        [Fact]
        public void ThreadException_LogsErrorWithTheException()
        {
            Log.Init();
            string text = Logged(() => Log.Application_ThreadException(null, new ThreadExceptionEventArgs(new InvalidOperationException("ui broken"))));

            Assert.Contains("ERROR System.Object - UI Exception:" + NL + "System.InvalidOperationException: ui broken", text);
            // A null exception in the event args produces no output.
            Assert.Equal("", Logged(() => Log.Application_ThreadException(null, new ThreadExceptionEventArgs(null))));
        }

        [Fact]
        public void UnhandledException_LogsFatalOnlyForAnException()
        {
            Log.Init();
            string text = Logged(() => Log.CurrentDomain_NonUI_UnhandledException(null, new UnhandledExceptionEventArgs(new InvalidOperationException("worker broken"), true)));

            Assert.Contains("FATAL System.Object - No-UI Exception:(IsTerminating:True)" + NL + "System.InvalidOperationException: worker broken", text);
            // An ExceptionObject that is not an Exception is ignored, so nothing is appended.
            Assert.Equal("", Logged(() => Log.CurrentDomain_NonUI_UnhandledException(null, new UnhandledExceptionEventArgs("not an exception", false))));
        }

        [Fact]
        public void Init_WritesUnderRunTimeWhenThatFolderExists()
        {
            string runTime = Path.Combine(Base, "RunTime");
            // Creating RunTime before Init makes Init write to RunTime/Logs instead of
            // System/Logs.
            Directory.CreateDirectory(runTime);
            try
            {
                string text = Logged(() =>
                {
                    Log.Init();
                    Log.Write("run time", Log.MessageType.Info);
                }, Path.Combine(runTime, "Logs", Name + ".log.txt"));

                Assert.Contains("INFO  - run time" + NL, text);
            }
            finally
            {
                // Shutdown closes the log4net appenders so the folder can be deleted; finally runs
                // it even when the assertion fails.
                LogManager.Shutdown();
                Directory.Delete(runTime, true);
            }
        }

        [Fact]
        public void Init_WithFolderAndName_WritesThere()
        {
            string text = Logged(() =>
            {
                // The expected path shows the folder resolves under the base directory.
                Log.Init("FolderLogs", "app.txt");
                Log.Write("chosen folder", Log.MessageType.Info);
            }, Path.Combine(Base, "FolderLogs", "app.txt"));

            Assert.Contains("INFO  - chosen folder" + NL, text);
        }
    }
}
