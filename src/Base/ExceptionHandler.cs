/*
 * Runs a delegate and sends any exception to a handler delegate instead of letting it propagate.
 * When StoreExceptionInfos is set, each caught exception is also logged as a line, which
 * ExceptionInfosScreen displays.
 */
using System;
using System.Collections.Generic;

namespace Base
{
    public static class ExceptionHandler
    {
        public delegate void TRY();

        public delegate void CATCH(Exception exception);

        public static bool StoreExceptionInfos;

        private static List<string> ms_exceptionInfos = new List<string>();

        public static void TRY_CATCH(TRY a_try, CATCH a_catch, string a_context)
        {
            try
            {
                a_try();
            }
            catch (Exception exception)
            {
                if (StoreExceptionInfos)
                {
                    ms_exceptionInfos.Add(a_context + " : " + exception.GetType().Name + " : " + exception.Message);
                }
                // The catch delegate runs whether or not the exception was logged.
                a_catch(exception);
            }
        }

        public static IList<string> GetExceptionInfos()
        {
            // Returns the live list, not a copy, so entries added later show up through it.
            return ms_exceptionInfos;
        }
    }
}
