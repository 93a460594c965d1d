using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace lib
{
    /// <summary>
    /// Reads a CSV file row by row. A quoted field may hold commas, line breaks and doubled
    /// quotes.
    /// </summary>
    class CsvReader : IDisposable
    {
        private StreamReader reader;

        public CsvReader(string path)
        {
            reader = new StreamReader(path);
        }

        /// <summary>
        /// Returns the fields of the next row, or null at the end of the file.
        /// </summary>
        public List<string> ReadRow()
        {
            string line = reader.ReadLine();
            if (line == null)
            {
                return null;
            }
            var row = new List<string>();
            var field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; ; i++)
            {
                if (i == line.Length)
                {
                    string next = quoted ? reader.ReadLine() : null;
                    if (next == null)
                    {
                        break;
                    }
                    field.Append('\n');
                    line = next;
                    i = -1;
                }
                else if (quoted && line[i] == '"' && i + 1 < line.Length && line[i + 1] == '"')
                {
                    field.Append('"');
                    i++;
                }
                else if (line[i] == '"')
                {
                    quoted = !quoted;
                }
                else if (line[i] == ',' && !quoted)
                {
                    row.Add(field.ToString());
                    field.Clear();
                }
                else
                {
                    field.Append(line[i]);
                }
            }
            row.Add(field.ToString());
            return row;
        }

        public void Dispose()
        {
            reader.Dispose();
        }
    }
}
