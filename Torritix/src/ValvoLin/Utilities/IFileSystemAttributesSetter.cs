/*
 * Applies System.IO FileAttributes to a file path.
 */
using System.IO;

namespace ValvoLin.Utilities
{
    public interface IFileSystemAttributesSetter
    {
        void SetAttributes(string path, FileAttributes attributes);
    }
}
