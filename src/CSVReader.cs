using System.Collections.Generic;
using System.Text.RegularExpressions;

public class CSVReader {
    /// <summary>
    /// Splits on commas only when an even number of quotes follows, so commas inside quoted fields
    /// are kept.
    /// </summary>
    static string SPLIT_RE = ",(?=(?:[^\"]*\"[^\"]*\")*(?![^\"]*\"))";
    static string LINE_SPLIT_RE = @"\r\n|\n\r|\n|\r";
    static char[] TRIM_CHARS = { '\"' };

    public static List<Dictionary<string, object>> Read(string text) {
        var list = new List<Dictionary<string, object>>();
        // The order matters. Triple quotes must be rewritten before doubles, or """ would become
        // [quote]" and the opening quote would be lost.
        text = text.Replace("\"\"\"", "[quote]\"");//first, handle the case where someone ends with "" via converting into [quote]" for later replacement
        text = text.Replace("\"\"", "[quote]");//second, handle the case where we just have "" - we now don't know if the second was an original "" or a conversion of """

        string[] lines = Regex.Split(text, LINE_SPLIT_RE);


        // A header with no rows yields an empty list.
        if (lines.Length <= 1) return list;

        string[] header = Regex.Split(lines[0], SPLIT_RE);
        for (var i = 1; i < lines.Length; i++) {
            string[] values = Regex.Split(lines[i], SPLIT_RE);
            // Rows with an empty first column are skipped.
            if (values.Length == 0 || values[0] == "") continue;

            var entry = new Dictionary<string, object>();
            for (var j = 0; j < header.Length && j < values.Length; j++) {
                string value = values[j];
                // Removes the surrounding quotes and every backslash from the field.
                value = value.TrimStart(TRIM_CHARS).TrimEnd(TRIM_CHARS).Replace("\\", "");
                if (value == "[quote]")
                    value = "";//first part of or complete conversion of """ mid-evaluation
                value = value.Replace("[quote]", "\"");//second part of a conversion of """ mid-evaluation
                object finalvalue = value;
                int n;
                float f;
                // Integers win over floats. "3" becomes an int and "3.5" becomes a float. Parsing
                // uses the current culture.
                if (int.TryParse(value, out n)) {
                    finalvalue = n;
                }
                else if (float.TryParse(value, out f)) {
                    finalvalue = f;
                }
                entry[header[j]] = finalvalue;
            }
            list.Add(entry);
        }
        return list;
    }
}
