/*
 * Writes a message to the console, prefixed with its level name; for example, Error with the
 * message "disk full" prints "Error: disk full".
 */
using System;

namespace DS.Contracts
{
    public enum LogLevel
    {
        Debug,
        Info,
        Warn,
        Error
    }

    public static class Logger
    {
        public static void Log(string message, LogLevel logLevel)
        {
            // The prefix is the enum member's name, so renaming a level changes the output text.
            Console.WriteLine(logLevel.ToString() + ": " + message);
            switch (logLevel)
            {
                case LogLevel.Error:
                    break;
                case LogLevel.Warn:
                    break;
                case LogLevel.Info:
                    break;
                default:
                    break;
            }
        }
    }
}
