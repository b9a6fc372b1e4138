using ModelExchanger.AnalysisDataModel;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Models.Loads
{
    /// <seealso cref="GarveNor.IHasName" />
    /// <seealso cref="GarveNor.IHasId" />
    public sealed class ExcelStructuralSurfaceActionThermal
                        : ExcelObjectBase, IAnalysisObject
    {
        /// <summary>
        /// Gets or sets the member2d1d name.
        /// </summary>
        /// <value>
        /// The member2 d1 d.
        /// </value>
        public string Member2D { get; set; }

        /// <summary>
        /// Gets or sets the member2d1d region.
        /// </summary>
        /// <value>
        /// The member2 d1 d region.
        /// </value>
        public string Member2DRegion { get; set; }

        /// <summary>
        /// Gets or sets the load case.
        /// </summary>
        /// <value>
        /// The load case.
        /// </value>
        public string LoadCase { get; set; }

        /// <summary>
        /// Gets or sets the temperature 1.
        /// </summary>
        /// <value>
        /// The temperature1.
        /// </value>
        public Temperature? Value1 { get; set; }

        /// <summary>
        /// Gets or sets the temperature 2.
        /// </summary>
        /// <value>
        /// The temperature2.
        /// </value>
        public Temperature? Value2 { get; set; }

        /// <summary>
        /// Gets or sets the variation.
        /// </summary>
        /// <value>
        /// The variation.
        /// </value>
        public string Variation { get; set; }
    }
}
