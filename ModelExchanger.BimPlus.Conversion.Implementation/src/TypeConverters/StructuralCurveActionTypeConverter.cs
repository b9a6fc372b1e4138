/*
 * Turns a BimPlus curve load record into an analysis-model curve action. The record's force-action
 * kind (beam, rib or edge) picks which structural reference type is built. Convert looks up the
 * load case by name in the resolution context and converts the first value. It then has the mapper
 * build the matching reference, passing along the context's reference items, and creates the
 * concrete action. MapAbstract then copies the remaining fields onto it. Any other force-action
 * kind throws.
 */
using System;
using GarveNor;
using GarveNor.CodeContracts;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Curves;
using AutoMapper;
using ModelExchanger.BimPlus.DataAccess.Models;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;
using UnitsNet;

namespace ModelExchanger.BimPlus.Conversion.Implementation.TypeConverters
{
    /// <summary>
    /// Converts <see cref="BimPlusStructuralCurveAction"/> to <see cref="StructuralCurveActionAbstract{TDirection,TValue1}"/>
    /// </summary>
    public class StructuralCurveActionTypeConverter : ITypeConverter<BimPlusStructuralCurveAction, StructuralCurveActionAbstract<ActionDirection, ForcePerLength>>
    {
        /// <inheritdoc />
        public StructuralCurveActionAbstract<ActionDirection, ForcePerLength> Convert(BimPlusStructuralCurveAction source, StructuralCurveActionAbstract<ActionDirection, ForcePerLength> destination, ResolutionContext context)
        {
            Guard.IsNotNull(source, nameof(source));

            // The load case is looked up in the current resolution context by the source's
            // load-case name, so it must already be registered there under that name.
            var loadCase = context.GetReferenceObject<StructuralLoadCase>(source.LoadCaseName);
            // Value1 is read as kilonewtons per metre, so a source value of 5 becomes 5 kN/m.
            var value1 = ForcePerLength.FromKilonewtonsPerMeter(source.Value1);
            var curveForceAction = source.ForceAction;

            switch (curveForceAction)
            {
                case CurveForceAction.Beam:
                    // GetAction hands the nested Map call the same reference items this conversion
                    // sees. The mapped reference is then passed to the new action's constructor.
                    var curveReferenceBeam = context.Mapper.Map<CurveStructuralReferenceOnBeam>(source, GetAction(context));
                    var loadBeam = new StructuralCurveAction<CurveStructuralReferenceOnBeam>(source.Id, source.Name, curveForceAction, value1, loadCase, curveReferenceBeam);
                    MapAbstract(source, loadBeam);
                    return loadBeam;
                case CurveForceAction.Rib:
                    var curveReferenceRib = context.Mapper.Map<CurveStructuralReferenceOnRib>(source, GetAction(context));
                    var loadRib = new StructuralCurveAction<CurveStructuralReferenceOnRib>(source.Id, source.Name, curveForceAction, value1, loadCase, curveReferenceRib);
                    MapAbstract(source, loadRib);
                    return loadRib;
                case CurveForceAction.Edge:
                    var curveReferenceEdge = context.Mapper.Map<CurveStructuralReferenceOnEdge>(source, GetAction(context));
                    var load = new StructuralCurveAction<CurveStructuralReferenceOnEdge>(source.Id, source.Name, curveForceAction, value1, loadCase, curveReferenceEdge);
                    MapAbstract(source, load);
                    return load;
                default:
                    // Reached for any force-action value other than Beam, Rib or Edge.
                    throw new ArgumentOutOfRangeException();
            }
        }

        private Action<IMappingOperationOptions> GetAction(ResolutionContext context)
        {
            // Builds an options callback that sets every item of the current context as the
            // reference dictionary of the nested mapping.
            return opt => { opt.SetReferenceDictionary(context.GetAllItems()); };
        }

        private void MapAbstract(BimPlusStructuralCurveAction source, StructuralCurveActionAbstract<ActionDirection, ForcePerLength> dest)
        {
            dest.CoordinateDefinition = source.CoordinateDefinition;
            // Only the point pair that matches the coordinate definition is filled, and the other
            // pair is set to null. This way the destination never holds both relative and absolute
            // points.
            if (source.CoordinateDefinition == CoordinateDefinition.Relative)
            {
                dest.StartPointRelative = source.StartPointRelative;
                dest.EndPointRelative = source.EndPointRelative;
                dest.StartPointAbsolute = null;
                dest.EndPointAbsolute = null;
            }
            else
            {
                // Absolute points are read as metres, and a missing absolute point stays null.
                dest.StartPointAbsolute = source.StartPointAbsolute.HasValue ? Length.FromMeters(source.StartPointAbsolute.Value) : (Length?)null;
                dest.EndPointAbsolute = source.EndPointAbsolute.HasValue ? Length.FromMeters(source.EndPointAbsolute.Value) : (Length?)null;
                dest.StartPointRelative = null;
                dest.EndPointRelative = null;
            }

            // Eccentricities are read as millimetres, so 25 becomes 25 mm.
            dest.EccentricityEy = Length.FromMillimeters(source.EccentricityEy);
            dest.EccentricityEz = Length.FromMillimeters(source.EccentricityEz);
            // Value2 is optional: null stays null, and any other value is read as kN/m like
            // Value1.
            dest.Value2 = source.Value2 == null ? (ForcePerLength?)null : ForcePerLength.FromKilonewtonsPerMeter(source.Value2.Value);
            // A Type whose integer value equals int.MaxValue marks a load type outside the enum.
            // In that case the free-text TypeOther is used instead of the enum value.
            dest.Type = (int) source.Type == int.MaxValue ? new FlexibleEnum<ActionLoadType>(source.TypeOther) : new FlexibleEnum<ActionLoadType>(source.Type);
            // The remaining fields are copied across unchanged.
            dest.CoordinateSystem = source.CoordinateSystem;
            dest.Direction = source.Direction;
            dest.Distribution = source.Distribution;
            dest.Extent = source.Extent;
            dest.Location = source.Location;
            dest.Origin = source.Origin;
            dest.ParentId = source.ParentId;
        }
    }
}
