/*
 * Maps a drawing code to public static methods of PaintCodeDrawings by reflection. Those methods
 * are read once in the static constructor. GetDrawing matches the method names case-insensitively
 * against "draw" plus the code and "imageof" plus the code. It wraps the matches in a
 * PaintCodeDrawing, which calls them as static methods.
 */
using System;
using Android.Graphics;
using System.Reflection;
using System.Linq;
using System.Collections.Generic;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    public class PaintCodeDrawing
    {
		string code;

		public MethodInfo DrawInvoker { get; set; }
		public MethodInfo ImageInvoker { get; set; }

		public PaintCodeDrawing(string code)
		{
			this.code = code;
		}

		public void Draw(Canvas canvas, Color backColor, Color tintColor, Android.Util.SizeF actualSize)
		{
			// DrawInvoker is null when no method matched; the arguments must also fit the target
			// method's parameters in count and type, or Invoke throws.
			DrawInvoker.Invoke(null, new object[] { canvas, backColor, tintColor, actualSize });
		}

		/// <summary>
		/// Passes the label as a fifth argument, so the matched draw method must take five
		/// parameters.
		/// </summary>
		public void DrawWithLabel(Canvas canvas, Color backColor, Color tintColor, Android.Util.SizeF actualSize, string text)
		{
			var parameters = new List<object> { canvas, backColor, tintColor, actualSize, text };
			DrawInvoker.Invoke(null, parameters.ToArray());
		}

		public void Draw(params object[] properties)
		{
			DrawInvoker.Invoke(null, properties);
		}
    }

    public static class PaintCodeFactory
    {
        public static Dictionary<string, PaintCodeDrawing> drawings;
        private static MethodInfo[] methods;

        static PaintCodeFactory()
        {
            methods = (typeof(PaintCodeDrawings)).GetMethods(BindingFlags.Public | BindingFlags.Static);
        }

        /// <summary>
        /// Example: code "Male" matches any method named drawMale, DrawMale and so on, plus
        /// imageOfMale; a new wrapper is built on every call, with no caching.
        /// </summary>
        public static PaintCodeDrawing GetDrawing(string code)
        {
            if (string.IsNullOrEmpty(code))
            {
                throw new Exception("Button code is not set");
            }

            var result = new PaintCodeDrawing(code);
            // If several methods share the name, FirstOrDefault takes the first in the order
            // GetMethods returns them, and that order is not fixed.
            var drawMethod = methods.FirstOrDefault(p => p.Name.ToLower() == "draw" + code.ToLower());
            var imageMethod = methods.FirstOrDefault(p => p.Name.ToLower() == "imageof" + code.ToLower());
            result.DrawInvoker = drawMethod;
            result.ImageInvoker = imageMethod;

            return result;
        }
    }
}
