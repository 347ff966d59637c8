// Stand-in for the Office interop assembly Microsoft.Office.Interop.Excel, with only the types and
// members Settlement10x calls. Books, sheets, cells, formats and pictures are handed on to NPOI
// (HSSF, .xls BIFF8). Excel's window (Visible, DisplayAlerts, Quit) is a plain stand-in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Office.Core;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using XlRange = Microsoft.Office.Interop.Excel.Range;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlHAlign { xlHAlignCenter = -4108 }
    public enum XlVAlign { xlVAlignCenter = -4108 }
    public enum XlLineStyle { xlContinuous = 1 }
    public enum XlSaveAsAccessMode { xlNoChange = 1 }

    public abstract class _Application
    {
        public Application Application => (Application)this;
    }

    public class Application : _Application
    {
        public Workbooks Workbooks { get; } = new Workbooks();
        public bool DisplayAlerts { get; set; } = true;
        public bool Visible { get; set; }
        /// <summary>
        /// In this stub, Quit does nothing; in Excel it closes the application.
        /// </summary>
        public void Quit() { }
    }

    public class Workbooks : IEnumerable
    {
        internal readonly List<Workbook> m_Books = new List<Workbook>();
        int m_iNew;

        public IEnumerator GetEnumerator() => m_Books.ToArray().GetEnumerator();

        // A new book has one sheet, "Sheet1".
        public Workbook Add(object Template)
        {
            // The Template argument is ignored here, whereas Excel bases the new book on it when
            // it is given.
            var book = new HSSFWorkbook();
            book.CreateSheet("Sheet1");
            return new Workbook(this, book, "Book" + ++m_iNew);
        }

        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            // Only Filename is used, and only a BIFF8 .xls file loads here; Excel also honours
            // ReadOnly, Password and the other arguments, and opens other formats.
            using (var fs = new FileStream(Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                return new Workbook(this, new HSSFWorkbook(fs), Path.GetFileName(Filename));
        }
    }

    public class Workbook
    {
        internal HSSFWorkbook m_Book;
        internal readonly List<Worksheet> m_Sheets = new List<Worksheet>();
        internal Worksheet m_Active;
        // Sheets of another book held unlisted in m_Book, so that copies of them are clones inside
        // one NPOI workbook (a copy across NPOI workbooks drops pictures). SaveAs leaves them out.
        Dictionary<Worksheet, ISheet> m_Carried = new Dictionary<Worksheet, ISheet>();
        readonly Dictionary<string, ICellStyle> m_Styles = new Dictionary<string, ICellStyle>();
        readonly Workbooks m_Owner;

        internal Workbook(Workbooks owner, HSSFWorkbook book, string name)
        {
            m_Owner = owner; m_Book = book; Name = name;
            for (int i = 0; i < book.NumberOfSheets; i++)
            {
                var s = (HSSFSheet)book.GetSheetAt(i);
                m_Sheets.Add(new Worksheet(this, s) { m_Area = book.GetPrintArea(i), m_Rows = s.RepeatingRows, m_Cols = s.RepeatingColumns });
            }
            m_Active = m_Sheets[Math.Min(book.ActiveSheetIndex, m_Sheets.Count - 1)];
            owner.m_Books.Add(this);
        }

        public string Name { get; private set; }
        public Sheets Worksheets => new Sheets(this);
        public Sheets Sheets => new Sheets(this);
        public dynamic ActiveSheet => m_Active;

        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword,
            object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution,
            object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            // FileFormat, Password and the other arguments are ignored, and the book is always
            // written as BIFF8 .xls; Excel writes the format FileFormat names.
            string file = (string)Filename;
            var keep = m_Sheets.Select(s => m_Book.GetSheetIndex(s.m_Sheet)).ToList();
            HSSFWorkbook book = Copy(m_Book);
            for (int i = book.NumberOfNames - 1; i >= 0; i--) book.RemoveName(i);
            for (int i = book.NumberOfSheets - 1; i >= 0; i--) if (!keep.Contains(i)) book.RemoveSheetAt(i);
            for (int i = 0; i < m_Sheets.Count; i++) book.SetSheetOrder(m_Sheets[i].Name, i);
            for (int i = 0; i < m_Sheets.Count; i++)
            {
                Worksheet w = m_Sheets[i];
                if (w.m_Area != null) book.SetPrintArea(i, Regex.Replace(w.m_Area, "[^,]*!", ""));
                if (w.m_Rows != null) book.GetSheetAt(i).RepeatingRows = w.m_Rows;
                if (w.m_Cols != null) book.GetSheetAt(i).RepeatingColumns = w.m_Cols;
            }
            int active = m_Sheets.IndexOf(m_Active);
            book.FirstVisibleTab = 0;
            book.SetActiveSheet(active);
            book.SetSelectedTab(active);
            using (var fs = new FileStream(file, FileMode.Create)) book.Write(fs);
            Name = Path.GetFileName(file);
        }

        /// <summary>
        /// SaveChanges and Filename are ignored, so nothing is saved here; in Excel, SaveChanges
        /// true writes the book before it closes.
        /// </summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook) => m_Owner.m_Books.Remove(this);

        static HSSFWorkbook Copy(HSSFWorkbook book)
        {
            var ms = new MemoryStream();
            book.Write(ms);
            return new HSSFWorkbook(new MemoryStream(ms.ToArray()));
        }

        // The sheet of this book that a copy of 'from' (a sheet of another book) is cloned from.
        // The first time, this book is rebuilt on a copy of from's book and its own sheets are
        // carried over.
        internal ISheet Carry(Worksheet from)
        {
            ISheet s;
            if (m_Carried.TryGetValue(from, out s)) return s;
            Workbook fb = from.m_Parent;
            HSSFWorkbook book = Copy(fb.m_Book);
            for (int i = 0; i < book.NumberOfSheets; i++) book.SetSheetName(i, "~" + i);
            m_Carried = fb.m_Sheets.ToDictionary(w => w, w => book.GetSheetAt(fb.m_Book.GetSheetIndex(w.m_Sheet)));
            foreach (Worksheet w in m_Sheets)
            {
                string name = w.Name;
                ((HSSFSheet)w.m_Sheet).CopyTo(book, name, true, true);
                w.m_Sheet = book.GetSheet(name);
            }
            m_Book = book;
            m_Styles.Clear();
            return m_Carried[from];
        }

        internal string UniqueName(string name)
        {
            string s = name;
            for (int k = 2; m_Book.GetSheetIndex(s) >= 0; k++) s = name + " (" + k + ")";
            return s;
        }

        // A style like 'style' with 'change' made to it; one per style and change.
        internal ICellStyle Restyle(ICellStyle style, string key, Action<ICellStyle> change)
        {
            ICellStyle s;
            key = style.Index + key;
            if (!m_Styles.TryGetValue(key, out s))
            {
                s = m_Book.CreateCellStyle();
                s.CloneStyleFrom(style);
                change(s);
                m_Styles[key] = s;
            }
            return s;
        }
    }

    public class Sheets : IEnumerable
    {
        readonly Workbook m_Book;
        internal Sheets(Workbook book) { m_Book = book; }

        public int Count => m_Book.m_Sheets.Count;
        /// <summary>
        /// Only a 1-based number works here; Excel also takes a sheet's name, which Convert.ToInt32
        /// rejects here with a FormatException.
        /// </summary>
        public dynamic this[object Index] => m_Book.m_Sheets[Convert.ToInt32(Index) - 1];
        public IEnumerator GetEnumerator() => m_Book.m_Sheets.ToArray().GetEnumerator();

        // With no Before/After the new sheet goes before the active sheet and becomes active.
        public dynamic Add(object Before, object After, object Count, object Type)
        {
            // Count and Type are ignored, so exactly one worksheet is added; Excel adds Count
            // sheets of the given Type.
            var at = After as Worksheet;
            var before = Before as Worksheet ?? (at == null ? m_Book.m_Active : null);
            string name;
            int k = m_Book.m_Sheets.Count + 1;
            while (m_Book.m_Book.GetSheetIndex(name = "Sheet" + k) >= 0) k++;
            var ws = new Worksheet(m_Book, m_Book.m_Book.CreateSheet(name));
            m_Book.m_Sheets.Insert(before != null ? m_Book.m_Sheets.IndexOf(before) : m_Book.m_Sheets.IndexOf(at) + 1, ws);
            return m_Book.m_Active = ws;
        }
    }

    public interface _Worksheet
    {
        XlRange get_Range(object Cell1, object Cell2 = null);
    }

    public class Worksheet : _Worksheet
    {
        internal readonly Workbook m_Parent;
        internal ISheet m_Sheet;
        // Print area and titles as the file had them. NPOI's RemoveSheetAt spoils the defined
        // names of the sheets left, so SaveAs drops the names and sets these again.
        internal string m_Area;
        internal CellRangeAddress m_Rows, m_Cols;
        internal Worksheet(Workbook parent, ISheet sheet) { m_Parent = parent; m_Sheet = sheet; }

        public string Name
        {
            get => m_Sheet.SheetName;
            set => m_Parent.m_Book.SetSheetName(m_Parent.m_Book.GetSheetIndex(m_Sheet), value);
        }
        /// <summary>
        /// The grid is capped at 65536 rows and 256 columns (the .xls limits), unlike an Excel 2007
        /// or later sheet with 1048576 rows and 16384 columns.
        /// </summary>
        public XlRange Cells => new XlRange(this, 0, 0, 65535, 255);
        public Shapes Shapes => new Shapes(this);
        public RangeProperty Range => new RangeProperty(this);

        // Cell1 is "A1" or "A1:B2"; with Cell2 the range spans both.
        public XlRange get_Range(object Cell1, object Cell2 = null)
        {
            CellRangeAddress a = CellRangeAddress.ValueOf((string)Cell1);
            CellRangeAddress b = Cell2 is string ? CellRangeAddress.ValueOf((string)Cell2) : a;
            return new XlRange(this, Math.Min(a.FirstRow, b.FirstRow), Math.Min(a.FirstColumn, b.FirstColumn),
                Math.Max(a.LastRow, b.LastRow), Math.Max(a.LastColumn, b.LastColumn));
        }

        // The copy takes this sheet's name (or "name (2)" if taken) and becomes the active sheet.
        public void Copy(object Before, object After)
        {
            var to = After as Worksheet ?? (Worksheet)Before;
            Workbook b = to.m_Parent;
            ISheet from = b == m_Parent ? m_Sheet : b.Carry(this);
            int i = b.m_Book.GetSheetIndex(from);
            ISheet copy = b.m_Book.CloneSheet(i);
            int j = b.m_Book.GetSheetIndex(copy);
            b.m_Book.SetSheetName(j, b.UniqueName(Name));
            var ws = new Worksheet(b, copy) { m_Area = m_Area, m_Rows = m_Rows, m_Cols = m_Cols };
            b.m_Sheets.Insert(b.m_Sheets.IndexOf(to) + (After is Worksheet ? 1 : 0), ws);
            b.m_Active = ws;
        }

        public void Delete()
        {
            List<Worksheet> list = m_Parent.m_Sheets;
            // No confirmation is asked, whatever DisplayAlerts holds, whereas Excel prompts before
            // deleting when alerts are on; the last sheet gives an InvalidOperationException here
            // rather than a COM error.
            if (list.Count == 1) throw new InvalidOperationException("A workbook must contain at least one sheet.");
            int i = list.IndexOf(this);
            list.RemoveAt(i);
            m_Parent.m_Book.RemoveSheetAt(m_Parent.m_Book.GetSheetIndex(m_Sheet));
            if (m_Parent.m_Active == this) m_Parent.m_Active = list[Math.Min(i, list.Count - 1)];
        }

        public class RangeProperty
        {
            readonly Worksheet m_Sheet;
            internal RangeProperty(Worksheet sheet) { m_Sheet = sheet; }
            public XlRange this[object Cell1, object Cell2 = null] => m_Sheet.get_Range(Cell1, Cell2);
        }
    }

    // Rows and columns are 0-based and inclusive here; Excel's are 1-based.
    public class Range
    {
        readonly Worksheet m_Sheet;
        readonly int r1, c1, r2, c2;
        internal Range(Worksheet sheet, int row1, int col1, int row2, int col2)
        {
            m_Sheet = sheet; r1 = row1; c1 = col1; r2 = row2; c2 = col2;
        }

        ISheet Sheet => m_Sheet.m_Sheet;
        internal HSSFWorkbook Book => m_Sheet.m_Parent.m_Book;
        bool Whole => r1 == 0 && r2 == 65535;

        public dynamic this[object RowIndex, object ColumnIndex]
        {
            get => new Range(m_Sheet, r1 + Convert.ToInt32(RowIndex) - 1, c1 + Convert.ToInt32(ColumnIndex) - 1,
                r1 + Convert.ToInt32(RowIndex) - 1, c1 + Convert.ToInt32(ColumnIndex) - 1);
            set => ((Range)this[RowIndex, ColumnIndex]).set_Value(null, value);
        }

        public dynamic Value { get => get_Value(null); set => set_Value(null, value); }

        // An empty cell gives null, a number double, text string; several cells give object[,] from 1.
        public dynamic get_Value(object RangeValueDataType)
        {
            // Date cells come back as double here where Excel gives DateTime, and error cells come
            // back as null where Excel gives an Int32 error code.
            if (r1 == r2 && c1 == c2) return Read(Sheet.GetRow(r1)?.GetCell(c1));
            var a = (object[,])Array.CreateInstance(typeof(object), new[] { r2 - r1 + 1, c2 - c1 + 1 }, new[] { 1, 1 });
            for (int r = r1; r <= r2; r++)
                for (int c = c1; c <= c2; c++) a[r - r1 + 1, c - c1 + 1] = Read(Sheet.GetRow(r)?.GetCell(c));
            return a;
        }

        static object Read(ICell cell)
        {
            switch (cell == null ? CellType.Blank : cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType)
            {
                case CellType.Numeric: return cell.NumericCellValue;
                case CellType.String: return cell.StringCellValue;
                case CellType.Boolean: return cell.BooleanCellValue;
                default: return null;
            }
        }

        // Every cell of the range gets the value. As in Excel, text that reads as a number is
        // stored as a number unless the cell's format is text ("@"), and "" empties the cell.
        public void set_Value(object RangeValueDataType, object value)
        {
            double d;
            foreach (ICell cell in Each())
            {
                string s = value as string;
                if (value == null || s == "") cell.SetCellType(CellType.Blank);
                else if (value is bool) cell.SetCellValue((bool)value);
                else if (s == null) cell.SetCellValue(Convert.ToDouble(value));
                else if (cell.CellStyle.GetDataFormatString() != "@" && double.TryParse(s, NumberStyles.Float, CultureInfo.CurrentCulture, out d)
                    && !double.IsNaN(d) && !double.IsInfinity(d)) cell.SetCellValue(d);
                else cell.SetCellValue(s);
            }
        }

        // The cells of the range, made where missing; for whole columns only the existing ones.
        IEnumerable<ICell> Each()
        {
            for (int r = r1; r <= (Whole ? Sheet.LastRowNum : r2); r++)
                for (int c = c1; c <= c2; c++)
                {
                    IRow row = Sheet.GetRow(r);
                    if (Whole && row?.GetCell(c) == null) continue;
                    row = row ?? Sheet.CreateRow(r);
                    ICell cell = row.GetCell(c);
                    if (cell == null)
                    {
                        cell = row.CreateCell(c);
                        if (Sheet.GetColumnStyle(c) != null) cell.CellStyle = Sheet.GetColumnStyle(c);
                    }
                    yield return cell;
                }
        }

        internal void Format(string key, Action<ICellStyle> change)
        {
            Workbook b = m_Sheet.m_Parent;
            foreach (ICell cell in Each().ToList()) cell.CellStyle = b.Restyle(cell.CellStyle, key, change);
            if (Whole)
                for (int c = c1; c <= c2; c++)
                    Sheet.SetDefaultColumnStyle(c, b.Restyle(Sheet.GetColumnStyle(c) ?? Book.GetCellStyleAt(15), key, change));
        }

        // Removes the contents, formats and merges inside the range.
        public void Clear()
        {
            Unmerge();
            for (int r = r1; r <= Math.Min(r2, Sheet.LastRowNum); r++)
            {
                IRow row = Sheet.GetRow(r);
                if (row != null) foreach (ICell cell in row.Cells.Where(x => x.ColumnIndex >= c1 && x.ColumnIndex <= c2).ToList()) row.RemoveCell(cell);
            }
        }

        void Unmerge()
        {
            for (int i = Sheet.NumMergedRegions - 1; i >= 0; i--)
            {
                CellRangeAddress m = Sheet.GetMergedRegion(i);
                if (m.FirstRow >= r1 && m.LastRow <= r2 && m.FirstColumn >= c1 && m.LastColumn <= c2) Sheet.RemoveMergedRegion(i);
            }
        }

        public object MergeCells
        {
            set
            {
                if (!Convert.ToBoolean(value)) Unmerge();
                else if (r1 != r2 || c1 != c2) Sheet.AddMergedRegion(new CellRangeAddress(r1, r2, c1, c2));
            }
        }

        public Font Font => new Font(this);
        public Borders Borders => new Borders(this);

        public object HorizontalAlignment
        {
            set
            {
                // Every alignment but center becomes General here, while Excel applies left, right
                // and the others as given; this property cannot be read in the stub.
                var a = (XlHAlign)Convert.ToInt32(value) == XlHAlign.xlHAlignCenter ? NPOI.SS.UserModel.HorizontalAlignment.Center : NPOI.SS.UserModel.HorizontalAlignment.General;
                Format("H" + a, s => s.Alignment = a);
            }
        }

        public object VerticalAlignment
        {
            set
            {
                var a = (XlVAlign)Convert.ToInt32(value) == XlVAlign.xlVAlignCenter ? NPOI.SS.UserModel.VerticalAlignment.Center : NPOI.SS.UserModel.VerticalAlignment.Bottom;
                Format("V" + a, s => s.VerticalAlignment = a);
            }
        }

        public object WrapText
        {
            set { bool w = Convert.ToBoolean(value); Format("W" + w, s => s.WrapText = w); }
        }

        public object NumberFormatLocal
        {
            set { string f = (string)value; Format("N" + f, s => s.DataFormat = Book.CreateDataFormat().GetFormat(f)); }
        }

        // In characters of the default font; the file's width also holds Excel's 5 pixel padding.
        public object ColumnWidth
        {
            set
            {
                for (int c = c1; c <= c2; c++)
                    Sheet.SetColumnWidth(c, (int)Math.Min(255 * 256, (Convert.ToDouble(value) * 7 + 5) / 7 * 256));
            }
        }

        // Geometry in points, from the sheet's column widths and row heights.
        public dynamic Left => Span(false, 0, c1);
        public dynamic Top => Span(true, 0, r1);
        public dynamic Width => Span(false, c1, c2 + 1);
        public dynamic Height => Span(true, r1, r2 + 1);

        double Span(bool rows, int from, int to)
        {
            double p = 0;
            for (int i = from; i < to; i++) p += Size(Sheet, rows, i);
            return p;
        }

        internal static double Size(ISheet sheet, bool row, int i)
        {
            if (!row) return sheet.IsColumnHidden(i) ? 0 : sheet.GetColumnWidthInPixels(i) * 0.75;
            IRow r = sheet.GetRow(i);
            return r == null ? sheet.DefaultRowHeightInPoints : r.ZeroHeight ? 0 : r.HeightInPoints;
        }
    }

    public class Font
    {
        readonly Range m_Range;
        internal Font(Range range) { m_Range = range; }

        public object Bold
        {
            set
            {
                short weight = (short)(Convert.ToBoolean(value) ? 700 : 400);
                HSSFWorkbook book = m_Range.Book;
                m_Range.Format("B" + weight, s =>
                {
                    IFont f = s.GetFont(book);
                    IFont nf = book.FindFont(weight, f.Color, (short)f.FontHeight, f.FontName, f.IsItalic, f.IsStrikeout, f.TypeOffset, f.Underline);
                    if (nf == null)
                    {
                        nf = book.CreateFont();
                        nf.CloneStyleFrom(f);
                        nf.Boldweight = weight;
                    }
                    s.SetFont(nf);
                });
            }
        }
    }

    public class Borders
    {
        readonly Range m_Range;
        internal Borders(Range range) { m_Range = range; }

        // Every edge of every cell, inside lines included.
        public object LineStyle
        {
            set
            {
                var b = (XlLineStyle)Convert.ToInt32(value) == XlLineStyle.xlContinuous ? BorderStyle.Thin : BorderStyle.None;
                m_Range.Format("L" + b, s => s.BorderTop = s.BorderBottom = s.BorderLeft = s.BorderRight = b);
            }
        }
    }

    public class Shapes
    {
        readonly Worksheet m_Sheet;
        internal Shapes(Worksheet sheet) { m_Sheet = sheet; }

        // Embeds a BMP, PNG or JPEG picture placed at Left/Top with Width/Height, all in points.
        public Shape AddPicture(string Filename, MsoTriState LinkToFile, MsoTriState SaveWithDocument, float Left, float Top, float Width, float Height)
        {
            byte[] data = File.ReadAllBytes(Filename);
            // LinkToFile and SaveWithDocument are ignored, so the picture is always embedded; a
            // Width or Height of -1, which Excel reads as the picture's own size, is taken here as
            // a size in points.
            PictureType type = data[0] == 'B' && data[1] == 'M' ? PictureType.DIB : data[0] == 0x89 ? PictureType.PNG : PictureType.JPEG;
            var sheet = (HSSFSheet)m_Sheet.m_Sheet;
            var patriarch = (HSSFPatriarch)(sheet.DrawingPatriarch ?? sheet.CreateDrawingPatriarch());
            var anchor = new HSSFClientAnchor();
            patriarch.CreatePicture(anchor, m_Sheet.m_Parent.m_Book.AddPicture(data, type));
            System.Drawing.Size px = ImageUtils.GetImageDimension(new MemoryStream(data), type);
            return new Shape(sheet, anchor, px.Width * 0.75f, px.Height * 0.75f, Left, Top, Width, Height);
        }
    }

    public class Shape
    {
        readonly ISheet m_Sheet;
        readonly HSSFClientAnchor m_Anchor;
        readonly float m_W0, m_H0;
        float m_L, m_T, m_W, m_H;

        internal Shape(ISheet sheet, HSSFClientAnchor anchor, float w0, float h0, float left, float top, float width, float height)
        {
            m_Sheet = sheet; m_Anchor = anchor; m_W0 = w0; m_H0 = h0;
            m_L = left; m_T = top; m_W = width; m_H = height;
            Place();
        }

        public float Left { get => m_L; set { m_L = value; Place(); } }
        public float Top { get => m_T; set { m_T = value; Place(); } }
        /// <summary>
        /// Width and Height are read-only here, unlike in Excel, where a shape's size can be set.
        /// </summary>
        public float Width => m_W;
        public float Height => m_H;

        // msoTrue scales the picture's own size, msoFalse the present one; the top left stays.
        public void ScaleHeight(float Factor, MsoTriState RelativeToOriginalSize, object Scale)
        {
            // The Scale argument is ignored here; in Excel, msoScaleFromMiddle or
            // msoScaleFromBottomRight keeps the middle or the bottom right in place instead.
            m_H = (RelativeToOriginalSize == MsoTriState.msoTrue ? m_H0 : m_H) * Factor;
            Place();
        }

        public void ScaleWidth(float Factor, MsoTriState RelativeToOriginalSize, object Scale)
        {
            m_W = (RelativeToOriginalSize == MsoTriState.msoTrue ? m_W0 : m_W) * Factor;
            Place();
        }

        void Place()
        {
            int i, d;
            Locate(false, m_L, out i, out d); m_Anchor.Col1 = i; m_Anchor.Dx1 = d;
            Locate(false, m_L + m_W, out i, out d); m_Anchor.Col2 = i; m_Anchor.Dx2 = d;
            Locate(true, m_T, out i, out d); m_Anchor.Row1 = i; m_Anchor.Dy1 = d;
            Locate(true, m_T + m_H, out i, out d); m_Anchor.Row2 = i; m_Anchor.Dy2 = d;
        }

        // The column (row) at 'pt' points and the offset into it, in 1/1024 of its width (1/256 of
        // its height).
        void Locate(bool row, double pt, out int i, out int off)
        {
            int last = row ? 65535 : 255, unit = row ? 256 : 1024;
            double w = 0;
            for (i = 0; i < last; i++)
            {
                w = Range.Size(m_Sheet, row, i);
                if (pt < w) break;
                pt -= w;
            }
            off = w > 0 ? (int)Math.Min(unit - 1, Math.Max(0, pt) / w * unit) : 0;
        }
    }
}
