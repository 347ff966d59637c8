// Stand-in for the Office interop assembly Microsoft.Office.Interop.Word: only the members that
// TFunctions.28.cs and TFunctions.29.cs call. Word is a host program, so this is a plain stand-in:
// starting Word (the analysis report, Report_STForm, through GetWord) fails as it does where Word is
// not installed (GetWord then shows its own message), and the other types only declare the members called.
using System;

namespace Microsoft.Office.Interop.Word
{
    public enum WdReplace { wdReplaceNone = 0, wdReplaceAll = 2 }
    public enum WdRecoveryType { wdPasteDefault = 0 }

    public abstract class _Application
    {
        public Application Application => (Application)this;
    }

    public class Application : _Application
    {
        public Application() { throw new NotSupportedException("Microsoft Word is not available."); }
        public bool Visible { get; set; }
        public Documents Documents { get; }
        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument) { }
    }

    public interface Documents
    {
        _Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible,
            ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform);
        _Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible);
    }

    public interface _Document
    {
        void Select();
        Sections Sections { get; }
        Range Content { get; }
        Tables Tables { get; }
        void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    public interface Sections { Section this[int Index] { get; } }
    public interface Section { Range Range { get; } }
    public interface Tables { int Count { get; } Table this[int Index] { get; } }
    public interface Table { Cell Cell(int Row, int Column); }
    public interface Cell { Range Range { get; } }

    public interface Range
    {
        string Text { get; set; }
        Find Find { get; }
        void Copy();
        void PasteAndFormat(WdRecoveryType Type);
        void InsertAfter(string Text);
    }

    public interface Find
    {
        bool Execute(ref object FindText, ref object MatchCase, ref object MatchWholeWord, ref object MatchWildcards,
            ref object MatchSoundsLike, ref object MatchAllWordForms, ref object Forward, ref object Wrap, ref object Format,
            ref object ReplaceWith, ref object Replace, ref object MatchKashida, ref object MatchDiacritics,
            ref object MatchAlefHamza, ref object MatchControl);
    }
}
