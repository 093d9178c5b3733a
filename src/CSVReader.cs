using System.Collections.Generic;
using UnityEngine;

public class CSVReader
{
    /// <summary>
    /// Reads Resources/name as comma separated lines under a header line: one dictionary per line, header to value,
    /// the values kept as strings.
    /// </summary>
    public static List<Dictionary<string, object>> Read(string file)
    {
        List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
        TextAsset data = Resources.Load<TextAsset>(file);
        string[] lines = data.text.Replace("\r", "").Split('\n');
        string[] header = lines[0].Split(',');

        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Length == 0)
            {
                continue;
            }

            string[] values = lines[i].Split(',');
            Dictionary<string, object> entry = new Dictionary<string, object>();
            for (int j = 0; j < header.Length && j < values.Length; j++)
            {
                entry[header[j]] = values[j];
            }
            list.Add(entry);
        }
        return list;
    }
}
