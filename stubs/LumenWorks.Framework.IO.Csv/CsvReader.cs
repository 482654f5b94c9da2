// Stand-in for the LumenWorks CSV reader (LumenWorks.Framework.IO.Csv), written from what the
// program's importer calls and relies on. A record ends at a line break outside quotes; empty lines
// and lines that start with the comment character are skipped; every value is trimmed; inside quotes
// the escape character takes a following quote or escape as it is. The first record fixes
// FieldCount. A shorter record comes back with nulls for the missing fields and ParseErrorFlag set;
// a longer one, one with text after a closing quote or one whose quote is never closed comes back
// with ParseErrorFlag set and the rest of its line skipped. Nothing is thrown for these: a missing
// field is a parse error and a parse error moves on to the next line, the only actions here. The
// file has no header row (the importer passes hasHeaders false).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace LumenWorks.Framework.IO.Csv
{
    public enum ValueTrimmingOptions { All }

    public enum MissingFieldAction { ParseError }

    public enum ParseErrorAction { AdvanceToNextLine }

    public sealed class CsvReader : IDisposable
    {
        private readonly TextReader reader;
        private readonly char delimiter;
        private readonly char quote;
        private readonly char escape;
        private readonly char comment;
        private string[] fields;

        public CsvReader(TextReader reader, bool hasHeaders, char delimiter, char quote, char escape, char comment, ValueTrimmingOptions trimmingOptions)
        {
            this.reader = reader;
            this.delimiter = delimiter;
            this.quote = quote;
            this.escape = escape;
            this.comment = comment;
        }

        public MissingFieldAction MissingFieldAction { get; set; }

        public ParseErrorAction DefaultParseErrorAction { get; set; }

        public int FieldCount { get; private set; }

        /// <summary>Counts records from 0; skipped lines are not records.</summary>
        public long CurrentRecordIndex { get; private set; } = -1;

        public bool ParseErrorFlag { get; private set; }

        public string this[int field]
        {
            get { return fields[field]; }
        }

        public bool ReadNextRecord()
        {
            ParseErrorFlag = false;
            List<string> values;
            do
            {
                values = ReadLine();
            }
            while (values != null && values.Count == 0);
            if (values == null)
                return false;
            if (CurrentRecordIndex < 0)
                FieldCount = values.Count;
            if (values.Count != FieldCount)
                ParseErrorFlag = true;
            fields = new string[FieldCount];
            values.CopyTo(0, fields, 0, Math.Min(values.Count, FieldCount));
            CurrentRecordIndex++;
            return true;
        }

        public void CopyCurrentRecordTo(string[] array, int index)
        {
            Array.Copy(fields, 0, array, index, FieldCount);
        }

        public void Dispose()
        {
            reader.Dispose();
        }

        /// <summary>The values of the next line: none for an empty or comment line, null at the end.</summary>
        private List<string> ReadLine()
        {
            int c = reader.Read();
            if (c < 0)
                return null;
            var values = new List<string>();
            if (c == comment)
            {
                reader.ReadLine();
                return values;
            }
            var value = new StringBuilder();
            bool quoted = false, blank = true;
            for (; ; c = reader.Read())
            {
                if (c < 0 || c == '\n' || c == '\r' || c == delimiter)
                {
                    values.Add(value.ToString().Trim());
                    value.Clear();
                    quoted = false;
                    if (c == delimiter)
                    {
                        blank = false;
                        continue;
                    }
                    if (c == '\r' && reader.Peek() == '\n')
                        reader.Read();
                    return blank ? new List<string>() : values;
                }
                blank &= char.IsWhiteSpace((char)c);
                if (quoted && !char.IsWhiteSpace((char)c))
                {
                    // Text after the closing quote.
                    ParseErrorFlag = true;
                    values.Add(value.ToString().Trim());
                    reader.ReadLine();
                    return values;
                }
                if (c != quote || quoted || value.ToString().Trim().Length > 0)
                {
                    value.Append((char)c);
                    continue;
                }
                value.Clear();
                quoted = true;
                for (c = reader.Read(); c != quote; c = reader.Read())
                {
                    if (c < 0)
                    {
                        ParseErrorFlag = true;
                        values.Add(value.ToString().Trim());
                        return values;
                    }
                    if (c == escape && (reader.Peek() == quote || reader.Peek() == escape))
                        c = reader.Read();
                    value.Append((char)c);
                }
            }
        }
    }
}
