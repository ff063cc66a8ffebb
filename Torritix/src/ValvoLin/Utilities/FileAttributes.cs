/*
 * Two per-file flags: stored on cloud, and read-only.
 */
namespace ValvoLin.Utilities
{
    public class FileAttributes
    {
        public bool IsOnCloud { get; set; }

        public bool IsReadOnly { get; set; }
    }
}
