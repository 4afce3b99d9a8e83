/*
 * Static guard checks that throw when a string argument is longer than a limit, or when an
 * argument is null or only whitespace. Non-string values skip the length and whitespace checks.
 */
using System;

namespace Unity.Cloud
{
    public static class Preconditions
    {
        public static void ArgumentIsLessThanOrEqualToLength(object value, int length, string argumentName)
        {
            var s = value as string;
            if (s != null && s.Length > length)
            {
                throw new ArgumentException(argumentName);
            }
        }

        public static void ArgumentNotNullOrWhitespace(object value, string argumentName)
        {
            if (value == null)
            {
                throw new ArgumentNullException(argumentName);
            }

            var s = value as string;

            // Trim reduces "" and "   " to empty, so blank strings raise ArgumentNullException
            // too.
            if (s != null && s.Trim() == string.Empty)
            {
                throw new ArgumentNullException(argumentName);
            }
        }
    }
}
