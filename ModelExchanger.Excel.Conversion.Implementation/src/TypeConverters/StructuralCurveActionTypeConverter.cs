/*
 * Turns one Excel curve-force row into a core curve action whose structural reference type depends
 * on the row's force action. Convert maps the value to ForcePerLength and resolves the load case
 * through the resolution context. Each branch then maps the matching curve reference, constructs
 * the typed action, lets the mapper fill the remaining members on that instance, and calls
 * MapAbstract. Because MapAbstract runs last, the coordinate definition and start and end
 * positions it writes are the ones the returned object keeps.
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
    public sealed class StructuralCurveActionTypeConverter : ITypeConverter<ExcelStructuralCurveAction, StructuralCurveActionAbstract<ModelExchanger.AnalysisDataModel.Enums.ActionDirection, ForcePerLength>>
    {
        /// <summary>
        /// Ignores the destination argument and always builds a new action. The value and load case
        /// are resolved once before the switch because every branch passes them to the constructor.
        /// </summary>
        public StructuralCurveActionAbstract<ModelExchanger.AnalysisDataModel.Enums.ActionDirection, ForcePerLength> Convert(ExcelStructuralCurveAction source, StructuralCurveActionAbstract<ModelExchanger.AnalysisDataModel.Enums.ActionDirection, ForcePerLength> destination, ResolutionContext context)
        {
            Guard.IsNotNull(source, nameof(source));

            // Relies on a mapper configuration from the type of source.Value to ForcePerLength.
            ForcePerLength valueConverted = context.Mapper.Map<ForcePerLength>(source.Value);

            var loadCase = context.GetReferenceObject<StructuralLoadCase>(source.LoadCase);

            // Each case pairs an Excel force action with one reference class and the matching core
            // CurveForceAction. A new enum member needs its own case, otherwise it reaches the
            // default and throws.
            switch (source.ForceAction)
            {
                case SAF.DataAccess.Models.Enums.ExcelCurveForceAction.Beam:
                    var curveRefBeam = context.Mapper.Map<CurveStructuralReferenceOnBeam>(source);
                    var curveLoadBeam = new StructuralCurveAction<CurveStructuralReferenceOnBeam>(source.Id, source.Name, AnalysisDataModel.Enums.CurveForceAction.Beam, valueConverted, loadCase, curveRefBeam);
                    // Maps the source onto the already constructed instance, filling members the
                    // constructor does not set, without replacing the object.
                    context.Mapper.Map(source, curveLoadBeam);
                    MapAbstract(source, curveLoadBeam);
                    return curveLoadBeam;
                case SAF.DataAccess.Models.Enums.ExcelCurveForceAction.Rib:
                    var curveRefRib = context.Mapper.Map<CurveStructuralReferenceOnRib>(source);
                    var curveLoadRib = new StructuralCurveAction<CurveStructuralReferenceOnRib>(source.Id, source.Name, AnalysisDataModel.Enums.CurveForceAction.Rib, valueConverted, loadCase, curveRefRib);
                    context.Mapper.Map(source, curveLoadRib);
                    MapAbstract(source, curveLoadRib);
                    return curveLoadRib;
                case SAF.DataAccess.Models.Enums.ExcelCurveForceAction.Edge:
                // MemberHingeEdge shares the edge branch, so it is stored as an edge reference
                // with CurveForceAction.Edge and the hinge distinction is not kept on the result.
                case SAF.DataAccess.Models.Enums.ExcelCurveForceAction.MemberHingeEdge:
                    var curveRefEdge = context.Mapper.Map<CurveStructuralReferenceOnEdge>(source);
                    var curveLoadEdge = new StructuralCurveAction<CurveStructuralReferenceOnEdge>(source.Id, source.Name, AnalysisDataModel.Enums.CurveForceAction.Edge, valueConverted, loadCase, curveRefEdge);
                    context.Mapper.Map(source, curveLoadEdge);
                    MapAbstract(source, curveLoadEdge);
                    return curveLoadEdge;
                case SAF.DataAccess.Models.Enums.ExcelCurveForceAction.SubregionEdge:
                    var curveRefSubregionEdge = context.Mapper.Map<CurveStructuralReferenceOnSubregionEdge>(source);
                    var curveLoadSubregionEdge = new StructuralCurveAction<CurveStructuralReferenceOnSubregionEdge>(source.Id, source.Name, AnalysisDataModel.Enums.CurveForceAction.SubregionEdge, valueConverted, loadCase, curveRefSubregionEdge);
                    context.Mapper.Map(source, curveLoadSubregionEdge);
                    MapAbstract(source, curveLoadSubregionEdge);
                    return curveLoadSubregionEdge;
                case SAF.DataAccess.Models.Enums.ExcelCurveForceAction.OpeningEdge:
                    var curveRefOpeningEdge = context.Mapper.Map<CurveStructuralReferenceOnOpeningEdge>(source);
                    var curveLoadOpeningEdge = new StructuralCurveAction<CurveStructuralReferenceOnOpeningEdge>(source.Id, source.Name, AnalysisDataModel.Enums.CurveForceAction.OpeningEdge, valueConverted, loadCase, curveRefOpeningEdge);
                    context.Mapper.Map(source, curveLoadOpeningEdge);
                    MapAbstract(source, curveLoadOpeningEdge);
                    return curveLoadOpeningEdge;
                // Reached for any force action without a case, including values cast to the enum
                // that are not defined members.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Sets the coordinate definition and copies the start and end positions into either the
        /// relative or the absolute pair, clearing the other pair so exactly one representation is
        /// populated.
        /// </summary>
        private void MapAbstract(ExcelStructuralCurveAction source, StructuralCurveActionAbstract<ModelExchanger.AnalysisDataModel.Enums.ActionDirection, ForcePerLength> dest)
        {
            // A null Excel coordinate definition becomes the enum's zero value before the cast.
            // The conversion goes through the numeric value, so the two enums must keep matching
            // numbers.
            dest.CoordinateDefinition = (ModelExchanger.AnalysisDataModel.Enums.CoordinateDefinition)(int?)source.CoordinateDefinition.GetValueOrDefault();
            switch (dest.CoordinateDefinition)
            {
                case ModelExchanger.AnalysisDataModel.Enums.CoordinateDefinition.Relative:
                    // Casting through object unboxes, so this succeeds only when the stored value
                    // is a boxed double or null. Relative positions stay plain numbers without a
                    // unit.
                    dest.StartPointRelative = (double?)(object)source.StartPoint;
                    dest.EndPointRelative = (double?)(object)source.EndPoint;
                    dest.StartPointAbsolute = null;
                    dest.EndPointAbsolute = null;
                    break;

                // Every definition other than Relative takes the absolute path, where the same
                // cast requires the stored value to be a boxed Length or null.
                default:
                    dest.StartPointAbsolute = (Length?)(object)source.StartPoint;
                    dest.EndPointAbsolute = (Length?)(object)source.EndPoint;
                    dest.StartPointRelative = null;
                    dest.EndPointRelative = null;
                    break;
            }
        }
    }
}
