/*
 * Appends a line to a CSV file and writes a fixed header row first when the file does not yet
 * exist.
 */
using System;
using System.IO;
public static class CsvUtil
{
    public static void AddLineToCsv(string filePath, string delimiter, string line)
    {
        if (!File.Exists(filePath))
        {
            string headers = "Timestamp,Position,Direction,Distance,extra1,extra2" + Environment.NewLine;
            File.WriteAllText(filePath, headers);
        }
        // The line is appended exactly as given, so the caller supplies any trailing newline.
        File.AppendAllText(filePath, line);
    }
}
