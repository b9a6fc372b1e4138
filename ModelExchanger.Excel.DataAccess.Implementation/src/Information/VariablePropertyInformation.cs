/*
 * Handles property information for variable columns, whose headers carry placeholders. A header
 * matches when it starts with a configuration's HeaderWithoutPlaceholders, ignoring case. Each
 * successful IsHeaderMatch stores the winning configuration, and StrippedHeader reports it.
 * PropertyType is the element type of the configured ReadAsType, not the array type itself.
 */
namespace ModelExchanger.Excel.DataAccess.Implementation.Information
{
    #region Using Headers

    using ModelExchanger.Excel.DataAccess.Contracts;
    using System;
    #endregion

    ///<summary>Reader of an Excel Spreadsheet Variable Column property information</summary>
    public sealed class VariablePropertyInformation : PropertyInformation
    {
        #region Fields (1) 

        /// <summary>
        /// This starts as the configuration for the compatibility version and is replaced on each
        /// successful match. A failed match leaves the previous value in place.
        /// </summary>
        private IExcelObjectPropertyHeaderConfiguration matchedHeader;

        #endregion Fields 

        #region Constructors (1) 
        ///<summary>
        ///  Creates a new VariablePropertyInformation
        ///</summary>
        public VariablePropertyInformation(IExcelObjectPropertyConfiguration configuration, Version compatibilityVersion) : base(configuration)
        {
            matchedHeader = (IExcelObjectPropertyHeaderConfiguration)configuration.GetHeaderConfiguration(compatibilityVersion);

            // For example, a ReadAsType of double[] gives double. GetElementType returns null when
            // ReadAsType is not an array, an array pointer or a reference type.
            PropertyType = configuration.ReadAsType.GetElementType();
        }
        #endregion Constructors 

        #region Properties (1) 

        public string StrippedHeader
        {
            get { return matchedHeader?.HeaderWithoutPlaceholders; }
        }
        #endregion Properties 

        #region Methods (1) 
        /// <summary>
        ///  Determines if the current column matches the property header
        /// </summary>
        public override IExcelObjectPropertyHeaderConfiguration IsHeaderMatch(string input, Version compatibilityVersion)
        {
            var test = input.ToLowerInvariant();

            var config = (IExcelObjectPropertyHeaderConfiguration)Configuration.GetHeaderConfiguration(compatibilityVersion);
            var match = MatchHeader(test, config);

            if (!match && Configuration.GetHeaderConfigurations()
                .Count > 1)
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

            // Storing the matched configuration here is what makes StrippedHeader follow the
            // column that matched last.
            if (match)
            {
                matchedHeader = config;
                return config;
            }

            return null;
        }

        /// <summary>
        /// This private method hides the base method of the same name. It only checks the prefix,
        /// so with "Load" both "load 1" and "load x" match.
        /// </summary>
        private bool MatchHeader(string input, IExcelObjectPropertyHeaderConfiguration headerConfig)
        {
            return input.StartsWith(headerConfig.HeaderWithoutPlaceholders.ToLowerInvariant());
        }
        #endregion Methods 

        /// <summary>
        /// This get-only override is assigned once in the constructor, which replaces the base
        /// ReadAsType.
        /// </summary>
        public override Type PropertyType { get; }
    }
}
