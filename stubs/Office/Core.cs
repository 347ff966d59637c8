// Stand-in for the Office interop namespace Microsoft.Office.Core: only the MsoTriState values that
// ReportTablesForm.OutlineMap.cs passes to the Excel stand-in (stubs/Office/Excel.cs, which hands on to NPOI).
namespace Microsoft.Office.Core
{
    public enum MsoTriState { msoTrue = -1, msoFalse = 0 }
}
