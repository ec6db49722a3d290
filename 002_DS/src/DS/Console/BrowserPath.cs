/*
 * Holds one process-wide static string, null until some caller assigns it.
 */
using System;

namespace DS.Console
{
    public static class BrowserPath
    {
        public static String Path { get; set; }
    }
}
