/*
 * Holds the text rules behind the wrapper. Regular expressions match section headers such as
 * "##Nodes #####". The class recognises '*' comment lines and backslash continuations, and splits
 * data lines into whitespace-separated columns, keeping double-quoted values whole. The methods
 * keep no state, and the header patterns are rebuilt on every call.
 */
namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation
{
    using ModelExchanger.AdvanceDesign.DataAccess.Implementation.Interfaces;
    using ModelExchanger.AdvanceDesign.DataAccess.Implementation.Readers.Infrastructure;
    using System.Collections.Generic;
    using System.Text;
    using System.Text.RegularExpressions;
    using static GarveNor.CodeContracts.Guard;

    /// <summary>
    /// <see cref="IAdvanceDesignWrapperService"/> implementation.
    /// </summary>
    public sealed class AdvanceDesignWrapperService : IAdvanceDesignWrapperService
    {
        /// <summary>
        /// Group 1 is the run of '#' characters, whose length gives the depth; group 2 is the
        /// section name.
        /// </summary>
        private const int sectionDepthGroupIndex = 1;
        private const int sectionNameGroupIndex = 2;

        private const char stringChar = '\"';

        private static readonly Regex commentRegex = new Regex(@"^\*");

        /// <inheritdoc/>
        public SectionNameInformation GetSectionInformation(int maxDepth, string line)
        {
            line.IsNotNull(nameof(line));

            Match match = this.SectionRegex(maxDepth)
                              .Match(line);

            if (!match.Success)
            {
                return null;
            }

            // For example, "##Nodes #####" gives depth 2 and name "Nodes". With maxDepth 1 the
            // same line does not match, and null is returned.
            int depth = match.Groups[sectionDepthGroupIndex].Length;
            string name = match.Groups[sectionNameGroupIndex].Value;

            return new SectionNameInformation(depth, name);
        }
        /// <inheritdoc/>
        public bool IsSectionDefinition(int maxDepth, string line)
        {
            line.IsNotNull(nameof(line));

            return this.SectionRegex(maxDepth)
                       .IsMatch(line);
        }
        /// <inheritdoc/>
        public bool IsComment(string line)
        {
            line.IsNotNull(nameof(line));

            return commentRegex.IsMatch(line);
        }
        /// <inheritdoc/>
        public bool IsSectionRow(string line)
        {
            // Any non-null line that is not a header of any depth counts as a row, including blank
            // lines and comment lines.
            return line == null
                ? false
                : !this.GeneralDepthSectionRegex()
                       .IsMatch(line);

        }
        /// <inheritdoc/>
        public Row GetSectionRow(string line)
        {
            if (!this.IsSectionRow(line))
            {
                return null;
            }

            List<string> columns = new List<string>();

            // Toggled by each double quote. The quotes are dropped and whitespace inside them is
            // kept, so 1 "a b" 2.5 yields the columns 1, a b and 2.5, while an empty pair "" adds
            // no column.
            bool writeWhiteSpace = false;
            StringBuilder value = new StringBuilder();
            foreach (char currentChar in line)
            {
                if (currentChar.Equals(stringChar))
                {
                    writeWhiteSpace = !writeWhiteSpace;
                }
                else if (char.IsWhiteSpace(currentChar))
                {
                    if (writeWhiteSpace)
                    {
                        value.Append(currentChar);
                    }
                    else if (value.Length > 0)
                    {
                        columns.Add(value.ToString());
                        value.Clear();
                    }
                }
                else
                {
                    value.Append(currentChar);
                }

            }

            // Flushes the last value, since a line need not end in whitespace.
            if (value.Length > 0)
            {
                columns.Add(value.ToString());
                value.Clear();
            }

            return new Row(columns);
        }


        public bool IsMultiLine(string line)
        {
            // A null line throws here, so only lines already read may be passed.
            return line.EndsWith(@"\");
        }

        public string GetLineFromMultiLine(string line)
        {
            if(this.IsMultiLine(line))
            {
                // Replaces the trailing backslash with a space, so the text appended after it
                // stays a separate column.
                return line.Substring(0, line.Length - 1) + " ";
            }

            return line;

        }

        private Regex GeneralDepthSectionRegex()
        {
            return new Regex(@"^(#+)((\w)+(_\w)*)( #####)(\s)*$");
        }

        private Regex SectionRegex(int maxDepth)
        {
            // Limits the run of '#' to between 1 and maxDepth. A longer run cannot match by
            // splitting, because the name must begin with a word character.
            return new Regex(@"^(#{1," + maxDepth + @"})((\w)+(_\w)*)( #####)(\s)*$");
        }
    }
}
