/*
 * Implements the file-attribute setter interface for Android with an empty method body, so every
 * call does nothing.
 */
using Torritix.MineLia.Mobile.Domain;

namespace Torritix.MineLia.Mobile.Services
{
    public class AndroidFileSystemAttributesSetter : ValvoLin.Utilities.IFileSystemAttributesSetter
    {
        public void SetAttributes(string path, ValvoLin.Utilities.FileAttributes attributes)
        {
        }
    }
}
