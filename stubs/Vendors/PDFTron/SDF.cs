// Stand-in for the PDFTron PDFNet SDK: pdftron.SDF.Obj, a PDF object (dictionary, string, boolean...)
// of a file read by the stand-in's PdfFile. Only the members the app calls.
using Vendors.Pdf;

namespace pdftron
{
    /// <summary>Keeps the namespace pdftron present (the app imports it; no type of it is used).</summary>
    internal static class NamespaceMarker { }
}

namespace pdftron.SDF
{
    public class Obj
    {
        internal readonly PdfFile File;
        internal readonly object Value;

        internal Obj(PdfFile file, object value)
        {
            File = file;
            Value = file == null ? value : file.Resolve(value);
        }

        internal PdfDict Dict { get { return Value as PdfDict; } }

        /// <summary>The value under key in this dictionary, or null when it has none.</summary>
        public Obj FindObj(string key)
        {
            var d = Dict;
            if (d == null) return null;
            var v = File == null ? d[key] : File.Resolve(d[key]);
            return v == null ? null : new Obj(File, v);
        }

        /// <summary>The object as text: a PDF text string decoded, a name as its name.</summary>
        public string GetAsPDFText()
        {
            if (Value is PdfString) return ((PdfString)Value).Text;
            if (Value is PdfName) return ((PdfName)Value).Name;
            throw new System.InvalidCastException("The object is no string.");
        }

        public bool GetBool()
        {
            if (Value is bool) return (bool)Value;
            throw new System.InvalidCastException("The object is no boolean.");
        }
    }
}
