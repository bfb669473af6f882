/*
 * Splits a rich-text string into runs of plain text, each paired with the tags open around it.
 * build(len) then returns the first len visible characters as well-formed markup, reopening and
 * closing each run's tags. For "ab<color=red>cdef</color>", build(4) gives
 * "ab<color=red>cd</color>". totalLength counts only visible characters, plus one.
 */
using System;
using System.Text;
using System.Collections.Generic;

public class TextScroller
{
    private List<Part> parts;

    public int totalLength { get; private set; }
    public TextScroller(string txt)
    {
        parts = buildParts(txt);

        for (int i = 0; i < parts.Count; i++)
        {
            totalLength += parts[i].parttext.Length;
        }
        // The extra count means "ab" gives totalLength 3.
        totalLength++;
    }

    public string build(int len)
    {
        StringBuilder sb = new StringBuilder();

        for (int i = 0; i < parts.Count; i++)
        {
            TextScroller.Part part = parts[i];
            // The run that contains the cut is emitted with its tags and closes the result. Any
            // len at or past the total emits every run in full.
            if (part.parttext.Length >= len)
            {
                for (int j = 0; j < part.tags.Count; j++)
                {
                    sb.Append(part.tags[j].tag);
                }

                sb.Append(part.parttext.Substring(0, len));

                // End tags are closed innermost first, reversing the open order, so nested tags
                // stay balanced.
                for (int j = part.tags.Count - 1; j >= 0; j--)
                {
                    sb.Append(part.tags[j].endtag);
                }
                break;

            }
            else
            {
                for (int j = 0; j < part.tags.Count; j++)
                {
                    sb.Append(part.tags[j].tag);
                }
                sb.Append(part.parttext);
                for (int j = part.tags.Count - 1; j >= 0; j--)
                {
                    sb.Append(part.tags[j].endtag);
                }
                // len becomes the number of characters still to reveal in later runs.
                len -= part.parttext.Length;
            }
        }
        return sb.ToString();
    }
    // 문장을 (tag, text) 로 분리. <color=red>abcdef</color> -> <color=red> abcdef
    private List<Part> buildParts(string txt)
    {
        List<Tag> tags = new List<Tag>();
        List<Part> parts = new List<Part>();
        int cursor = 0;
        int charpos = 0;
        while (charpos < txt.Length)
        {
            char c = txt[charpos];
            if (c == '<')
            {
                // Text before the tag is flushed with a copy of the current tag list, so later
                // opens and closes don't change this run.
                if (charpos > cursor)
                {
                    parts.Add(new Part()
                    {
                        tags = new List<Tag>(tags),
                        parttext = txt.Substring(cursor, charpos - cursor)
                    });

                }

                // A '<' with no later '>', or as the last character, makes the Substring or the
                // indexer below throw.
                int tagend = txt.IndexOf('>', charpos);
                if (txt[charpos + 1] != '/')
                {
                    string tag = txt.Substring(charpos, tagend - charpos + 1);
                    tags.Add(new Tag(tag));
                }
                else
                {
                    // The tag name lies between "</" and ">": "</color>" gives "color". The last
                    // matching open tag is removed; an unmatched closer gives -1 and RemoveAt
                    // throws.
                    string tagtype = txt.Substring(charpos + 2, tagend - charpos - 2);
                    int index = tags.FindLastIndex(t => t.tagtype == tagtype);
                    tags.RemoveAt(index);
                }
                cursor = charpos = tagend + 1;
            }
            else
            {
                charpos++;
            }
        }

        // Text after the last tag becomes a final run.
        if (charpos > cursor)
        {
            parts.Add(new Part()
            {
                tags = new List<Tag>(tags),
                parttext = txt.Substring(cursor, charpos - cursor)
            });

        }
        return parts;
    }

    public class Tag
    {
        public string tag;
        public string endtag;
        public string tagtype;
        public Tag(string tag)
        {
            this.tag = tag;
            // "<color=red>" takes the name before '=', "color". "<b>" takes the text inside the
            // brackets, "b". Either way endtag becomes "</color>" or "</b>".
            int sep = tag.IndexOf("=");
            if (sep >= 0)
            {
                tagtype = tag.Substring(1, sep - 1);
            }
            else
            {
                tagtype = tag.Substring(1, tag.Length - 2);
            }
            endtag = "</" + tagtype + ">";
        }
    }
    public class Part
    {
        public List<Tag> tags;
        public string parttext;
    }
}
