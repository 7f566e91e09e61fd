using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Reads a CSV text asset: the first line is the header, and each other line becomes a row keyed by
/// it. Fields may be quoted (to hold commas, line breaks and doubled quotes); blank lines are skipped.
/// </summary>
public static class CSVReader
{
    public static List<Dictionary<string, object>> Read(TextAsset file)
    {
        List<List<string>> lines = new List<List<string>>();
        List<string> line = new List<string>();
        StringBuilder field = new StringBuilder();
        bool quoted = false;
        string text = file.text + "\n";
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (quoted)
            {
                if (c != '"')
                    field.Append(c);
                else if (i + 1 < text.Length && text[i + 1] == '"')
                    field.Append(text[++i]);
                else
                    quoted = false;
            }
            else if (c == '"')
                quoted = true;
            else if (c == ',' || c == '\n')
            {
                line.Add(field.ToString());
                field.Clear();
                if (c == '\n')
                {
                    if (line.Count > 1 || line[0].Length > 0)
                        lines.Add(line);
                    line = new List<string>();
                }
            }
            else if (c != '\r')
                field.Append(c);
        }

        List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
        for (int i = 1; i < lines.Count; i++)
        {
            Dictionary<string, object> row = new Dictionary<string, object>();
            for (int j = 0; j < lines[0].Count && j < lines[i].Count; j++)
                row[lines[0][j]] = lines[i][j];
            rows.Add(row);
        }
        return rows;
    }
}
