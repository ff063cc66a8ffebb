/*
 * Builds on-screen messages as a title plus a list of styled paragraphs, each with text, font size
 * and bold, italic and underline flags. ScreenMessage owns a NotesCollection of NoteParagraph
 * items; text is added through the constructors, SetMessages or AddNote, and the Set* style
 * methods then apply flags by position, so the text must be in place before styles are set.
 * ToString and ToHtmlString both produce plain newline-separated text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Torritix.MineLia.Mobile.Domain
{
    public class NotesCollection : List<NoteParagraph>
    {
        public NotesCollection()
            : base() { }

        public override string ToString()
        {
            // Puts a newline between paragraphs and none after the last; each paragraph's ToString
            // turns null text into an empty string.
            return String.Join("\n", this);
        }
    }

    public class ScreenMessage
    {
        public NoteParagraph Title { get; set; }
        /// <summary>
        /// Kept as a NotesCollection so that the Notes getter hands out this same instance, which
        /// callers can add to directly.
        /// </summary>
        NotesCollection notes = new NotesCollection();
        public List<NoteParagraph> Notes
        {
            get { return notes; }
            // Copies value into a fresh collection instead of keeping the caller's list; a null
            // value makes AddRange throw ArgumentNullException.
            set
            {
                notes = new NotesCollection();
                notes.AddRange(value);
            }
        }

        public ScreenMessage(string title = null,
            List<string> messages = null,
            List<NoteParagraphFontSize> fontSizes = null,
            List<bool> boldStatus = null,
            List<bool> italicStatus = null,
            List<bool> underlineStatus = null)
        {
			// A Title paragraph is always created, even when title is null.
			Title = new NoteParagraph (title, NoteParagraphFontSize.Title);
            if (messages != null)
            {
                // The style lists are read at the same index as messages, so when messages is
                // given, all four other lists must be non-null and at least as long.
                for (int i = 0; i < messages.Count; i++)
                {
                    Notes.Add(new NoteParagraph(messages[i], fontSizes[i], boldStatus[i], italicStatus[i], underlineStatus[i]));
                }
            }
        }

        public ScreenMessage(List<NoteParagraph> paragraphs)
        {
            // Title stays null here, so ToString prints only the paragraphs.
            this.Title = null;
            this.notes.AddRange(paragraphs);
        }

        public void SetTitle(string title)
        {
            this.Title = new NoteParagraph(title, NoteParagraphFontSize.Title);
        }

        public void SetMessages(params string[] messages)
        {
            // Replaces all existing notes; each new one is Normal size with no styling.
            this.notes.Clear();
            foreach (var mess in messages)
                this.notes.Add(new NoteParagraph(mess, NoteParagraphFontSize.Normal));
        }

        public void SetBold(params bool[] isBold)
        {
            // Sets the i-th note from the i-th flag; fewer flags leave later notes unchanged,
            // while more flags than notes throws ArgumentOutOfRangeException.
            for (int i = 0; i < isBold.Length; i++)
                this.notes[i].IsBold = isBold[i];
        }

        public void SetItalic(params Boolean[] isItalic)
        {
            // Same positional rule as SetBold.
            for (int i = 0; i < isItalic.Length; i++)
                this.notes[i].IsItalic = isItalic[i];
        }

        public void SetUnderline(params Boolean[] underlineStatus)
        {
            // Same positional rule as SetBold.
            for (int i = 0; i < underlineStatus.Length; i++)
                this.notes[i].IsUnderline = underlineStatus[i];
        }

        public void SetFontSize(params NoteParagraphFontSize[] fontSizes)
        {
            // Same positional rule as SetBold, applied to font size.
            for (int i = 0; i < fontSizes.Length; i++)
                this.notes[i].FontSize = fontSizes[i];
        }

        public void AddNote(string text, NoteParagraphFontSize fontSize = NoteParagraphFontSize.Normal
            , Boolean isBold = false, Boolean isItalic = false, Boolean isUnderline = false)
        {
            this.notes.Add(new NoteParagraph(text, fontSize, isBold, isItalic, isUnderline));
        }

        public override string ToString()
        {
            StringBuilder strBuilder = new StringBuilder();
            // The title line is skipped when Title is null or its text is empty.
            if (Title != null && !String.IsNullOrEmpty(Title.Text))
            {
                strBuilder.Append(Title.Text + "\n");
            }
            // Every note, the last one included, ends with a newline, and null text adds just the
            // newline; a title "Hi" with notes "a" and "b" gives "Hi\na\nb\n".
            foreach (NoteParagraph paragraph in Notes)
            {
                strBuilder.Append(paragraph.Text + "\n");
            }
            return strBuilder.ToString();
        }

        public string ToHtmlString()
        {
            // Returns the same plain text as ToString; no HTML markup is added.
            return ToString();
        }
    }

    public class NoteParagraph
    {
        public String Text { get; set; }
        public NoteParagraphFontSize FontSize { get; set; }
        public Boolean IsBold { get; set; }
        public Boolean IsItalic { get; set; }
        public Boolean IsUnderline { get; set; }

        public NoteParagraph(String text
            , NoteParagraphFontSize fontSize = NoteParagraphFontSize.Normal
            , Boolean isBold = false
            , Boolean isItalic = false
            , Boolean isUnderline = false)
        {
            Text = text;
            FontSize = fontSize;
            IsBold = isBold;
            IsItalic = isItalic;
            IsUnderline = isUnderline;
        }

        public override string ToString()
        {
            return  String.IsNullOrEmpty(Text)? "" : Text;
        }

        public string ToHtmlString()
        {
            return ToString();
        }
    }
}
