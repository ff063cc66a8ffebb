/*
 * Reads a stream to its end as UTF-8 text, and writes a string as UTF-8 bytes at the stream's
 * current position. Neither method closes the stream.
 */
using System.Text;
using System.IO;

namespace ValvoLin.Utilities
{
    public static class StreamHelper
    {
        static UTF8Encoding encoding = new UTF8Encoding ();

        public static string ReadUTFFromStream (Stream stream)
        {
            return new StreamReader (stream, encoding).ReadToEnd ();
        }

        public static void WriteUTFToStream (string text, Stream stream)
        {
            byte[] textBytes = encoding.GetBytes (text);
            stream.Write (textBytes, 0, textBytes.Length);
        }
    }
}
