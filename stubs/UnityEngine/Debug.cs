// A stand-in for Unity, not Unity's code: the log, written to standard output.

namespace UnityEngine
{
    public static class Debug
    {
        // A line on standard output.
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }
}
