using ModelExchanger.AnalysisDataModel.Enums;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    /// <summary>
    /// Interface to determine if related object has a load direction vector.
    /// </summary>
    /// <typeparam name="TValue">Type used for the load.</typeparam>
    public interface IHasLoadDirectionVector<TValue> where TValue : struct, IQuantity
    {
        /// <summary>
        /// Direction of force or moment at point.
        /// </summary>
        ActionDirection Direction { get; set; }

        /// <summary>
        /// Vector of the Direction for unit X.
        /// </summary>
        System.Nullable<TValue> DirectionVectorX { get; set; }

        /// <summary>
        /// Vector of the Direction for unit Y.
        /// </summary>
        System.Nullable<TValue> DirectionVectorY { get; set; }

        /// <summary>
        /// Vector of the Direction for unit Z.
        /// </summary>
        System.Nullable<TValue> DirectionVectorZ { get; set; }
    }
}
