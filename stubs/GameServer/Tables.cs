// Stand-in for the game server's data: reads the table files the client ships
// (Assets/Resources/Table/NAME.txt, tab-separated, first line the property names).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace GameServer
{
    public class Tables
    {
        private readonly string dir;
        private readonly Dictionary<string, List<Dictionary<string, string>>> loaded = new Dictionary<string, List<Dictionary<string, string>>>();

        public Tables(string dir)
        {
            this.dir = dir ?? Find(Directory.GetCurrentDirectory()) ?? Find(AppContext.BaseDirectory);
        }

        static string Find(string from)
        {
            for (DirectoryInfo d = new DirectoryInfo(from); d != null; d = d.Parent)
            {
                string t = Path.Combine(d.FullName, "Assets", "Resources", "Table");
                if (Directory.Exists(t)) return t;
            }
            return null;
        }

        /// <summary>The rows of a table; empty when the table is not shipped.</summary>
        public List<Dictionary<string, string>> Rows(string name)
        {
            List<Dictionary<string, string>> rows;
            if (loaded.TryGetValue(name, out rows)) return rows;
            rows = new List<Dictionary<string, string>>();
            string file = dir == null ? null : Path.Combine(dir, name + ".txt");
            if (file != null && File.Exists(file))
            {
                string[] lines = File.ReadAllLines(file);
                string[] head = lines.Length > 0 ? lines[0].TrimEnd('\r').Split('\t') : new string[0];
                for (int i = 1; i < lines.Length; i++)
                {
                    string line = lines[i].TrimEnd('\r');
                    if (line.Length == 0) continue;
                    string[] cells = line.Split('\t');
                    Dictionary<string, string> row = new Dictionary<string, string>();
                    for (int c = 0; c < head.Length && c < cells.Length; c++) row[head[c]] = cells[c];
                    rows.Add(row);
                }
            }
            loaded[name] = rows;
            return rows;
        }

        /// <summary>The row whose Id is id, or null.</summary>
        public Dictionary<string, string> Row(string name, int id)
        {
            foreach (Dictionary<string, string> row in Rows(name))
            {
                string v;
                if (row.TryGetValue("Id", out v) && v == id.ToString()) return row;
            }
            return null;
        }

        public int Int(string name, int id, string column, int fallback)
        {
            Dictionary<string, string> row = Row(name, id);
            string v;
            int n;
            return row != null && row.TryGetValue(column, out v) && int.TryParse(v, out n) ? n : fallback;
        }

        public float Float(string name, int id, string column)
        {
            Dictionary<string, string> row = Row(name, id);
            string v;
            float f;
            return row != null && row.TryGetValue(column, out v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0;
        }

        /// <summary>A column holding a list (e.g. "1,2,3" or "1|2|3") as ints.</summary>
        public int[] Ints(string name, int id, string column)
        {
            Dictionary<string, string> row = Row(name, id);
            string v;
            List<int> list = new List<int>();
            if (row != null && row.TryGetValue(column, out v))
                foreach (string s in v.Split(new[] { ',', '|', ';', ' ', '[', ']' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int n;
                    if (int.TryParse(s, out n)) list.Add(n);
                }
            return list.ToArray();
        }
    }
}
