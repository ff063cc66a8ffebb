// Stand-in for the PDFTron PDFNet SDK: pdftron.FDF.FDFDoc, annotations in XFDF (XML) form.
// It reads and writes the XFDF file and carries its annotation elements; PDFDoc merges and extracts them.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace pdftron.FDF
{
    public class FDFDoc
    {
        static readonly XNamespace Xfdf = "http://ns.adobe.com/xfdf/";

        /// <summary>The annotation elements (children of &lt;annots&gt;).</summary>
        internal readonly List<XElement> Annots = new List<XElement>();

        internal FDFDoc()
        {
        }

        /// <summary>Reads XFDF from a file path, or from the XFDF text itself; throws when it is no XML.</summary>
        public static FDFDoc CreateFromXFDF(string file_name)
        {
            var text = file_name.TrimStart();
            var xml = text.StartsWith("<") ? XDocument.Parse(text) : XDocument.Load(file_name);
            var fdf = new FDFDoc();
            var annots = xml.Root == null ? null : xml.Root.Elements().FirstOrDefault(e => e.Name.LocalName == "annots");
            if (annots != null)
                foreach (var a in annots.Elements())
                    fdf.Annots.Add(new XElement(a));
            return fdf;
        }

        public void SaveAsXFDF(string filepath)
        {
            var doc = new XDocument(new XElement(Xfdf + "xfdf",
                new XAttribute(XNamespace.Xml + "space", "preserve"),
                new XElement(Xfdf + "annots", Annots.Select(a => new XElement(a)))));
            var dir = Path.GetDirectoryName(filepath);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            doc.Save(filepath);
        }
    }
}
