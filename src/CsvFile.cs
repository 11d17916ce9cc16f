using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CsvFile
{
    /// <summary>
    /// Writes rows of fields as comma-separated lines to a writer it does not own.
    /// </summary>
    public class CsvFileWriter : IDisposable
    {
        private readonly TextWriter writer;

        public CsvFileWriter(TextWriter writer)
        {
            this.writer = writer;
        }

        /// <summary>
        /// A field holding a comma, a double quote or a line break is quoted, its quotes doubled.
        /// </summary>
        public void WriteRow(List<string> row)
        {
            writer.WriteLine(string.Join(",", row.Select(field =>
                field.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0 ? field : "\"" + field.Replace("\"", "\"\"") + "\"")));
        }

        public void Dispose()
        {
            writer.Flush();
        }
    }
}
