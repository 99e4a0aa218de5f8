// Stand-in for the host program's library: errors go to standard error.
using System;

namespace GalvaNo.Helpers
{
    public class Logger
    {
        public static readonly Logger Instance = new Logger();

        public void Error(string message, Exception ex)
        {
            Console.Error.WriteLine(message + ": " + ex);
        }
    }
}
