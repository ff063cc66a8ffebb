// Stand-in for the PDFTron PDFNet SDK: the PDF file reader behind the stand-in's PDFDoc.
// It reads the objects of a PDF file (plain and in object streams), finds the page tree and decodes
// Flate-compressed streams. It keeps no rendering state: the stand-in draws nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;

namespace Vendors.Pdf
{
    internal sealed class PdfName
    {
        public readonly string Name;
        public PdfName(string name) { Name = name; }
        public override string ToString() { return "/" + Name; }
    }

    internal sealed class PdfString
    {
        public readonly byte[] Bytes;
        public PdfString(byte[] bytes) { Bytes = bytes; }

        /// <summary>A PDF text string: UTF-16BE after a byte order mark, otherwise one byte per character.</summary>
        public string Text
        {
            get
            {
                if (Bytes.Length >= 2 && Bytes[0] == 0xFE && Bytes[1] == 0xFF)
                    return Encoding.BigEndianUnicode.GetString(Bytes, 2, Bytes.Length - 2);
                if (Bytes.Length >= 3 && Bytes[0] == 0xEF && Bytes[1] == 0xBB && Bytes[2] == 0xBF)
                    return Encoding.UTF8.GetString(Bytes, 3, Bytes.Length - 3);
                // Bytes without a byte order mark are read as Latin-1. A PDF text string uses
                // PDFDocEncoding here, which the full SDK decodes and which gives other characters
                // than Latin-1 for some codes, such as 0x80 to 0x9F.
                return Encoding.Latin1.GetString(Bytes);
            }
        }
        public override string ToString() { return Text; }
    }

    internal sealed class PdfRef
    {
        public readonly int Num, Gen;
        public PdfRef(int num, int gen) { Num = num; Gen = gen; }
    }

    /// <summary>Operator keyword found in a content stream.</summary>
    internal sealed class PdfOperator
    {
        public readonly string Name;
        public PdfOperator(string name) { Name = name; }
    }

    internal sealed class PdfDict
    {
        public readonly Dictionary<string, object> Items = new Dictionary<string, object>();
        /// <summary>Raw (still encoded) stream bytes, or null when the object is no stream.</summary>
        public byte[] Stream;

        public object this[string key]
        {
            get { object v; return Items.TryGetValue(key, out v) ? v : null; }
            set { Items[key] = value; }
        }

        public bool Has(string key) { return Items.ContainsKey(key); }

        public string NameOf(string key)
        {
            var n = this[key] as PdfName;
            return n == null ? null : n.Name;
        }
    }

    /// <summary>Reads PDF objects from bytes (file or content stream).</summary>
    internal sealed class PdfLexer
    {
        readonly byte[] data;
        public int Pos;
        public readonly bool ContentMode;

        public PdfLexer(byte[] data, int pos, bool contentMode = false)
        {
            this.data = data;
            Pos = pos;
            ContentMode = contentMode;
        }

        public bool AtEnd { get { SkipSpace(); return Pos >= data.Length; } }

        static bool IsSpace(byte b) { return b == 0 || b == 9 || b == 10 || b == 12 || b == 13 || b == 32; }
        static bool IsDelim(byte b) { return b == '(' || b == ')' || b == '<' || b == '>' || b == '[' || b == ']' || b == '{' || b == '}' || b == '/' || b == '%'; }

        public void SkipSpace()
        {
            while (Pos < data.Length) {
                var b = data[Pos];
                if (IsSpace(b)) { Pos++; continue; }
                if (b == '%') {
                    while (Pos < data.Length && data[Pos] != 10 && data[Pos] != 13) Pos++;
                    continue;
                }
                break;
            }
        }

        string ReadRegular()
        {
            int start = Pos;
            while (Pos < data.Length && !IsSpace(data[Pos]) && !IsDelim(data[Pos])) Pos++;
            return Encoding.Latin1.GetString(data, start, Pos - start);
        }

        /// <summary>Reads one object; references "n g R" are joined in file mode. Returns null at the end.</summary>
        public object Read()
        {
            SkipSpace();
            if (Pos >= data.Length) return null;
            byte b = data[Pos];
            switch (b) {
                case (byte)'/': {
                    Pos++;
                    return new PdfName(DecodeName(ReadRegular()));
                }
                case (byte)'(':
                    return ReadLiteralString();
                case (byte)'<':
                    if (Pos + 1 < data.Length && data[Pos + 1] == '<') {
                        Pos += 2;
                        return ReadDict();
                    }
                    return ReadHexString();
                case (byte)'[': {
                    Pos++;
                    var list = new List<object>();
                    while (true) {
                        SkipSpace();
                        if (Pos >= data.Length) break;
                        if (data[Pos] == ']') { Pos++; break; }
                        var item = ReadItem();
                        if (item is PdfOperator && !ContentMode) break;
                        list.Add(item);
                    }
                    return list;
                }
                case (byte)']': case (byte)'>': case (byte)')': case (byte)'{': case (byte)'}':
                    Pos++;
                    return new PdfOperator(((char)b).ToString());
            }
            var word = ReadRegular();
            if (word.Length == 0) { Pos++; return new PdfOperator(((char)b).ToString()); }
            double num;
            if (LooksNumeric(word) && double.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out num))
                return num;
            switch (word) {
                case "true": return true;
                case "false": return false;
                case "null": return PdfNull.Value;
            }
            return new PdfOperator(word);
        }

        static bool LooksNumeric(string w)
        {
            foreach (var c in w)
                if (!(char.IsDigit(c) || c == '.' || c == '-' || c == '+')) return false;
            return true;
        }

        /// <summary>An object inside an array or dictionary: in file mode "n g R" becomes a reference.</summary>
        object ReadItem()
        {
            var o = Read();
            if (!ContentMode && o is double) {
                int save = Pos;
                var g = Read();
                if (g is double) {
                    int save2 = Pos;
                    var r = Read() as PdfOperator;
                    if (r != null && r.Name == "R")
                        return new PdfRef((int)(double)o, (int)(double)g);
                    Pos = save2;
                }
                Pos = save;
            }
            return o;
        }

        PdfDict ReadDict()
        {
            var d = new PdfDict();
            while (true) {
                SkipSpace();
                if (Pos >= data.Length) break;
                if (data[Pos] == '>' && Pos + 1 < data.Length && data[Pos + 1] == '>') { Pos += 2; break; }
                var key = Read() as PdfName;
                if (key == null) {
                    if (ContentMode) continue;
                    break;
                }
                SkipSpace();
                if (Pos < data.Length && data[Pos] == '>' && Pos + 1 < data.Length && data[Pos + 1] == '>') {
                    d[key.Name] = PdfNull.Value;
                    continue;
                }
                d[key.Name] = ReadItem();
            }
            return d;
        }

        static string DecodeName(string raw)
        {
            if (raw.IndexOf('#') < 0) return raw;
            var sb = new StringBuilder();
            for (int i = 0; i < raw.Length; i++) {
                if (raw[i] == '#' && i + 2 < raw.Length &&
                    int.TryParse(raw.Substring(i + 1, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int v)) {
                    sb.Append((char)v);
                    i += 2;
                } else sb.Append(raw[i]);
            }
            return sb.ToString();
        }

        PdfString ReadLiteralString()
        {
            Pos++;
            var buf = new List<byte>();
            int depth = 1;
            while (Pos < data.Length) {
                byte c = data[Pos++];
                if (c == '\\' && Pos < data.Length) {
                    byte e = data[Pos++];
                    switch (e) {
                        case (byte)'n': buf.Add(10); break;
                        case (byte)'r': buf.Add(13); break;
                        case (byte)'t': buf.Add(9); break;
                        case (byte)'b': buf.Add(8); break;
                        case (byte)'f': buf.Add(12); break;
                        case 13:
                            if (Pos < data.Length && data[Pos] == 10) Pos++;
                            break;
                        case 10: break;
                        default:
                            if (e >= '0' && e <= '7') {
                                int v = e - '0';
                                for (int k = 0; k < 2 && Pos < data.Length && data[Pos] >= '0' && data[Pos] <= '7'; k++)
                                    v = v * 8 + (data[Pos++] - '0');
                                buf.Add((byte)v);
                            } else buf.Add(e);
                            break;
                    }
                    continue;
                }
                if (c == '(') depth++;
                else if (c == ')') {
                    depth--;
                    if (depth == 0) break;
                }
                buf.Add(c);
            }
            return new PdfString(buf.ToArray());
        }

        PdfString ReadHexString()
        {
            Pos++;
            var buf = new List<byte>();
            int hi = -1;
            while (Pos < data.Length) {
                byte c = data[Pos++];
                if (c == '>') break;
                int v = HexVal(c);
                if (v < 0) continue;
                if (hi < 0) hi = v;
                else { buf.Add((byte)(hi * 16 + v)); hi = -1; }
            }
            if (hi >= 0) buf.Add((byte)(hi * 16));
            return new PdfString(buf.ToArray());
        }

        static int HexVal(byte c)
        {
            if (c >= '0' && c <= '9') return c - '0';
            if (c >= 'a' && c <= 'f') return c - 'a' + 10;
            if (c >= 'A' && c <= 'F') return c - 'A' + 10;
            return -1;
        }

        /// <summary>In a content stream, skips inline image data after the ID operator up to EI.</summary>
        public void SkipInlineImage()
        {
            Pos++;
            while (Pos + 2 < data.Length) {
                if (data[Pos] == 'E' && data[Pos + 1] == 'I' && IsSpace(data[Pos - 1]) &&
                    (Pos + 2 >= data.Length || IsSpace(data[Pos + 2]) || IsDelim(data[Pos + 2]))) {
                    Pos += 2;
                    return;
                }
                Pos++;
            }
            Pos = data.Length;
        }
    }

    internal sealed class PdfNull
    {
        public static readonly PdfNull Value = new PdfNull();
        PdfNull() { }
    }

    /// <summary>A PDF file read into memory: its objects, trailer, catalog and ordered page list.</summary>
    internal sealed class PdfFile
    {
        public readonly string Path;
        readonly byte[] data;
        readonly Dictionary<int, object> objects = new Dictionary<int, object>();
        PdfDict trailer;
        /// <summary>The document catalog (the trailer's Root), or null.</summary>
        public PdfDict Catalog;
        public readonly List<PdfDict> Pages = new List<PdfDict>();
        readonly Dictionary<PdfDict, int> pageIndex = new Dictionary<PdfDict, int>();
        readonly Dictionary<int, PdfText.PageText> textCache = new Dictionary<int, PdfText.PageText>();

        static readonly Regex ObjHeader = new Regex(@"(\d+)\s+(\d+)\s+obj\b", RegexOptions.Compiled);

        public PdfFile(string path)
        {
            Path = path;
            data = File.ReadAllBytes(path);
            if (data.Length < 8 || Encoding.Latin1.GetString(data, 0, Math.Min(data.Length, 1024)).IndexOf("%PDF-", StringComparison.Ordinal) < 0)
                throw new InvalidDataException("Not a PDF file: " + path);
            ReadObjects();
            ReadTrailer();
            ReadPages();
        }

        /// <summary>
        /// Objects are found by scanning the whole file for "n g obj" headers, not through the
        /// cross-reference table as a full PDF reader does. Stream lengths come from a direct
        /// Length number, or else from the next "endstream".
        /// </summary>
        void ReadObjects()
        {
            var text = Encoding.Latin1.GetString(data);
            var objStreams = new List<PdfDict>();
            int pos = 0;
            while (pos < text.Length) {
                var m = ObjHeader.Match(text, pos);
                if (!m.Success) break;
                var lex = new PdfLexer(data, m.Index + m.Length);
                object value;
                try {
                    value = lex.Read();
                } catch (Exception) {
                    pos = m.Index + m.Length;
                    continue;
                }
                var dict = value as PdfDict;
                lex.SkipSpace();
                if (dict != null && StartsWith(lex.Pos, "stream")) {
                    int start = lex.Pos + 6;
                    if (start < data.Length && data[start] == 13) start++;
                    if (start < data.Length && data[start] == 10) start++;
                    int end = -1;
                    var len = dict["Length"];
                    if (len is double) {
                        int e = start + (int)(double)len;
                        if (e <= data.Length && text.IndexOf("endstream", e, Math.Min(64, data.Length - e), StringComparison.Ordinal) >= 0)
                            end = e;
                    }
                    if (end < 0) {
                        end = text.IndexOf("endstream", start, StringComparison.Ordinal);
                        if (end < 0) end = data.Length;
                        while (end > start && (data[end - 1] == 10 || data[end - 1] == 13)) end--;
                    }
                    dict.Stream = new byte[end - start];
                    Array.Copy(data, start, dict.Stream, 0, end - start);
                    lex.Pos = end;
                    if (dict.NameOf("Type") == "ObjStm") objStreams.Add(dict);
                    if (dict.NameOf("Type") == "XRef") trailer = dict;
                }
                // The key is the object number alone. A later definition of the same number
                // replaces an earlier one, and the generation number is neither stored nor checked
                // when a reference is resolved.
                objects[int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)] = value;
                int next = text.IndexOf("endobj", lex.Pos, StringComparison.Ordinal);
                pos = next < 0 ? lex.Pos : next + 6;
            }

            foreach (var os in objStreams) {
                byte[] decoded = Decode(os);
                if (decoded == null) continue;
                int n = ToInt(os["N"]), first = ToInt(os["First"]);
                var head = new PdfLexer(decoded, 0);
                for (int i = 0; i < n; i++) {
                    var num = head.Read();
                    var off = head.Read();
                    if (!(num is double) || !(off is double)) break;
                    int objNum = (int)(double)num;
                    if (objects.ContainsKey(objNum)) continue;
                    try {
                        var lex = new PdfLexer(decoded, first + (int)(double)off);
                        objects[objNum] = lex.Read();
                    } catch (Exception) { }
                }
            }
        }

        bool StartsWith(int pos, string word)
        {
            if (pos + word.Length > data.Length) return false;
            for (int i = 0; i < word.Length; i++)
                if (data[pos + i] != word[i]) return false;
            return true;
        }

        void ReadTrailer()
        {
            var text = Encoding.Latin1.GetString(data);
            int at = text.LastIndexOf("trailer", StringComparison.Ordinal);
            while (at >= 0) {
                var d = new PdfLexer(data, at + 7).Read() as PdfDict;
                if (d != null && d.Has("Root")) { trailer = d; return; }
                at = at == 0 ? -1 : text.LastIndexOf("trailer", at - 1, StringComparison.Ordinal);
            }
        }

        void ReadPages()
        {
            var root = trailer == null ? null : Resolve(trailer["Root"]) as PdfDict;
            if (root == null) {
                foreach (var o in objects.Values) {
                    var d = o as PdfDict;
                    if (d != null && d.NameOf("Type") == "Catalog") { root = d; break; }
                }
            }
            Catalog = root;
            var visited = new HashSet<PdfDict>();
            if (root != null)
                Walk(Resolve(root["Pages"]) as PdfDict, null, visited);
            if (Pages.Count == 0) {
                // No usable page tree: the page objects are taken in object-number order.
                var nums = new List<int>(objects.Keys);
                nums.Sort();
                foreach (var k in nums) {
                    var d = objects[k] as PdfDict;
                    if (d != null && d.NameOf("Type") == "Page") AddPage(d, null);
                }
            }
        }

        void Walk(PdfDict node, PdfDict parent, HashSet<PdfDict> visited)
        {
            if (node == null || !visited.Add(node)) return;
            var kids = Resolve(node["Kids"]) as List<object>;
            if (kids != null && node.NameOf("Type") != "Page") {
                foreach (var k in kids)
                    Walk(Resolve(k) as PdfDict, node, visited);
            } else {
                AddPage(node, parent);
            }
        }

        void AddPage(PdfDict page, PdfDict parent)
        {
            pageIndex[page] = Pages.Count + 1;
            Pages.Add(page);
        }

        /// <summary>1-based number of a page dictionary, or 0 when it is no page of this file.</summary>
        public int PageNumberOf(PdfDict page)
        {
            int n;
            return page != null && pageIndex.TryGetValue(page, out n) ? n : 0;
        }

        public PdfDict GetPage(int number)
        {
            return number >= 1 && number <= Pages.Count ? Pages[number - 1] : null;
        }

        public object Resolve(object o)
        {
            for (int i = 0; i < 32 && o is PdfRef; i++) {
                object v;
                o = objects.TryGetValue(((PdfRef)o).Num, out v) ? v : null;
            }
            return o is PdfNull ? null : o;
        }

        /// <summary>An inheritable page attribute (MediaBox, Resources...), looked up the page's parents.</summary>
        public object Inherited(PdfDict page, string key)
        {
            var d = page;
            for (int i = 0; d != null && i < 64; i++) {
                var v = Resolve(d[key]);
                if (v != null) return v;
                d = Resolve(d["Parent"]) as PdfDict;
            }
            return null;
        }

        /// <summary>The page's MediaBox as x0, y0, x1, y1 (US Letter when it names none).</summary>
        public double[] MediaBox(int pageNumber)
        {
            var page = GetPage(pageNumber);
            var box = page == null ? null : Inherited(page, "MediaBox") as List<object>;
            if (box != null && box.Count == 4) {
                var r = new double[4];
                for (int i = 0; i < 4; i++) r[i] = ToDouble(Resolve(box[i]));
                return new[] { Math.Min(r[0], r[2]), Math.Min(r[1], r[3]), Math.Max(r[0], r[2]), Math.Max(r[1], r[3]) };
            }
            return new double[] { 0, 0, 612, 792 };
        }

        /// <summary>The decoded content of the page (its content streams joined).</summary>
        public byte[] PageContent(int pageNumber)
        {
            var page = GetPage(pageNumber);
            if (page == null) return new byte[0];
            var c = Resolve(page["Contents"]);
            var parts = new List<object>();
            if (c is List<object>) parts.AddRange((List<object>)c);
            else if (c != null) parts.Add(c);
            var ms = new MemoryStream();
            foreach (var p in parts) {
                var s = Resolve(p) as PdfDict;
                var bytes = s == null ? null : Decode(s);
                if (bytes == null) continue;
                ms.Write(bytes, 0, bytes.Length);
                ms.WriteByte(10);
            }
            return ms.ToArray();
        }

        public PdfText.PageText PageText(int pageNumber)
        {
            lock (textCache) {
                PdfText.PageText t;
                if (!textCache.TryGetValue(pageNumber, out t)) {
                    t = PdfText.Extract(PageContent(pageNumber));
                    textCache[pageNumber] = t;
                }
                return t;
            }
        }

        public void PurgeTextCache()
        {
            lock (textCache) textCache.Clear();
        }

        /// <summary>Stream data with its filters applied; null when a filter is one this reader lacks.</summary>
        public byte[] Decode(PdfDict stream)
        {
            if (stream.Stream == null) return null;
            var filter = Resolve(stream["Filter"]);
            var names = new List<string>();
            if (filter is PdfName) names.Add(((PdfName)filter).Name);
            else if (filter is List<object>)
                foreach (var f in (List<object>)filter) {
                    var n = Resolve(f) as PdfName;
                    if (n != null) names.Add(n.Name);
                }
            // Only FlateDecode, also under its short name Fl, is undone here. Any other standard
            // filter, such as LZWDecode, ASCII85Decode, ASCIIHexDecode or RunLengthDecode, makes
            // the whole stream null, where the SDK decodes them. DecodeParms are not read, so a
            // Flate stream with a PNG or TIFF predictor comes back still predicted.
            byte[] bytes = stream.Stream;
            foreach (var n in names) {
                if (n == "FlateDecode" || n == "Fl") bytes = Inflate(bytes);
                else return null;
                if (bytes == null) return null;
            }
            return bytes;
        }

        static byte[] Inflate(byte[] input)
        {
            try {
                using (var z = new ZLibStream(new MemoryStream(input), CompressionMode.Decompress))
                using (var ms = new MemoryStream()) {
                    z.CopyTo(ms);
                    return ms.ToArray();
                }
            } catch (Exception) {
                if (input.Length < 2) return null;
                try {
                    using (var z = new DeflateStream(new MemoryStream(input, 2, input.Length - 2), CompressionMode.Decompress))
                    using (var ms = new MemoryStream()) {
                        z.CopyTo(ms);
                        return ms.ToArray();
                    }
                } catch (Exception) {
                    return null;
                }
            }
        }

        public static int ToInt(object o) { return o is double ? (int)(double)o : 0; }
        public static double ToDouble(object o) { return o is double ? (double)o : 0; }
    }
}
