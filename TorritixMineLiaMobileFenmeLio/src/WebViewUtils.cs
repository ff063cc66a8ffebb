/*
 * Static helpers that read a file or stream as text and wrap CSS in a JavaScript snippet that adds
 * a style element to the page head.
 */
using Android.Webkit;
using System.IO;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    public class WebViewUtils {

        public static string GetFileContents(string path)
        {
            return File.ReadAllText(path);
        }

        /// <summary>
        /// Reads the stream to its end, then closes both the stream and the reader.
        /// </summary>
        public static string ReaderFileText(Stream stream)
        {
            StreamReader reader = new StreamReader(stream);

            string response = reader.ReadToEnd();

            stream.Close();
            reader.Close();

            return response;
        }

        /// <summary>
        /// Example: "img { max-width: 100% }" becomes a script that creates a style element holding
        /// that text and appends it to the first head element.
        /// </summary>
        public static string GetCssAsJs(string css)
        {
            return string.Format("var style = document.createElement('style'); style.innerHTML = \"{0}\"; document.getElementsByTagName('head')[0].appendChild(style)", css);
        }
    }
}
