/*
 * Clears a directory's contents. Top-level files are deleted unless a name or extension filter
 * keeps them, and then every subdirectory is deleted recursively, whatever it contains.
 */
using System;
using System.IO;
using System.Linq;

namespace ValvoLin.Utilities
{
    public static class DirectoryExtensions
    {
        public static void Empty (this DirectoryInfo directory, string[] skipExtensions = null, string[] skipFiles = null)
        {
            if (skipExtensions == null) {
                skipExtensions = new string[0];
            }

            if (skipFiles == null) {
                skipFiles = new string[0];
            }

            foreach (FileInfo file in directory.GetFiles()) {
                // A file is kept if its name contains any skip-file fragment, or if its last four
                // characters, lowercased, equal a skip-extension entry exactly. An entry like
                // ".jpg" can match, but ".jpeg" never can.
                if (skipFiles.Any (p => file.Name.Contains (p)) ||
                    skipExtensions.Contains (file.Name.Substring (file.Name.Length - 4).ToLower ())) {
                    continue;
                }

                file.Delete ();
            }
            foreach (DirectoryInfo subDirectory in directory.GetDirectories()) {
                subDirectory.Delete (true);
            }
        }
    }
}
