/*
 * Static Lock and Unlock methods, each taking an object and a string and returning without acting
 * on either.
 */
namespace GameWizard.Utils
{
    class ThreadingUtils
    {
        public static void Lock(object obj, string str)
        {
        }

        public static void Unlock(object obj, string str)
        {
        }
    }
}
