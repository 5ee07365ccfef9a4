/*
 * Every read and write loads the whole file afresh through lines(), finds the section header and
 * then the key with case-insensitive matching, and a write saves all lines back at once. A missing
 * file reads as empty, so reads give "" and the first write creates it.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace WorldGate
{
    // reads and writes ini-files ("[section]" and "key=value" lines), keeping every other line as it is
    public class IniFile
    {
        string path;

        public IniFile(string INIPath)
        {
            path = INIPath;
        }

        List<string> lines()
        {
            return File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
        }

        // index of the section's header, -1 where there is none
        static int section_at(List<string> l, string section)
        {
            for (int i = 0; i < l.Count; i++)
                if (string.Equals(l[i].Trim(), "[" + section + "]", StringComparison.OrdinalIgnoreCase))
                    return i;
            return -1;
        }

        // index of the key's line inside the section from its header on, or -(index after its last line) - 1
        static int key_at(List<string> l, int header, string key)
        {
            int end = header + 1;
            for (int i = header + 1; i < l.Count && !l[i].Trim().StartsWith("["); i++)
            {
                int eq = l[i].IndexOf('=');
                if (eq > 0 && string.Equals(l[i].Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    return i;
                // Only non-blank lines move end, so a new key lands after the section's last entry
                // and above any blank lines before the next header.
                if (l[i].Trim() != "")
                    end = i + 1;
            }
            return -end - 1;
        }

        public void IniWriteValue(string Section, string Key, string Value)
        {
            List<string> l = lines();
            int header = section_at(l, Section);
            if (header < 0)
            {
                l.Add("[" + Section + "]");
                header = l.Count - 1;
            }

            int at = key_at(l, header, Key);
            if (at >= 0)
                l[at] = Key + "=" + Value;
            else
                l.Insert(-at - 1, Key + "=" + Value);

            File.WriteAllLines(path, l.ToArray());
        }

        public string IniReadValue(string Section, string Key)
        {
            List<string> l = lines();
            int header = section_at(l, Section);
            if (header < 0) return "";

            int at = key_at(l, header, Key);
            if (at < 0) return "";

            string line = l[at];
            // The value is everything after the first '=', trimmed. A missing section, a missing
            // key and an empty value all give ''.
            return line.Substring(line.IndexOf('=') + 1).Trim();
        }
    }
}
