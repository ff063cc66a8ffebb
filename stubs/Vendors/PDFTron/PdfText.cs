// Stand-in for the PDFTron PDFNet SDK: reads the text that a page's content stream shows.
// It follows the text operators (BT/ET, Tf, Td/TD/Tm/T*, TL, Tj/TJ/'/", and q/Q/cm for the matrix) and keeps
// each shown string with its place on the page, so that a search can answer the page and a rough box.
// Glyph widths are not read from the fonts: a character is taken as half the font size wide.
using System;
using System.Collections.Generic;
using System.Text;

namespace Vendors.Pdf
{
    internal static class PdfText
    {
        /// <summary>A string shown on the page: its text, the start of its baseline and its size, in page units.</summary>
        public sealed class Run
        {
            public string Text;
            public double X, Y, Size, CharWidth;
        }

        /// <summary>The page's text as one string, with the run and offset behind every character.</summary>
        public sealed class PageText
        {
            public readonly List<Run> Runs = new List<Run>();
            public string Text = string.Empty;
            public int[] RunOf = new int[0];
            public int[] OffsetOf = new int[0];
        }

        sealed class Matrix
        {
            public double A = 1, B, C, D = 1, E, F;
            public Matrix Clone() { return (Matrix)MemberwiseClone(); }
            public static Matrix Of(double a, double b, double c, double d, double e, double f)
            {
                return new Matrix { A = a, B = b, C = c, D = d, E = e, F = f };
            }
            /// <summary>this × m (this applied first).</summary>
            public Matrix Times(Matrix m)
            {
                return Of(A * m.A + B * m.C, A * m.B + B * m.D,
                          C * m.A + D * m.C, C * m.B + D * m.D,
                          E * m.A + F * m.C + m.E, E * m.B + F * m.D + m.F);
            }
        }

        public static PageText Extract(byte[] content)
        {
            var result = new PageText();
            var lex = new PdfLexer(content, 0, contentMode: true);
            var operands = new List<object>();
            var ctm = new Matrix();
            var stack = new Stack<Matrix>();
            Matrix tm = new Matrix(), tlm = new Matrix();
            double fontSize = 12, leading = 0;

            while (true) {
                object o;
                try {
                    if (lex.AtEnd) break;
                    o = lex.Read();
                } catch (Exception) {
                    break;
                }
                var op = o as PdfOperator;
                if (op == null) {
                    operands.Add(o);
                    continue;
                }
                switch (op.Name) {
                    case "q": stack.Push(ctm.Clone()); break;
                    case "Q": if (stack.Count > 0) ctm = stack.Pop(); break;
                    case "cm":
                        if (operands.Count >= 6) ctm = Nums(operands, 6).Times(ctm);
                        break;
                    case "BT": tm = new Matrix(); tlm = new Matrix(); break;
                    case "Tf":
                        if (operands.Count >= 1) fontSize = Num(operands[operands.Count - 1]);
                        break;
                    case "TL":
                        if (operands.Count >= 1) leading = Num(operands[0]);
                        break;
                    case "Td":
                    case "TD":
                        if (operands.Count >= 2) {
                            double tx = Num(operands[0]), ty = Num(operands[1]);
                            if (op.Name == "TD") leading = -ty;
                            tlm = Matrix.Of(1, 0, 0, 1, tx, ty).Times(tlm);
                            tm = tlm.Clone();
                        }
                        break;
                    case "Tm":
                        if (operands.Count >= 6) { tlm = Nums(operands, 6); tm = tlm.Clone(); }
                        break;
                    case "T*":
                        tlm = Matrix.Of(1, 0, 0, 1, 0, -leading).Times(tlm);
                        tm = tlm.Clone();
                        break;
                    case "'":
                    case "\"":
                        tlm = Matrix.Of(1, 0, 0, 1, 0, -leading).Times(tlm);
                        tm = tlm.Clone();
                        if (operands.Count >= 1) Show(result, Str(operands[operands.Count - 1]), ref tm, ctm, fontSize);
                        break;
                    case "Tj":
                        if (operands.Count >= 1) Show(result, Str(operands[0]), ref tm, ctm, fontSize);
                        break;
                    case "TJ":
                        if (operands.Count >= 1 && operands[0] is List<object>) {
                            var sb = new StringBuilder();
                            foreach (var item in (List<object>)operands[0]) {
                                if (item is PdfString) sb.Append(((PdfString)item).Text);
                                // A wide negative adjustment stands for a space between words.
                                else if (item is double && (double)item < -200 && sb.Length > 0 && sb[sb.Length - 1] != ' ') sb.Append(' ');
                            }
                            Show(result, sb.ToString(), ref tm, ctm, fontSize);
                        }
                        break;
                    case "ID":
                        lex.SkipInlineImage();
                        break;
                }
                operands.Clear();
            }

            Join(result);
            return result;
        }

        static void Show(PageText page, string text, ref Matrix tm, Matrix ctm, double fontSize)
        {
            if (string.IsNullOrEmpty(text)) return;
            var m = tm.Times(ctm);
            double scale = Math.Sqrt(m.C * m.C + m.D * m.D);
            double hscale = Math.Sqrt(m.A * m.A + m.B * m.B);
            var run = new Run {
                Text = text,
                X = m.E,
                Y = m.F,
                Size = Math.Abs(fontSize * (scale == 0 ? 1 : scale)),
                CharWidth = Math.Abs(fontSize * 0.5 * (hscale == 0 ? 1 : hscale))
            };
            page.Runs.Add(run);
            // The text position moves on past the shown string.
            tm = Matrix.Of(1, 0, 0, 1, fontSize * 0.5 * text.Length, 0).Times(tm);
        }

        /// <summary>Runs on one line are joined directly (a space where there is a gap); a new line adds a line break.</summary>
        static void Join(PageText page)
        {
            var sb = new StringBuilder();
            var runOf = new List<int>();
            var offsetOf = new List<int>();
            Run prev = null;
            for (int r = 0; r < page.Runs.Count; r++) {
                var run = page.Runs[r];
                if (prev != null) {
                    bool sameLine = Math.Abs(run.Y - prev.Y) < Math.Max(prev.Size, 1) * 0.5;
                    double prevEnd = prev.X + prev.CharWidth * prev.Text.Length;
                    string sep = !sameLine ? "\n" : (run.X - prevEnd > prev.CharWidth * 0.6 ? " " : "");
                    foreach (var c in sep) {
                        sb.Append(c);
                        runOf.Add(-1);
                        offsetOf.Add(-1);
                    }
                }
                for (int i = 0; i < run.Text.Length; i++) {
                    sb.Append(run.Text[i]);
                    runOf.Add(r);
                    offsetOf.Add(i);
                }
                prev = run;
            }
            page.Text = sb.ToString();
            page.RunOf = runOf.ToArray();
            page.OffsetOf = offsetOf.ToArray();
        }

        static double Num(object o) { return o is double ? (double)o : 0; }

        static Matrix Nums(List<object> ops, int n)
        {
            int s = ops.Count - n;
            return Matrix.Of(Num(ops[s]), Num(ops[s + 1]), Num(ops[s + 2]), Num(ops[s + 3]), Num(ops[s + 4]), Num(ops[s + 5]));
        }

        static string Str(object o) { return o is PdfString ? ((PdfString)o).Text : null; }
    }
}
