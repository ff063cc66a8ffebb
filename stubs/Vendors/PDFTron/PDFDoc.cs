// Stand-in for the PDFTron PDFNet SDK: the document side (PDFDoc, Page, Point, QuadPoint, Annot, Annots.Link,
// Action, ActionParameter, Destination). A PDFDoc opens the PDF file it is given and answers from it:
// page count, page sizes, page text, link annotations and their actions. It draws nothing.
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using pdftron.FDF;
using pdftron.SDF;
using Vendors.Pdf;

namespace pdftron.PDF
{
    public class PDFDoc
    {
        internal readonly PdfFile File;
        readonly object gate = new object();
        // Annotations merged from XFDF, by name; FDFExtract gives them back.
        readonly List<XElement> mergedAnnots = new List<XElement>();

        public enum ExtractFlag
        {
            AnnotsOnly
        }

        /// <summary>Opens and reads the PDF file; throws when it is missing or no PDF.</summary>
        public PDFDoc(string filepath)
        {
            File = new PdfFile(filepath);
        }

        internal int PageCount { get { return File.Pages.Count; } }

        /// <summary>
        /// The flag is ignored, and the result holds only the annotations taken in through
        /// FDFMerge, not those already in the PDF's pages, unlike PDFNet, whose FDFExtract exports
        /// the document's own annotations.
        /// </summary>
        public FDFDoc FDFExtract(ExtractFlag flag)
        {
            var fdf = new FDFDoc();
            lock (gate) {
                foreach (var a in mergedAnnots)
                    fdf.Annots.Add(new XElement(a));
            }
            return fdf;
        }

        /// <summary>Takes the FDF's annotations into the document; one with the same name replaces the older one.</summary>
        public void FDFMerge(FDFDoc fdf)
        {
            // Merged annotations stay in this list and are never added to any page's /Annots, so
            // PageAnnots does not see them, unlike PDFNet, whose FDFMerge puts them on the pages.
            lock (gate) {
                foreach (var a in fdf.Annots) {
                    var name = (string)a.Attribute("name");
                    if (name != null)
                        mergedAnnots.RemoveAll(e => (string)e.Attribute("name") == name);
                    mergedAnnots.Add(new XElement(a));
                }
            }
        }

        /// <summary>The annotations of a page (its /Annots), as SDF objects.</summary>
        internal List<Obj> PageAnnots(int page)
        {
            var list = new List<Obj>();
            var p = File.GetPage(page);
            var annots = p == null ? null : File.Resolve(p["Annots"]) as List<object>;
            if (annots != null)
                foreach (var a in annots) {
                    var d = File.Resolve(a) as PdfDict;
                    if (d != null) list.Add(new Obj(File, d));
                }
            return list;
        }

    }

    public class Page
    {
        readonly int index;
        internal Page(int index) { this.index = index; }

        /// <summary>The page number, from 1.</summary>
        public int GetIndex() { return index; }
    }

    public class Point
    {
        public double x;
        public double y;

        public Point(double x, double y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public class QuadPoint
    {
        public Point p1, p2, p3, p4;

        internal QuadPoint(Point p1, Point p2, Point p3, Point p4)
        {
            this.p1 = p1; this.p2 = p2; this.p3 = p3; this.p4 = p4;
        }
    }

    public class Annot
    {
        internal readonly Obj obj;

        public static class Type
        {
            public const int e_Link = 1;
            public const int e_Unknown = -1;
        }

        public Annot(Obj d)
        {
            obj = d;
        }

        public Annot(Annot d)
        {
            obj = d == null ? null : d.obj;
        }

        public bool IsValid()
        {
            return obj != null && obj.Dict != null;
        }

        public Obj GetSDFObj() { return obj; }

        /// <summary>The annotation's kind, from its /Subtype.</summary>
        public new int GetType()
        {
            var d = obj == null ? null : obj.Dict;
            // Every subtype except Link gives e_Unknown in this stub, whereas PDFNet reports each
            // standard annotation subtype.
            return d != null && d.NameOf("Subtype") == "Link" ? Type.e_Link : Type.e_Unknown;
        }

        /// <summary>The annotation's /Rect as x0, y0, x1, y1, or null.</summary>
        internal double[] Rect()
        {
            var d = obj == null ? null : obj.Dict;
            var r = d == null ? null : obj.File.Resolve(d["Rect"]) as List<object>;
            if (r == null || r.Count != 4) return null;
            double a = PdfFile.ToDouble(obj.File.Resolve(r[0])), b = PdfFile.ToDouble(obj.File.Resolve(r[1]));
            double c = PdfFile.ToDouble(obj.File.Resolve(r[2])), e = PdfFile.ToDouble(obj.File.Resolve(r[3]));
            return new[] { Math.Min(a, c), Math.Min(b, e), Math.Max(a, c), Math.Max(b, e) };
        }
    }

    public class Action
    {
        internal readonly Obj obj;
        // A link's /Dest stands for a GoTo action with that destination.
        readonly Obj impliedDest;

        public static class Type
        {
            public const int e_GoTo = 0;
            public const int e_URI = 1;
            public const int e_Movie = 2;
            public const int e_Unknown = -1;
        }

        internal Action(Obj obj, Obj impliedDest = null)
        {
            this.obj = obj;
            this.impliedDest = impliedDest;
        }

        internal bool IsValid() { return (obj != null && obj.Dict != null) || impliedDest != null; }

        public Obj GetSDFObj() { return obj; }

        /// <summary>The action's kind, from its /S.</summary>
        public new int GetType()
        {
            if (impliedDest != null) return Type.e_GoTo;
            var d = obj == null ? null : obj.Dict;
            // Only GoTo, URI and Movie are told apart here; other action types, such as Launch or
            // Named, give e_Unknown, unlike PDFNet, which reports each standard action type.
            switch (d == null ? null : d.NameOf("S")) {
                case "GoTo": return Type.e_GoTo;
                case "URI": return Type.e_URI;
                case "Movie": return Type.e_Movie;
                default: return Type.e_Unknown;
            }
        }

        public Destination GetDest()
        {
            if (impliedDest != null) return new Destination(impliedDest);
            return new Destination(obj == null ? null : obj.FindObj("D"));
        }
    }

    public class ActionParameter
    {
        internal readonly Action Action;

        public ActionParameter(Action action)
        {
            Action = action;
        }
    }

    public class Destination
    {
        readonly int page;

        internal Destination(Obj dest)
        {
            page = dest == null ? 0 : PageOf(dest.File, dest.Value, 0);
        }

        /// <summary>Explicit ([page /XYZ ...]) and named destinations (catalog /Dests or the /Names tree).</summary>
        static int PageOf(PdfFile file, object d, int depth)
        {
            d = file.Resolve(d);
            if (d == null || depth > 8) return 0;
            var arr = d as List<object>;
            if (arr != null && arr.Count > 0) {
                var target = file.Resolve(arr[0]);
                if (target is PdfDict) return file.PageNumberOf((PdfDict)target);
                if (target is double) {
                    int n = (int)(double)target + 1;
                    return n >= 1 && n <= file.Pages.Count ? n : 0;
                }
                return 0;
            }
            var dict = d as PdfDict;
            if (dict != null && dict.Has("D")) return PageOf(file, dict["D"], depth + 1);
            string name = d is PdfName ? ((PdfName)d).Name : d is PdfString ? ((PdfString)d).Text : null;
            if (name == null || file.Catalog == null) return 0;
            var dests = file.Resolve(file.Catalog["Dests"]) as PdfDict;
            if (dests != null && dests.Has(name)) return PageOf(file, dests[name], depth + 1);
            var names = file.Resolve(file.Catalog["Names"]) as PdfDict;
            var tree = names == null ? null : file.Resolve(names["Dests"]) as PdfDict;
            var found = LookUp(file, tree, name, 0);
            return found == null ? 0 : PageOf(file, found, depth + 1);
        }

        static object LookUp(PdfFile file, PdfDict node, string name, int depth)
        {
            if (node == null || depth > 32) return null;
            var pairs = file.Resolve(node["Names"]) as List<object>;
            if (pairs != null)
                for (int i = 0; i + 1 < pairs.Count; i += 2) {
                    var key = file.Resolve(pairs[i]) as PdfString;
                    if (key != null && key.Text == name) return pairs[i + 1];
                }
            var kids = file.Resolve(node["Kids"]) as List<object>;
            if (kids != null)
                foreach (var k in kids) {
                    var v = LookUp(file, file.Resolve(k) as PdfDict, name, depth + 1);
                    if (v != null) return v;
                }
            return null;
        }

        public bool IsValid() { return page > 0; }

        public Page GetPage() { return new Page(page); }
    }
}

namespace pdftron.PDF.Annots
{
    public class Link : Annot
    {
        public Link(Annot ann) : base(ann)
        {
        }

        /// <summary>The link's /A action, or a GoTo action made from its /Dest.</summary>
        public pdftron.PDF.Action GetAction()
        {
            var a = obj == null ? null : obj.FindObj("A");
            if (a == null && obj != null) {
                var dest = obj.FindObj("Dest");
                if (dest != null) return new pdftron.PDF.Action(null, dest);
            }
            return new pdftron.PDF.Action(a);
        }
    }
}
