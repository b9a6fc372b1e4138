/*
 * Turns one Excel curve-moment row into a core curve moment whose structural reference type
 * depends on the row's force action. Convert takes the moment value directly, defaulting to zero,
 * and resolves the load case through the resolution context. Each branch then maps the matching
 * reference, constructs the typed moment, lets the mapper fill remaining members on that instance
 * and calls MapAbstract last. MapAbstract writes the coordinate definition, the start and end
 * positions and the parent id, so those values override anything set earlier in the branch.
 */
using AutoMapper;
using GarveNor;
using GarveNor.CodeContracts;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Curves;
using SAF.DataAccess.Models.Loads;
using System;
using UnitsNet;

namespace ModelExchanger.Excel.Conversion.Implementation.TypeConverters
{
    public sealed class StructuralCurveMomentTypeConverter : ITypeConverter<ExcelStructuralCurveMoment, StructuralCurveActionAbstract<ModelExchanger.AnalysisDataModel.Enums.MomentDirection, TorquePerLength>>
    {
        /// <summary>
        /// The destination argument is ignored; a new moment is always built.
        /// </summary>
        public StructuralCurveActionAbstract<ModelExchanger.AnalysisDataModel.Enums.MomentDirection, TorquePerLength> Convert(ExcelStructuralCurveMoment source, StructuralCurveActionAbstract<ModelExchanger.AnalysisDataModel.Enums.MomentDirection, TorquePerLength> destination, ResolutionContext context)
        {
            Guard.IsNotNull(source, nameof(source));

            // A missing Value1 becomes a zero torque per length rather than failing, so a row
            // without a value still yields a moment of magnitude zero.
            TorquePerLength valueConverted = source.Value1 ?? TorquePerLength.Zero;

            var loadCase = context.GetReferenceObject<StructuralLoadCase>(source.LoadCase);

            // Each Excel force action picks one reference class and the core CurveForceAction
            // passed to the constructor. A force action without a case reaches the default and
            // throws.
            switch (source.ForceAction)
            {
                case SAF.DataAccess.Models.Enums.ExcelCurveForceAction.Beam:
                    var curveRefBeam = context.Mapper.Map<CurveStructuralReferenceOnBeam>(source);
                    var curveLoadBeam = new StructuralCurveMoment<CurveStructuralReferenceOnBeam>(source.Id, source.Name, AnalysisDataModel.Enums.CurveForceAction.Beam, valueConverted, loadCase, curveRefBeam);
                    // Maps remaining members onto the constructed instance rather than creating a
                    // new object.
                    context.Mapper.Map(source, curveLoadBeam);
                    MapAbstract(source, curveLoadBeam);
                    return curveLoadBeam;
                case SAF.DataAccess.Models.Enums.ExcelCurveForceAction.Rib:
                    var curveRefRib = context.Mapper.Map<CurveStructuralReferenceOnRib>(source);
                    var curveLoadRib = new StructuralCurveMoment<CurveStructuralReferenceOnRib>(source.Id, source.Name, AnalysisDataModel.Enums.CurveForceAction.Rib, valueConverted, loadCase, curveRefRib);
                    context.Mapper.Map(source, curveLoadRib);
                    MapAbstract(source, curveLoadRib);
                    return curveLoadRib;
                case SAF.DataAccess.Models.Enums.ExcelCurveForceAction.Edge:
                // MemberHingeEdge is converted exactly like Edge, ending up with an edge reference
                // and CurveForceAction.Edge.
                case SAF.DataAccess.Models.Enums.ExcelCurveForceAction.MemberHingeEdge:
                    var curveRefEdge = context.Mapper.Map<CurveStructuralReferenceOnEdge>(source);
                    var curveLoadEdge = new StructuralCurveMoment<CurveStructuralReferenceOnEdge>(source.Id, source.Name, AnalysisDataModel.Enums.CurveForceAction.Edge, valueConverted, loadCase, curveRefEdge);
                    context.Mapper.Map(source, curveLoadEdge);
                    MapAbstract(source, curveLoadEdge);
                    return curveLoadEdge;
                case SAF.DataAccess.Models.Enums.ExcelCurveForceAction.SubregionEdge:
                    var curveRefSubregionEdge = context.Mapper.Map<CurveStructuralReferenceOnSubregionEdge>(source);
                    var curveLoadSubregionEdge = new StructuralCurveMoment<CurveStructuralReferenceOnSubregionEdge>(source.Id, source.Name, AnalysisDataModel.Enums.CurveForceAction.SubregionEdge, valueConverted, loadCase, curveRefSubregionEdge);
                    context.Mapper.Map(source, curveLoadSubregionEdge);
                    MapAbstract(source, curveLoadSubregionEdge);
                    return curveLoadSubregionEdge;
                case SAF.DataAccess.Models.Enums.ExcelCurveForceAction.OpeningEdge:
                    var curveRefOpeningEdge = context.Mapper.Map<CurveStructuralReferenceOnOpeningEdge>(source);
                    var curveLoadOpeningEdge = new StructuralCurveMoment<CurveStructuralReferenceOnOpeningEdge>(source.Id, source.Name, AnalysisDataModel.Enums.CurveForceAction.OpeningEdge, valueConverted, loadCase, curveRefOpeningEdge);
                    context.Mapper.Map(source, curveLoadOpeningEdge);
                    MapAbstract(source, curveLoadOpeningEdge);
                    return curveLoadOpeningEdge;
                default:
                    // Any force action without a case throws, including undefined values cast to
                    // the enum.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Returns a delegate that passes every item stored in the context as the reference
        /// dictionary when the mapper applies it to the operation options. GetAllItems runs at that
        /// time, not when GetAction is called.
        /// </summary>
        private Action<IMappingOperationOptions> GetAction(ResolutionContext context)
        {
            // hand over all objects to mapping operations options context
            // to resolve references to previous members via ValueResolvers
            return opt => opt.SetReferenceDictionary(context.GetAllItems());
        }

        /// <summary>
        /// Handles positions the same way as the curve force converter and also copies ParentId.
        /// </summary>
        private void MapAbstract(ExcelStructuralCurveMoment source, StructuralCurveActionAbstract<ModelExchanger.AnalysisDataModel.Enums.MomentDirection, TorquePerLength> dest)
        {
            // A null coordinate definition falls back to the enum's zero value. The cast goes
            // through the number, so both enums must assign the same values.
            dest.CoordinateDefinition = (ModelExchanger.AnalysisDataModel.Enums.CoordinateDefinition)(int?)source.CoordinateDefinition.GetValueOrDefault();
            switch (dest.CoordinateDefinition)
            {
                case ModelExchanger.AnalysisDataModel.Enums.CoordinateDefinition.Relative:
                    // Unboxing through object requires the stored value to be a double or null,
                    // otherwise an InvalidCastException is thrown.
                    dest.StartPointRelative = (double?)(object)source.StartPoint;
                    dest.EndPointRelative = (double?)(object)source.EndPoint;
                    // The unused pair is cleared so only one representation stays set.
                    dest.StartPointAbsolute = null;
                    dest.EndPointAbsolute = null;
                    break;

                default:
                    // Any definition other than Relative stores absolute positions, which requires
                    // a boxed Length or null.
                    dest.StartPointAbsolute = (Length?)(object)source.StartPoint;
                    dest.EndPointAbsolute = (Length?)(object)source.EndPoint;
                    dest.StartPointRelative = null;
                    dest.EndPointRelative = null;
                    break;
            }
            // Copied after the positions; the curve force converter's MapAbstract has no such
            // step.
            dest.ParentId = source.ParentId;
        }
    }
}
