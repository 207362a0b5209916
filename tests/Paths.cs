/*
 * Finds the checkout root once, by walking up from the test binaries to the first directory that
 * holds a Web folder.
 */
using System;
using System.IO;

namespace Tests
{
    internal static class Paths
    {
        /// <summary>The checkout's root, found upward from the test assembly.</summary>
        public static readonly string Root = FindRoot();

        private static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "Web")))
                dir = Path.GetDirectoryName(dir);
            return dir;
        }
    }
}
