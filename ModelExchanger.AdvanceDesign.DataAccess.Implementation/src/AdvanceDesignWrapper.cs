/*
 * Reads a line-based text format one section at a time. Open wraps the stream in a buffered reader
 * and pre-reads the first logical line. Each ReadSection call then consumes one header line and
 * the data rows after it. A header is a run of '#', a name and " #####", and the hash count is the
 * nesting depth, so CurrentSection holds a dot-joined path of names. Line classification and row
 * splitting are delegated to the injected wrapper service.
 */
namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation
{
    using ModelExchanger.AdvanceDesign.DataAccess.Implementation.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using static GarveNor.CodeContracts.Guard;

    /// <summary>
    /// <see cref="IAdvanceDesignWrapper"/> implementation.
    /// </summary>
    public sealed class AdvanceDesignWrapper : IAdvanceDesignWrapper, IDisposable
    {
        private const int BufferSize = 4096;
        private const int MinSectionDepth = 1;
        private readonly IAdvanceDesignWrapperService wrapperService;

        private bool disposedValue;

        public AdvanceDesignWrapper(IAdvanceDesignWrapperService regexService)
        {
            this.wrapperService = regexService.IsNotNull(nameof(regexService));
            this.InitProperties();
        }

        /// <inheritdoc/>
        public string CurrentSection { get; private set; }
        /// <inheritdoc/>
        public bool EndOfStream => this.CurrentLine == null;
        /// <inheritdoc/>
        public int Rows => this.CurrentSectionRows.Count;
        /// <summary>
        /// Depth of the section last read. It is 0 before any header, so the first header must have
        /// depth 1.
        /// </summary>
        internal int CurrentSectionDepth { get; set; }
        /// <summary>
        /// Counts logical lines, so a line joined from several physical lines counts once in error
        /// messages.
        /// </summary>
        internal int CurrentLineNumber { get; set; }
        internal string CurrentLine { get; set; }
        internal IReadOnlyList<Interfaces.Row> CurrentSectionRows { get; set; }
        private Stream Stream { get; set; }
        private BufferedStream BufferedStream { get; set; }
        private StreamReader StreamReader { get; set; }

        /// <inheritdoc/>
        public void Open(Stream stream)
        {
            stream.IsReadable(nameof(stream));

            this.Stream = stream;
            this.BufferedStream = new BufferedStream(stream, BufferSize);
            this.StreamReader = new StreamReader(this.BufferedStream);

            // Resets the path, depth and line count so the same wrapper can be reused for another
            // stream.
            this.InitProperties();
            // After this pre-read, CurrentLine holds the first header, and EndOfStream is true at
            // once for an empty stream.
            this.ReadLineFromStream();
        }

        /// <inheritdoc/>
        public string GetValue(int row, int col)
        {
            row.IsInRange(0, this.Rows, nameof(row));
            col.IsInRange(0, this.GetColumnsInRow(row), nameof(col));

            return this.CurrentSectionRows[row].Columns[col];
        }
        /// <inheritdoc/>
        public int GetColumnsInRow(int row)
        {
            row.IsInRange(0, this.Rows, nameof(row));

            return this.CurrentSectionRows[row].Columns.Count;
        }

        /// <inheritdoc/>
        public void ReadSection()
        {
            if (this.EndOfStream)
            {
                // A call after the end yields an empty section name with no rows instead of an
                // error.
                this.ReadSectionAtEndOfStream();
                return;
            }

            this.ReadSectionName();
            this.ReadSectionRows();
        }

        private void ReadSectionAtEndOfStream()
        {
            this.CurrentSection = string.Empty;
            this.CurrentSectionRows = new List<Interfaces.Row>();
        }

        private void ReadSectionName()
        {
            // A header may go at most one level deeper than the current section, or back to any
            // shallower level. For example, at depth 2 a header with four hashes does not match
            // and raises the FormatException below.
            Readers.Infrastructure.SectionNameInformation info = this.wrapperService.GetSectionInformation(this.CurrentSectionDepth + 1, this.CurrentLine);
            if (info == null)
            {
                throw new FormatException(
                    $"Unexpected format at line:{this.CurrentLineNumber}. " +
                    $"Was expecting section definition with depth from:{MinSectionDepth} to:{this.CurrentSectionDepth + 1}.");
            }

            this.UpdateSectionProps(info);

            // Moves past the header so that ReadSectionRows starts on the first data line.
            this.ReadLineFromStream();
        }

        private void ReadLineFromStream()
        {
            if (!this.StreamReader.EndOfStream)
            {
                this.CurrentLine = this.StreamReader.ReadLine();
                // A trailing backslash joins the next physical line, so "a b\" followed by "c"
                // becomes "a b c". If the stream ends right after such a line, the backslash stays
                // in the text.
                while (this.wrapperService.IsMultiLine(this.CurrentLine) && !this.StreamReader.EndOfStream)
                {
                    this.CurrentLine = this.wrapperService.GetLineFromMultiLine(this.CurrentLine);
                    this.CurrentLine += this.StreamReader.ReadLine();
                }
                this.CurrentLineNumber++;

                return;
            }

            // End of stream signals end of section
            this.CurrentLine = null;
        }

        private void ReadSectionRows()
        {
            List<Interfaces.Row> rows = new List<Interfaces.Row>();
            // Stops at the next header of any depth or at the end (null). Blank lines become rows
            // with no columns, and lines starting with '*' are consumed but not stored.
            while (this.wrapperService.IsSectionRow(this.CurrentLine))
            {
                if (!this.wrapperService.IsComment(this.CurrentLine))
                {
                    rows.Add(this.wrapperService.GetSectionRow(this.CurrentLine));
                }

                this.ReadLineFromStream();
            }

            this.CurrentSectionRows = rows;
        }

        private void UpdateSectionProps(Readers.Infrastructure.SectionNameInformation sectionInfo)
        {
            // Moving to the same or a shallower depth first cuts the path to its first depth-1
            // names. For example, from "A.B.C" at depth 3, a depth-2 header X keeps "A" and gives
            // "A.X", and a depth-1 header Y gives "Y".
            if (sectionInfo.Depth <= this.CurrentSectionDepth)
            {
                string[] curSections = this.CurrentSection.Split('.');
                this.CurrentSection = string.Empty;
                for (int i = 0; i < sectionInfo.Depth - 1; i++)
                {
                    if (i != 0)
                    {
                        this.CurrentSection += ".";
                    }
                    this.CurrentSection += curSections[i];
                }
            }

            // A deeper header extends the path, so "A.B" plus a depth-3 header Z gives "A.B.Z".
            // Depth 1 starts a fresh path with no leading dot.
            if (sectionInfo.Depth != MinSectionDepth)
            {
                this.CurrentSection += ".";
            }
            this.CurrentSection += sectionInfo.Name;

            this.CurrentSectionDepth = sectionInfo.Depth;
        }

        private void InitProperties()
        {
            this.CurrentSection = string.Empty;
            this.CurrentSectionDepth = 0;
            this.CurrentLineNumber = 0;
            this.CurrentLine = null;
            this.CurrentSectionRows = new List<Interfaces.Row>();
        }

        /// <summary>
        /// Releases the reader and buffer created by Open; calls after the first do nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposedValue)
            {
                if (disposing)
                {
                    this.StreamReader?.Dispose();
                    this.StreamReader = null;
                    this.BufferedStream?.Dispose();
                    this.BufferedStream = null;
                }
                this.disposedValue = true;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
        }
    }
}
