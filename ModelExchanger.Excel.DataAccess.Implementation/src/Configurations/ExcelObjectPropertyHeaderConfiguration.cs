namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations
{
    #region - Using Directives -

    using System;
    using System.Linq;
    using System.Text.RegularExpressions;

    using GarveNor.CodeContracts;
    using GarveNor.Exceptions;

    using Contracts;

    using Models.Infrastructure;
    using Models.Interfaces;

    #endregion

    /// <summary>
    /// Represents a configuration of a column header in Excel sheet.
    /// </summary>
    /// <typeparam name="TObject">The object type.</typeparam>
    /// <seealso cref="Contracts.IExcelObjectPropertyHeaderConfiguration" />
    public sealed class ExcelObjectPropertyHeaderConfiguration<TObject> : IExcelObjectPropertyHeaderConfiguration
        where TObject : class, IExcelModuleObject
    {
        #region - Fields -

        /// <summary>
        /// The valid header placeholders
        /// </summary>
        private string[] validHeaderPlaceholders = { "{index}", "{unit}" };

        #endregion

        #region - Properties and Indexers -

        /// <summary>
        /// Gets the header.
        /// </summary>
        public string Header { get; private set; }

        /// <summary>
        /// Gets the header without placeholders.
        /// </summary>
        public string HeaderWithoutPlaceholders
        {
            // Placeholders are only stripped when HasHeader found one; a header with none is
            // returned as set, apart from trailing whitespace.
            get
            {
                string header = this.Header;

                if (this.WithPlaceholder)
                {
                    // Both supported placeholders are removed, so "X {unit}" gives "X" and
                    // "Polygon contour {index}" gives "Polygon contour".
                    foreach (string placeholder in this.validHeaderPlaceholders)
                    {
                        header = header.Replace(placeholder, "");
                    }
                }

                // Removing a trailing placeholder leaves the space before it, which is trimmed
                // here; spaces inside the header are kept.
                return header.TrimEnd();
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="ExcelObjectPropertyHeaderConfiguration{TObject}"/> is with placeholder.
        /// </summary>
        /// <value>
        ///   <c>true</c> if with placeholder; otherwise, <c>false</c>.
        /// </value>
        public bool WithPlaceholder { get; private set; }

        /// <summary>
        /// Gets the version.
        /// </summary>
        public Version Version { get; private set; }

        #endregion

        #region - Methods -

        /// <summary>
        /// Checks the header.
        /// </summary>
        /// <param name="columnHeader">The column header.</param>
        /// <returns>
        ///   <c>true</c> if column header contains placeholder; otherwise <c>false</c>.
        /// </returns>
        /// <exception cref="GarveNor.Exceptions.ModelExchangerException">columnHeader</exception>
        private bool CheckHeader(string columnHeader)
        {
            // A dot anywhere in the header is rejected before the placeholder check, so no header
            // containing one is ever stored.
            if (columnHeader.Contains("."))
            {
                throw new ModelExchangerException("An error occurred while configuring " + typeof(TObject).Name + ".", new ArgumentException("Column name '" + columnHeader + "' is illegal", nameof(columnHeader)));
            }

            string pattern = @"\{(.*?)\}";
            // The lazy pattern matches only the first brace pair, so the support check covers only
            // the first placeholder in the header.
            Match match = Regex.Match(columnHeader, pattern);

            if (match != null && match.Success && !this.validHeaderPlaceholders.Contains(match.Value))
            {
                throw new ModelExchangerException("An error occurred while configuring " + typeof(TObject).Name + ".", new ArgumentException("The column header contains '" + match.Value + "', which is a non-supported placeholder. Valid options are '" + string.Join(", ", this.validHeaderPlaceholders) + "'"));
            }

            // The result becomes WithPlaceholder; it is true only when the first braced token is
            // one of the supported placeholders.
            return match.Success;
        }

        /// <summary>
        /// Determines the version of the specified type and header configuration.
        /// </summary>
        /// <param name="version">The version.</param>
        /// <returns></returns>
        public ExcelObjectPropertyHeaderConfiguration<TObject> HasVersion(Version version)
        {
            Guard.IsNotNull(version, nameof(version));
            // The version must lie between the first and last entries of the supported versions,
            // so that list is expected to be in ascending order.
            Guard.IsInRange(version, ExcelConstants.SupportedSafVersions.First(), ExcelConstants.SupportedSafVersions.Last(), nameof(version));

            Guard.IsInRange(version, ExcelConstants.SupportedSafVersions.First(), ExcelConstants.SupportedSafVersions.Last(), nameof(version));

            this.Version = version;

            return this;
        }

        /// <summary>
        /// Determines the header of the specified type and with placeholders.
        /// </summary>
        /// <param name="header">The header.</param>
        /// <returns></returns>
        public ExcelObjectPropertyHeaderConfiguration<TObject> HasHeader(string header)
        {
            Guard.IsNotNullOrWhiteSpace(header, nameof(header));

            // CheckHeader runs before Header is assigned, so a rejected header leaves the previous
            // Header and WithPlaceholder unchanged.
            this.WithPlaceholder = this.CheckHeader(header);
            this.Header = header;

            return this;
        }

        #endregion
    }
}
