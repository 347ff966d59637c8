/*
 * Checks that workbooks written through the test helper's Excel automation calls hold the expected
 * cells, by reading each saved .xls back with NPOI. The first test writes two header strings and a
 * DataTable into one sheet. The second builds a template workbook with NPOI, copies its sheet
 * twice into a new book and fills the copies. Each test starts Excel, saves, quits and reads the
 * file, and deletes it before its asserts run, so a failing assert leaves no file behind.
 */
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

// The .xls exports through TFunctions' Excel helpers, read back with NPOI.
public class ExcelTests
{
    static HSSFWorkbook Read(string file)
    {
        // The stream is closed when the using ends, so the caller can delete the file straight
        // after reading it.
        using (var fs = File.OpenRead(file)) return new HSSFWorkbook(fs);
    }

    [Fact]
    public void GridExportWritesTheCellsAsText()
    {
        // A random name in the temp folder keeps runs from overwriting each other's output.
        string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xls");
        var table = new DataTable();
        table.Columns.Add("点号"); table.Columns.Add("高程");
        table.Rows.Add("P01", "12.50");
        var fun = TestData.Fun;
        Excel.Application excel = fun.GetExcel(null);
        Excel.Workbook book = fun.GetBooks(excel, file);
        Excel.Worksheet sheet = fun.GetSheet(book, "沉降");
        // The asserts expect mode 0 to write the text into both A1 and B1, and mode 1 to append
        // "(m)" to A1 alone.
        fun.AddTabelString(sheet, "成果表", "A1", "B1", 0, false);
        fun.AddTabelString(sheet, "(m)", "A1", "A1", 1, false);
        // The asserts expect the data row in the sheet's second row, from column A on, below the
        // title row.
        fun.SetDataSetTableToSheetCells(table, 0, 2, 0, 1, sheet, 1, 2);
        // The book is saved before Excel quits, so the file is complete when NPOI reads it.
        fun.BookSaveAs(file, book);
        fun.QuitExcel(excel);

        ISheet s = Read(file).GetSheet("沉降");
        File.Delete(file);
        Assert.Equal("成果表(m)", s.GetRow(0).GetCell(0).StringCellValue);
        Assert.Equal("成果表", s.GetRow(0).GetCell(1).StringCellValue);
        Assert.Equal("P01", s.GetRow(1).GetCell(0).StringCellValue);
        // StringCellValue throws on a numeric cell in NPOI, so this also checks that "12.50" was
        // not turned into the number 12.5.
        Assert.Equal("12.50", s.GetRow(1).GetCell(1).StringCellValue);
    }

    // Report pages are copies of a template sheet: picture, merge and number format come along, and
    // only the pages are saved.
    [Fact]
    public void TemplateReportSavesOnlyFilledCopiesOfTheTemplateSheet()
    {
        // One directory per test holds both the template and the output, so a single recursive
        // delete removes them.
        string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        string template = Path.Combine(dir, "沉降报表样式.xls"), file = Path.Combine(dir, "报表.xls");
        var t = new HSSFWorkbook();
        // A first sheet that is not the template, so the copy has to be taken by name.
        t.CreateSheet("0_其它");
        ISheet ts = t.CreateSheet("1_高程成果表");
        // Row 5, column 2 is C6, the cell that gets "(m)" appended on each page.
        ts.CreateRow(5).CreateCell(2).SetCellValue("高程");
        // This merge of B2:K2 is the one region every page is expected to carry.
        ts.AddMergedRegion(new CellRangeAddress(1, 1, 1, 10));
        ICellStyle number = t.CreateCellStyle();
        number.DataFormat = t.CreateDataFormat().GetFormat("0.000");
        // C15 gets only the "0.000" format and no value; each page writes a number there, and the
        // format must come with the copy.
        ts.CreateRow(14).CreateCell(2).CellStyle = number;
        var png = new MemoryStream();
        using (var bmp = new Bitmap(4, 4)) bmp.Save(png, ImageFormat.Png);
        // A 4×4 PNG anchored over columns 12 to 14, the single drawing child every page must have.
        ts.CreateDrawingPatriarch().CreatePicture(new HSSFClientAnchor(0, 0, 0, 0, 12, 0, 14, 3), t.AddPicture(png.ToArray(), PictureType.PNG));
        using (var fs = File.Create(template)) t.Write(fs);

        var fun = TestData.Fun;
        Excel.Application excel = fun.GetExcel(null);
        Excel.Workbook tabs = fun.GetExcelXLTTabsBook(excel, template);
        Excel.Worksheet from = fun.GetExcelTabsSheet("1_高程成果表", tabs);
        Excel.Workbook book = fun.GetBooks(excel, file);
        for (int i = 1; i <= 2; i++)
        {
            // Each copy is placed after the current last sheet, so the pages come out in order.
            Excel.Worksheet page = fun.GetTabsSheetCopy(from, fun.GetTheLastSheet(book), book);
            page.Name = "第" + i + "页";
            fun.AddTabelString(page, "(m)", "C6", "C6", 1, false);
            // For pages 1 and 2 this writes 1.5 and 2.5, which the asserts read back as numbers,
            // not text.
            fun.AddTabelString(page, (i + 0.5).ToString(), "C15", "C15", 0, false);
        }
        fun.BookSaveAs(file, book);
        // The template book is closed only after the output book is saved.
        fun.CloseTabsBook(tabs);
        fun.QuitExcel(excel);

        HSSFWorkbook r = Read(file);
        Directory.Delete(dir, true);
        Assert.Equal(2, r.NumberOfSheets);
        for (int i = 0; i < 2; i++)
        {
            ISheet s = r.GetSheetAt(i);
            Assert.Equal("第" + (i + 1) + "页", s.SheetName);
            Assert.Equal("高程(m)", s.GetRow(5).GetCell(2).StringCellValue);
            // Sheet index i holds page i + 1, whose value is i + 1.5.
            Assert.Equal(i + 1.5, s.GetRow(14).GetCell(2).NumericCellValue);
            Assert.Equal("0.000", s.GetRow(14).GetCell(2).CellStyle.GetDataFormatString());
            Assert.Equal(1, s.NumMergedRegions);
            Assert.Single(((HSSFPatriarch)s.DrawingPatriarch).Children);
        }
    }
}
