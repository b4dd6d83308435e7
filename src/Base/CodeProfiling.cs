/*
 * Times nested code sections. Start pushes a name and a timestamp, and End pops the most recent
 * pair and writes its elapsed milliseconds to the debug output, so the pairs have to nest like
 * brackets.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Base
{
    public static class CodeProfiling
    {
        private static Stack<string> ms_names = new Stack<string>();
        private static Stack<long> ms_starts = new Stack<long>();

        public static void Start(string a_name)
        {
            ms_names.Push(a_name);
            ms_starts.Push(Stopwatch.GetTimestamp());
        }

        public static void End()
        {
            // An End without a matching Start is ignored.
            if (ms_names.Count == 0)
            {
                return;
            }
            string name = ms_names.Pop();
            long elapsed = Stopwatch.GetTimestamp() - ms_starts.Pop();
            // Timestamp ticks become milliseconds through Stopwatch.Frequency, which is ticks per
            // second.
            Debug.WriteLine(name + " : " + (elapsed * 1000.0 / Stopwatch.Frequency).ToString("0.0") + " ms");
        }
    }
}
