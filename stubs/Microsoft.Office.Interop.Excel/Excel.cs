// Stand-in for the Microsoft.Office.Interop.Excel assembly: only the members TalreFen calls, backed by NPOI.
// No Excel runs (Visible, DisplayAlerts, Select and Quit do nothing); workbooks are real .xls/.xlsx files,
// SaveAs writes .xlsx/.xlsm for those extensions and .xls otherwise.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using XRange = Microsoft.Office.Interop.Excel.Range;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlFileFormat { xlWorkbookNormal = -4143, xlOpenXMLWorkbook = 51, xlOpenXMLWorkbookMacroEnabled = 52 }
    public enum XlSaveAsAccessMode { xlExclusive = 3 }
    public enum XlHAlign { xlHAlignCenter = -4108, xlHAlignLeft = -4131, xlHAlignRight = -4152 }
    public enum XlRgbColor { rgbTomato = 4678655, rgbWheat = 11788021 }

    public class Application
    {
        public bool Visible { get; set; }
        public bool DisplayAlerts { get; set; }
        public Workbooks Workbooks { get; } = new Workbooks();
        public void Quit() { }
    }

    public class Workbooks
    {
        public Workbook Add(object Template = null)
        {
            var w = new HSSFWorkbook();
            for (int i = 1; i <= 3; i++) w.CreateSheet("Sheet" + i);
            return new Workbook(w);
        }

        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null, object Password = null,
            object WriteResPassword = null, object IgnoreReadOnlyRecommended = null, object Origin = null, object Delimiter = null, object Editable = null,
            object Notify = null, object Converter = null, object AddToMru = null, object Local = null, object CorruptLoad = null)
        {
            // Only Filename is used here; ReadOnly, Password and the other arguments are ignored,
            // where Excel applies them.
            using (var f = File.OpenRead(Filename)) return new Workbook(WorkbookFactory.Create(f));
        }
    }

    public class Sheets
    {
        internal _Workbook b;
        [System.Runtime.CompilerServices.IndexerName("_Default")] public dynamic this[object Index] => get_Item(Index);
        /// <summary>
        /// Only a number index works here: a sheet name, which Excel accepts, fails the Int32
        /// conversion.
        /// </summary>
        public dynamic get_Item(object Index) => b.ws[Convert.ToInt32(Index) - 1];
        public int Count => b.ws.Count;
        public dynamic Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            var w = new Worksheet { s = b.wb.CreateSheet() };
            b.ws.Add(w);
            return w;
        }
    }

    public class _Workbook
    {
        internal IWorkbook wb;
        internal List<Worksheet> ws = new List<Worksheet>();
        internal _Workbook(IWorkbook w) { wb = w; for (int i = 0; i < w.NumberOfSheets; i++) ws.Add(new Worksheet { s = w.GetSheetAt(i) }); }
        public Sheets Worksheets => new Sheets { b = this };

        /// <summary>
        /// Password, WriteResPassword, AccessMode and the other arguments are ignored, unlike
        /// Excel, which applies them.
        /// </summary>
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended, object CreateBackup,
            XlSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            string p = Filename.ToString(), e = Path.GetExtension(p).ToLowerInvariant();
            bool x = e == ".xlsx" || e == ".xlsm";
            if (x != wb is XSSFWorkbook)
            {
                var n = x ? (IWorkbook)new XSSFWorkbook() : new HSSFWorkbook();
                foreach (var w in ws)
                {
                    var t = n.CreateSheet(w.s.SheetName);
                    foreach (IRow r in w.s)
                        foreach (ICell c in r)
                        {
                            var d = t.GetRow(r.RowNum) ?? t.CreateRow(r.RowNum);
                            var k = d.CreateCell(c.ColumnIndex);
                            var y = c.CellType == CellType.Formula ? c.CachedFormulaResultType : c.CellType;
                            if (c.CellType == CellType.Formula) k.SetCellFormula(c.CellFormula);
                            else if (y == CellType.Numeric) k.SetCellValue(c.NumericCellValue);
                            else if (y == CellType.Boolean) k.SetCellValue(c.BooleanCellValue);
                            else if (y == CellType.String) k.SetCellValue(c.StringCellValue);
                        }
                    foreach (var a in w.s.MergedRegions) t.AddMergedRegion(a);
                    w.s = t;
                }
                wb = n;
            }
            if (wb is XSSFWorkbook xw) xw.WorkbookType = e == ".xlsm" ? XSSFWorkbookType.XLSM : XSSFWorkbookType.XLSX;
            var st = new Dictionary<string, ICellStyle>();
            foreach (var w in ws) w.Apply(st);
            using (var f = File.Create(p)) wb.Write(f);
        }

        /// <summary>
        /// Does nothing here, even with SaveChanges true or a Filename given, where Excel saves the
        /// workbook first.
        /// </summary>
        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null) { }
    }

    public class Workbook : _Workbook { internal Workbook(IWorkbook w) : base(w) { } }

    // Formatting set through a Range, kept per cell and written into cell styles on SaveAs.
    class Fmt { public bool? b, i, sh; public double? sz; public XlHAlign? ha; public int? bg; }

    public class _Worksheet
    {
        internal const int MR = 1048575, MC = 16383;
        internal ISheet s;
        internal Dictionary<(int, int), Fmt> f = new Dictionary<(int, int), Fmt>();
        internal bool fit;
        public XRange Cells => new XRange(this, 0, 0, MR, MC, 0);
        public XRange Rows => new XRange(this, 0, 0, MR, MC, 1);
        public RangeOf Range => new RangeOf { w = this };
        public XRange UsedRange
        {
            get
            {
                var rs = s.Cast<IRow>().Where(r => r.FirstCellNum >= 0).ToList();
                if (rs.Count == 0) return new XRange(this, 0, 0, 0, 0, 0);
                return new XRange(this, rs.Min(r => r.RowNum), rs.Min(r => r.FirstCellNum), rs.Max(r => r.RowNum), rs.Max(r => r.LastCellNum) - 1, 0);
            }
        }

        public class RangeOf
        {
            internal _Worksheet w;
            public XRange this[object Cell1, object Cell2]
            {
                get { XRange a = (XRange)Cell1, b = (XRange)Cell2; return new XRange(w, Math.Min(a.r1, b.r1), Math.Min(a.c1, b.c1), Math.Max(a.r2, b.r2), Math.Max(a.c2, b.c2), 0); }
            }
        }

        internal ICell Cell(int r, int c) => (s.GetRow(r) ?? s.CreateRow(r)).GetCell(c) ?? s.GetRow(r).CreateCell(c);

        internal void Apply(Dictionary<string, ICellStyle> st)
        {
            var wb = s.Workbook;
            foreach (var e in f)
            {
                var c = Cell(e.Key.Item1, e.Key.Item2);
                var m = e.Value;
                string k = c.CellStyle.Index + "|" + m.b + m.i + m.sh + m.sz + m.ha + m.bg;
                if (!st.TryGetValue(k, out var y))
                {
                    y = st[k] = wb.CreateCellStyle();
                    y.CloneStyleFrom(c.CellStyle);
                    var o = c.CellStyle.GetFont(wb);
                    var n = wb.CreateFont();
                    n.FontName = o.FontName; n.FontHeightInPoints = m.sz ?? o.FontHeightInPoints;
                    n.IsBold = m.b ?? o.IsBold; n.IsItalic = m.i ?? o.IsItalic;
                    y.SetFont(n);
                    if (m.sh != null) y.ShrinkToFit = m.sh.Value;
                    if (m.ha != null) y.Alignment = m.ha == XlHAlign.xlHAlignCenter ? HorizontalAlignment.Center : m.ha == XlHAlign.xlHAlignLeft ? HorizontalAlignment.Left : HorizontalAlignment.Right;
                    if (m.bg is int v)
                    {
                        byte R = (byte)v, G = (byte)(v >> 8), B = (byte)(v >> 16);
                        y.FillPattern = FillPattern.SolidForeground;
                        if (y is XSSFCellStyle xs) xs.SetFillForegroundColor(new XSSFColor(new byte[] { 255, R, G, B }));
                        else { var p = ((HSSFWorkbook)wb).GetCustomPalette(); y.FillForegroundColor = p.FindSimilarColor(R, G, B).Indexed; }
                    }
                }
                c.CellStyle = y;
            }
            if (!fit) return;
            // AutoFit: width from the longest text in each column; merged cells are left out, as Excel does.
            var t = new DataFormatter();
            var w = new Dictionary<int, double>();
            var mr = s.MergedRegions;
            foreach (IRow r in s)
                foreach (ICell c in r)
                {
                    int l = t.FormatCellValue(c).Length;
                    if (l > 0 && !mr.Any(a => a.IsInRange(r.RowNum, c.ColumnIndex)))
                    {
                        double d = (l + 2) * c.CellStyle.GetFont(wb).FontHeightInPoints / 11.0;
                        w[c.ColumnIndex] = Math.Max(w.TryGetValue(c.ColumnIndex, out var q) ? q : 0, d);
                    }
                }
            foreach (var e in w) s.SetColumnWidth(e.Key, (int)(Math.Min(e.Value, 255) * 256));
        }
    }

    public class Worksheet : _Worksheet { }

    public class Range
    {
        internal _Worksheet w;
        internal int r1, c1, r2, c2, k;
        internal Range(_Worksheet w, int r1, int c1, int r2, int c2, int k) { this.w = w; this.r1 = r1; this.c1 = c1; this.r2 = r2; this.c2 = c2; this.k = k; }

        // Cells[row, column] counts from the range's top-left corner; Rows["a:b"] takes whole rows a to b.
        public dynamic this[object RowIndex, object ColumnIndex = null]
        {
            get
            {
                if (RowIndex is string a)
                {
                    var n = a.Split(':').Select(int.Parse).ToArray();
                    return new Range(w, n.Min() - 1, 0, n.Max() - 1, _Worksheet.MC, 0);
                }
                int r = r1 + Convert.ToInt32(RowIndex) - 1, c = c1 + Convert.ToInt32(ColumnIndex) - 1;
                return new Range(w, r, c, r, c, 0);
            }
        }

        public Range Cells => new Range(w, r1, c1, r2, c2, 0);
        public Range Rows => new Range(w, r1, c1, r2, c2, 1);
        public Range Columns => new Range(w, r1, c1, r2, c2, 2);
        public Range EntireColumn => new Range(w, 0, c1, _Worksheet.MR, c2, 2);
        public int Count => k == 1 ? r2 - r1 + 1 : k == 2 ? c2 - c1 + 1 : (r2 - r1 + 1) * (c2 - c1 + 1);
        /// <summary>
        /// Marks the whole sheet, and on SaveAs every column with text is fitted, not only this
        /// range's columns as in Excel. Row heights are not fitted.
        /// </summary>
        public object AutoFit() { w.fit = true; return true; }
        public object Select() => true;
        /// <summary>
        /// Across is ignored, so the whole block merges into one cell, unlike Excel, which merges
        /// each row separately when Across is true.
        /// </summary>
        public void Merge(object Across = null) => w.s.AddMergedRegion(new CellRangeAddress(r1, r2, c1, c2));

        /// <summary>
        /// Shift is ignored and nothing moves: rows or cells are removed and those below stay in
        /// place, unlike Excel, which shifts them up or left.
        /// </summary>
        public object Delete(object Shift = null)
        {
            foreach (var r in w.s.Cast<IRow>().Where(r => r.RowNum >= r1 && r.RowNum <= r2).ToList())
                if (c1 == 0 && c2 == _Worksheet.MC) w.s.RemoveRow(r);
                else foreach (var c in r.Cells.Where(c => c.ColumnIndex >= c1 && c.ColumnIndex <= c2).ToList()) r.RemoveCell(c);
            return true;
        }

        /// <summary>
        /// Value can only be set in this stub; Excel also returns it when read.
        /// </summary>
        public object Value { set => Put(value); }
        public object value { set => Put(value); }

        public string text
        {
            get
            {
                var c = w.s.GetRow(r1)?.GetCell(c1);
                return c == null ? "" : new DataFormatter().FormatCellValue(c, w.s.Workbook.GetCreationHelper().CreateFormulaEvaluator());
            }
        }

        public Font Font => new Font { g = this };
        public Interior Interior => new Interior { g = this };
        public object HorizontalAlignment { set => Set(m => m.ha = (XlHAlign)Convert.ToInt32(value)); }
        public object ShrinkToFit { set => Set(m => m.sh = Convert.ToBoolean(value)); }

        // The cells a change reaches: every cell of a bounded range, only the cells in use of whole rows or columns.
        IEnumerable<(int, int)> All()
        {
            if (r2 == _Worksheet.MR || c2 == _Worksheet.MC)
                return w.s.Cast<IRow>().SelectMany(r => r.Cells).Select(c => (c.RowIndex, c.ColumnIndex)).Union(w.f.Keys)
                    .Where(p => p.Item1 >= r1 && p.Item1 <= r2 && p.Item2 >= c1 && p.Item2 <= c2).ToList();
            return Enumerable.Range(r1, r2 - r1 + 1).SelectMany(r => Enumerable.Range(c1, c2 - c1 + 1).Select(c => (r, c)));
        }

        void Put(object v)
        {
            foreach (var (r, c) in All())
            {
                var x = w.Cell(r, c);
                if (v is bool b) x.SetCellValue(b);
                else if (v != null && (v.GetType().IsPrimitive || v is decimal)) x.SetCellValue(Convert.ToDouble(v));
                else x.SetCellValue(v?.ToString());
            }
        }

        internal void Set(Action<Fmt> a)
        {
            foreach (var p in All())
            {
                if (!w.f.TryGetValue(p, out var m)) w.f[p] = m = new Fmt();
                a(m);
            }
        }
    }

    public class Font
    {
        internal Range g;
        public object Size { set => g.Set(m => m.sz = Convert.ToDouble(value)); }
        public object FontStyle { set => g.Set(m => { var t = value.ToString(); m.b = t.Contains("Bold"); m.i = t.Contains("Italic"); }); }
    }

    public class Interior
    {
        internal Range g;
        public object Color { set => g.Set(m => m.bg = Convert.ToInt32(value)); }
    }
}
