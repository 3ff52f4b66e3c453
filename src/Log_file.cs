namespace Cylatra
{
    using System;
    using System.Text;
    using log4net;
    using System.IO;
using System.Reflection;

    public partial class Log
    {
		private const string LOG_REPOSITORY = "Default";

		static ILog m_log;

      
		/// <summary>
		/// Initializes a new instance of the <see cref="Log"/> class.
		/// </summary>
		private Log()
		{
		}
		/// <summary>
		/// Initializes the logger with the specified settings.
		/// </summary>
		public static void Init()
		{
            // Configuration comes from the embedded resource, rewritten as text in memory before
            // log4net parses it.
            Assembly curAssembly = typeof(Log).Assembly;
		
            Stream stream = curAssembly.GetManifestResourceStream("Cylatra.config.txt");

                byte[] assemblyData = new byte[stream.Length];
                stream.Read(assemblyData, 0, Convert.ToInt32(stream.Length));
                stream.Close();

                string config = Encoding.UTF8.GetString(assemblyData);
                string programName = AppDomain.CurrentDomain.FriendlyName;

                // Strip ".vshost.exe" before ".exe", otherwise "App.vshost.exe" would leave
                // "App.vshost" instead of "App".
                programName = programName.Replace(".vshost.exe", "");
                programName = programName.Replace(".exe", "");

                string logFileName = programName + ".log.txt";
                // Every "log.txt" in the configuration becomes the program-specific name, for
                // example "App.log.txt".
                config = config.Replace("log.txt", logFileName);

                
                // Doubled backslashes in the resource become the platform separator, so later
                // patterns must be built with that separator too.
                string localConfig = config.Replace(@"\\", "" + Path.DirectorySeparatorChar);

                // The log folder is switched to RunTime only when a RunTime directory exists under
                // the application base directory.
                if (System.IO.Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "RunTime"))
                {
                    localConfig = localConfig.Replace("System\\Logs\\".Replace('\\', Path.DirectorySeparatorChar), "RunTime\\Logs\\".Replace('\\', Path.DirectorySeparatorChar));                
                }        
                byte[] configData = Encoding.UTF8.GetBytes(localConfig);
            
                MemoryStream ms_stream = new MemoryStream(configData);
               log4net.Config.XmlConfigurator.Configure(ms_stream);
                ms_stream.Close();
            
        }


        public static void Init(string FolderName, string LogName)
        {
            Assembly curAssembly = typeof(Log).Assembly;

            Stream stream = curAssembly.GetManifestResourceStream("Cylatra.config.txt");

            byte[] assemblyData = new byte[stream.Length];
            stream.Read(assemblyData, 0, Convert.ToInt32(stream.Length));
            stream.Close();

            string config = Encoding.UTF8.GetString(assemblyData);

            // LogName is used verbatim here, without the program name prefix that the
            // parameterless overload adds.
            config = config.Replace("log.txt", LogName);


            string localConfig = config.Replace(@"\\", "" + Path.DirectorySeparatorChar);

            // A separator is appended after FolderName, so FolderName should not end with one.
            localConfig = localConfig.Replace("System\\Logs\\".Replace('\\', Path.DirectorySeparatorChar), FolderName + Path.DirectorySeparatorChar);


            byte[] configData = Encoding.UTF8.GetBytes(localConfig);

            MemoryStream ms_stream = new MemoryStream(configData);
            log4net.Config.XmlConfigurator.Configure(ms_stream);
            ms_stream.Close();

        }

        /// <summary>
        /// Writes a message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="messageType">Type of the message.</param>
        public static void Write(string message, MessageType messageType)
        {
            DoLog(message, messageType);
        }

        /// <summary>
        /// Writes the message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="messageType">Type of the message.</param>
        /// <param name="type">Type from where the log method is called.</param>
        public static void Write(string message, MessageType messageType, Type type)
        {
            // No exception is attached; the given type selects the log4net logger.
            DoLog(message, messageType, null, type);
        }

        /// <summary>
        /// Writes the message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="messageType">Type of the message.</param>
        /// <param name="ex">Exception</param>
        public static void Write(string message, MessageType messageType, Exception ex)
        {
            // typeof(object) serves as the logger type when the caller gives none.
            DoLog(message, messageType, ex, typeof(object));
        }

        /// <summary>
        /// Writes the message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="messageType">Type of the message.</param>
        /// <param name="ex">Exception</param>
        /// <param name="type">Type from where the log method is called.</param>
        public static void Write(string message, MessageType messageType, Exception ex, Type type)
        {
            DoLog(message, messageType, ex, type);
        }

        /// <summary>
        /// Asserts the specified condition.
        /// </summary>
        /// <param name="condition">if set to <c>true</c> [condition].</param>
        /// <param name="message">The message.</param>
        public static void Assert(bool condition, string message)
        {
            Assert(condition, message, typeof(object));
        }

        /// <summary>
        /// Logs the message as information if the specified condition is false.
        /// </summary>
        /// <param name="condition">if set to <c>true</c> [condition].</param>
        /// <param name="message">The message.</param>
        /// <param name="type">Type from where the log method is called.</param>
        public static void Assert(bool condition, string message, Type type)
        {
            // A false condition is logged at Info level only; a true condition writes nothing.
            if (!condition)
            {
                Write(message, Log.MessageType.Info);    
            }            
        }

        /// <summary>
        /// Realizes the action of the log. 
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="messageType">Type of the message.</param>
        private static void DoLog(string message, MessageType messageType)
        {
            // Any failure while logging is swallowed here, so this overload never throws to its
            // caller.
            try
            {
                m_log = LogManager.GetLogger("");

                
                // A value outside the listed members logs nothing.
                switch (messageType)
                {
                    case MessageType.Debug:
                        m_log.Debug(message);

                        break;
                    case MessageType.Info:
                        m_log.Info(message);

                        break;
                    case MessageType.Warn:
                        m_log.Warn(message);

                        break;
                    case MessageType.Error:
                        m_log.Error(message);

                        break;
                    case MessageType.Fatal:
                        m_log.Fatal(message);

                        break;
                }
            }
            catch
            {
                return;
            }

        }

        /// <summary>
        /// Realizes the action of the log 
        /// asociating one exception and one type.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="messageType">Type of the message.</param>
        /// <param name="ex">The ex.</param>
        /// <param name="dstType">Type of the DST.</param>
        private static void DoLog(string message, MessageType messageType, Exception ex, Type dstType)
        {
            // Unlike the overload above, this one has no catch, so logging errors reach the
            // caller. m_log is reassigned on every call and holds only the last logger used.
            m_log = LogManager.GetLogger(dstType);
            switch (messageType)
            {
                case MessageType.Debug:
                    m_log.Debug(message, ex);
                    break;

                case MessageType.Info:
                    m_log.Info(message, ex);
                    break;

                case MessageType.Warn:
                    m_log.Warn(message, ex);
                    break;

                case MessageType.Error:
                    m_log.Error(message, ex);
                    break;

                case MessageType.Fatal:
                    m_log.Fatal(message, ex);
                    break;
            }
        }
    }
}
