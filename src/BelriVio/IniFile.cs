using System;
using System.Collections.Generic;
using System.IO;

namespace BelriVio
{
    /// <summary>
    /// Reads and writes one key of an ini file at a time. Every call goes to the file, so edits
    /// take effect on the next read. One lock covers all instances, because the form and the
    /// models each open the same file.
    /// </summary>
    public class IniFile
    {
        private static readonly object fileLock = new object();
        private string Path;

        public IniFile(string IniPath)
        {
            Path = IniPath;
        }

        public string Read(string Key, string Section)
        {
            lock (fileLock)
            {
                string[] lines = File.Exists(Path) ? File.ReadAllLines(Path) : new string[0];
                int index = Find(lines, Key, Section, out int end);
                return index < 0 ? "" : lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
            }
        }

        public void Write(string Key, string Value, string Section)
        {
            lock (fileLock)
            {
                var lines = new List<string>(File.Exists(Path) ? File.ReadAllLines(Path) : new string[0]);
                int index = Find(lines.ToArray(), Key, Section, out int end);
                if (index >= 0)
                {
                    lines[index] = Key + "=" + Value;
                }
                else if (end >= 0)
                {
                    lines.Insert(end, Key + "=" + Value);
                }
                else
                {
                    lines.Add("[" + Section + "]");
                    lines.Add(Key + "=" + Value);
                }
                File.WriteAllLines(Path, lines);
            }
        }

        /// <summary>
        /// Returns the line of Key in Section, or -1. end is the line after the section's last
        /// key, or -1 when the section is missing.
        /// </summary>
        private static int Find(string[] lines, string Key, string Section, out int end)
        {
            end = -1;
            bool inSection = false;
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("["))
                {
                    inSection = string.Equals(line.Trim('[', ']'), Section, StringComparison.OrdinalIgnoreCase);
                    if (inSection)
                    {
                        end = i + 1;
                    }
                    continue;
                }
                if (!inSection || line.IndexOf('=') < 0)
                {
                    continue;
                }
                end = i + 1;
                if (string.Equals(line.Substring(0, line.IndexOf('=')).Trim(), Key, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
