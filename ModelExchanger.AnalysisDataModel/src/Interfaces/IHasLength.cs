using System.Collections.Generic;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    /// <summary>
    /// Interface to determine if related object has a length.
    /// </summary>
    public interface IHasLength
    {
        /// <summary>
        /// Length of the object.
        /// </summary>
        Length Length { get; set; }

        /// <summary>
        /// Curves of the object.
        /// </summary>
        IReadOnlyList<Curve<StructuralPointConnection>> Curves { get; set; }
    }

}
