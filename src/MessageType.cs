/*
 * Nested enums of Log: DoLog maps each MessageType value to the log4net method of the same name,
 * and any other value logs nothing.
 */
namespace Cylatra
{
    public partial class Log
    {   
            public enum MessageType
            {
                Debug = 0,
                Info = 1,
                Warn = 2,
                Error = 3,
                Fatal = 4
            }

            public enum LogMode
            {
                Error = 0,
                Success = 1,
                Information = 2
            }
    }
}
