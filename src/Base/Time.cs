/*
 * Process-wide played-time clock kept in ticks. The total is the accumulated time from finished
 * running spans plus, while running, the span since ms_startTicks. Pause folds the current span
 * into the total, Resume starts a new span, and Set replaces the total. Get splits the result into
 * minutes and seconds, or into hours, minutes and seconds.
 */
using System;

namespace Base
{
    public static class Time
    {
        private static long ms_accumulatedTicks;
        private static long ms_startTicks = DateTime.UtcNow.Ticks;
        private static bool ms_running = true;

        public static void Reset()
        {
            ms_accumulatedTicks = 0;
            ms_startTicks = DateTime.UtcNow.Ticks;
            ms_running = true;
        }

        public static void Pause()
        {
            if (ms_running)
            {
                ms_accumulatedTicks += DateTime.UtcNow.Ticks - ms_startTicks;
                ms_running = false;
            }
        }

        public static void Resume()
        {
            if (!ms_running)
            {
                ms_startTicks = DateTime.UtcNow.Ticks;
                ms_running = true;
            }
        }

        public static void Set(long a_ticks)
        {
            // Leaves the running flag as it is; while paused, the new total stays fixed until
            // Resume.
            ms_accumulatedTicks = a_ticks;
            ms_startTicks = DateTime.UtcNow.Ticks;
        }

        public static long GetTotalPlayedTime()
        {
            long ticks = ms_accumulatedTicks;
            if (ms_running)
            {
                ticks += DateTime.UtcNow.Ticks - ms_startTicks;
            }
            return ticks;
        }

        public static void Get(out int a_minutes, out int a_seconds)
        {
            TimeSpan played = TimeSpan.FromTicks(GetTotalPlayedTime());
            // Minutes here are total minutes with no cap at 59: 1 h 5 min 7 s gives 65 and 7.
            a_minutes = (int)played.TotalMinutes;
            a_seconds = played.Seconds;
        }

        public static void Get(out int a_hours, out int a_minutes, out int a_seconds)
        {
            TimeSpan played = TimeSpan.FromTicks(GetTotalPlayedTime());
            a_hours = (int)played.TotalHours;
            a_minutes = played.Minutes;
            a_seconds = played.Seconds;
        }
    }
}
