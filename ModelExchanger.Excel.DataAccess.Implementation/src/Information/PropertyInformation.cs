/*
 * Holds one property's Excel configuration together with the columns bound to it, and decides
 * whether a worksheet header text belongs to that property. IsHeaderMatch first tries the header
 * configuration chosen for the compatibility version. If that fails and more than one
 * configuration exists, it tries them all and returns the first match, or null. Matching ignores
 * case: a placeholder header matches by its prefix before '{', and any other header must be equal.
 */
namespace ModelExchanger.Excel.DataAccess.Implementation.Information
{
    #region Using Headers

    using GarveNor.CodeContracts;
    using GarveNor.FluentConfiguration;
    using ModelExchanger.Excel.DataAccess.Contracts;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    #endregion

    ///<summary>Reader of an Excel Spreadsheet Column + property information</summary>
    public class PropertyInformation : IPropertyInformation
    {
        #region Constructors (1) 
        ///<summary>
        ///  Creates a new PropertyInformation
        ///</summary>
        public PropertyInformation(IExcelObjectPropertyConfiguration configuration)
        {
            // Guard.IsNotNull returns its argument, so the check and the assignment happen in one
            // step.
            Configuration = Guard.IsNotNull(configuration, nameof(configuration));
            Columns = new List<IColumnInformation>();
            // Order is copied from the configuration, so callers can change it without touching
            // the configuration.
            Order = configuration.Order;
        }
        #endregion Constructors 

        /// <summary>
        ///  Order as defined in the base object
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        ///   Property configuration
        /// </summary>
        public IExcelObjectPropertyConfiguration Configuration { get; }


        /// <summary>
        ///  Column information
        /// </summary>
        public List<IColumnInformation> Columns { get; set; }

        /// <summary>
        ///  Determines if the current column matches the property header
        /// </summary>
        public virtual IExcelObjectPropertyHeaderConfiguration IsHeaderMatch(string input, Version compatibilityVersion)
        {
            // The input is lowercased here and the header is lowercased in MatchHeader, so the
            // comparison ignores case on both sides.
            var test = input.ToLowerInvariant();

            var config = (IExcelObjectPropertyHeaderConfiguration)Configuration.GetHeaderConfiguration(compatibilityVersion);
            var match = MatchHeader(test, config);

            // The fallback loop runs only when there is more than one configuration, and it tests
            // the versioned one again.
            if (!match && Configuration.GetHeaderConfigurations()
                .Count() > 1)
            {
                foreach (var h in Configuration.GetHeaderConfigurations())
                {
                    config = (IExcelObjectPropertyHeaderConfiguration)h;
                    match = MatchHeader(test, config);

                    if (match)
                    {
                        break;
                    }
                }
            }

            // After a failed loop, config still holds the last configuration tried, so the result
            // has to depend on match.
            return match ? config : null;
        }

        private bool MatchHeader(string testAgainst, IExcelObjectPropertyHeaderConfiguration headerConfiguration)
        {
            var config = headerConfiguration.Header.ToLowerInvariant();

            if (headerConfiguration.WithPlaceholder)
            {
                // Example: the header "Load {n}" becomes "load", which matches "load 1" and also
                // "loads". A placeholder header needs a '{': without one, IndexOf returns -1 and
                // Substring throws.
                config = config.Substring(0, config.IndexOf('{'))
                    .TrimEnd();
                return testAgainst.StartsWith(config);
            }

            return testAgainst == config;
        }

        /// <summary>
        ///  Base type of the property
        /// </summary>
        public virtual Type PropertyType
        {
            get { return Configuration.ReadAsType; }
        }

        public override string ToString()
        {
            // Configuration is cast to IObjectPropertyConfiguration to get the property's name and
            // its type name.
            return $"{nameof(PropertyInformation)} for '{((IObjectPropertyConfiguration)Configuration).PropertyName}' (= {((IObjectPropertyConfiguration)Configuration).PropertyType.Name})";
        }
    }
}
