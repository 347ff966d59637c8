// Stand-in for the Office interop assembly Microsoft.Office.Interop.Word: only the members that
// TFunctions.StatsAndTree.cs and TFunctions.TreeAndReport.cs call. Word is a host program, so this is a plain
// stand-in that lets the program's code run: Word starts, a document holds the plain text of its file (read as
// text, no Word format), its Content and its one section's Range stand for that text, Copy/PasteAndFormat carry a
// text through a clipboard of this stand-in's own, and Find looks for and replaces texts. It holds no tables.
// Word's window is not rebuilt: nothing is shown, and Quit, Select and Close do nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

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
        public bool Visible { get; set; }
        public Documents Documents { get; } = new Documents();
        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument) { }
    }

    // The documents opened and added, in that order.
    public class Documents : IEnumerable
    {
        private readonly List<_Document> m_Docs = new List<_Document>();
        public IEnumerator GetEnumerator() => m_Docs.GetEnumerator();

        public _Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible,
            ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            return Keep(File.ReadAllText((string)FileName));
        }

        public _Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible) { return Keep(""); }

        private _Document Keep(string text)
        {
            _Document doc = new _Document(new Range { Text = text });
            m_Docs.Add(doc);
            return doc;
        }
    }

    public class _Document
    {
        internal _Document(Range content) { Content = content; Sections = new Sections { Content = content }; }
        public Range Content { get; }
        public Sections Sections { get; }
        public Tables Tables { get; } = new Tables();
        public void Select() { }
        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument) { }
    }

    // One section, whose range is the document's whole text.
    public class Sections
    {
        internal Range Content;
        public Section this[int Index] => new Section { Range = Content };
    }

    public class Section { public Range Range { get; internal set; } }

    public class Tables
    {
        public int Count => 0;
        public Table this[int Index] => throw new ArgumentOutOfRangeException(nameof(Index));
    }

    public interface Table { Cell Cell(int Row, int Column); }
    public interface Cell { Range Range { get; } }

    public class Range
    {
        private static string s_Copied; // what Copy took, for PasteAndFormat
        public string Text { get; set; }
        public Find Find => new Find { Range = this };
        public void Copy() { s_Copied = Text; }
        public void PasteAndFormat(WdRecoveryType Type) { Text = s_Copied; }
        public void InsertAfter(string Text) { this.Text += Text; }
    }

    public class Find
    {
        internal Range Range;

        // Answers whether FindText is in the range; with wdReplaceAll each occurrence becomes ReplaceWith.
        public bool Execute(ref object FindText, ref object MatchCase, ref object MatchWholeWord, ref object MatchWildcards,
            ref object MatchSoundsLike, ref object MatchAllWordForms, ref object Forward, ref object Wrap, ref object Format,
            ref object ReplaceWith, ref object Replace, ref object MatchKashida, ref object MatchDiacritics,
            ref object MatchAlefHamza, ref object MatchControl)
        {
            string text = Range.Text, find = (string)FindText;
            if (Equals(Replace, WdReplace.wdReplaceAll)) Range.Text = text.Replace(find, (string)ReplaceWith);
            return text.Contains(find);
        }
    }
}
