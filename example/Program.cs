/*
 * Drives the Log API from a console entry point: hooks the unhandled-exception handler,
 * initializes logging, writes one message per Write overload, then prints the base directory.
 */
using System;
using Cylatra;

class Program
{
    static void Main(string[] args)
    {
        AppDomain.CurrentDomain.UnhandledException += Log.CurrentDomain_NonUI_UnhandledException;
        // Any other argument count falls back to defaults.
        if (args.Length == 2)
            Log.Init(args[0], args[1]);
        else
            Log.Init();

        Log.Write("Example started", Log.MessageType.Info);
        Log.Write("Called from Program", Log.MessageType.Debug, typeof(Program));
        Log.Write("Something failed", Log.MessageType.Warn, new InvalidOperationException("example failure"));
        Log.Write("Failed in Program", Log.MessageType.Error, new InvalidOperationException("example failure"), typeof(Program));
        Console.WriteLine(AppDomain.CurrentDomain.BaseDirectory);
    }
}
