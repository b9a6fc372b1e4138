/*
 * Declares a void Transform of an analysis object between two values of an enum coordinate system,
 * plus a TargetType property.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.Transformation
{
    using System;

    public interface ICoordinateSystemTransformation<in TCoordinateSystem>
        where TCoordinateSystem : Enum
    {
        Type TargetType { get; }

        void Transform(IAnalysisObject instance, TCoordinateSystem current, TCoordinateSystem target);
    }
}
