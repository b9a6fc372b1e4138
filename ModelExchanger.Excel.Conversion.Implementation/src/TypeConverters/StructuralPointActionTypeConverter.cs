/*
 * Maps an Excel point action to a core point load, choosing a beam-referenced point action for
 * Force and a point-referenced one for NodeSupport, and leaves all member mapping to the
 * configured mapper. Any other force action gives null.
 */
using AutoMapper;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Points;
using SAF.DataAccess.Models.Loads;
using UnitsNet;

namespace ModelExchanger.Excel.Conversion.Implementation.TypeConverters
{
    public sealed class StructuralPointActionTypeConverter : ITypeConverter<ExcelStructuralPointAction, StructuralPointLoadBase<Force, ModelExchanger.AnalysisDataModel.Enums.ActionDirection>>
    {
        public StructuralPointLoadBase<Force, ModelExchanger.AnalysisDataModel.Enums.ActionDirection> Convert(ExcelStructuralPointAction source, StructuralPointLoadBase<Force, ModelExchanger.AnalysisDataModel.Enums.ActionDirection> destination, ResolutionContext context)
        {
            // The destination argument is ignored; each branch returns a newly mapped object typed
            // through its reference class.
            switch (source.ForceAction)
            {
                case SAF.DataAccess.Models.Enums.ExcelPointForceAction.Force:

                    // convert to local point action
                    return context.Mapper.Map<StructuralPointAction<PointStructuralReferenceOnBeam>>(source);

                case SAF.DataAccess.Models.Enums.ExcelPointForceAction.NodeSupport:

                    // convert to nodal support
                    return context.Mapper.Map<StructuralPointAction<PointStructuralReferenceOnPoint>>(source);
            }
            // Unlike the curve converters, force actions without a case return null instead of
            // throwing, so callers receive no load for them.
            return null;
        }
    }
}
