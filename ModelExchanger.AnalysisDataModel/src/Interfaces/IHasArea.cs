using System.Collections.Generic;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    /// <summary>
    /// Objects bounded by edges whose enclosed area is stored on the object.
    /// </summary>
    public interface IHasArea
    {
        /// <summary>
        /// The area enclosed by <see cref="Edges"/>.
        /// </summary>
        Area Area { get; set; }

        /// <summary>
        /// The closed boundary of the object.
        /// </summary>
        IReadOnlyList<Curve<StructuralPointConnection>> Edges { get; }
    }
}
