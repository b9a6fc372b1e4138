using ModelExchanger.AnalysisDataModel.Enums;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    /// <summary>
    /// Interface to determine if related object has a direction defined by 2 vectors.
    /// </summary>
    /// <typeparam name="TValue">Type used for the load.</typeparam>
    public interface IHasTwoLoadDirectionVectors<TValue> : IHasLoadDirectionVector<TValue> where TValue : struct, IQuantity
    {
        /// <summary>
        /// Second vector of the Direction for unit X.
        /// </summary>
        System.Nullable<TValue> DirectionVectorX2 { get; set; }

        /// <summary>
        /// Second vector of the Direction for unit Y.
        /// </summary>
        System.Nullable<TValue> DirectionVectorY2 { get; set; }

        /// <summary>
        /// Second vector of the Direction for unit Z.
        /// </summary>
        System.Nullable<TValue> DirectionVectorZ2 { get; set; }
    }
}
