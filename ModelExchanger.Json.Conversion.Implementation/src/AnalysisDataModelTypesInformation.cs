/*
 * Keeps a fixed registry that links the type names used in JSON to analysis data model types. It
 * answers lookups from name to type, from type to name, and from type to the constructor used to
 * create it. The constructor fills the name-to-type table first, then derives the reverse table
 * and the constructor table from it, so a new type is registered by adding one entry there. The
 * tables are not changed after construction, and the lookups return null for anything
 * unregistered. The type resolver uses the name lookups and the object factory uses the
 * constructor lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Results;
using ModelExchanger.AnalysisDataModel.Results.OneD;
using ModelExchanger.AnalysisDataModel.Results.ZeroD;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Curves;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Points;
using ModelExchanger.Json.Conversion.Implementation.Interfaces;

namespace ModelExchanger.Json.Conversion.Implementation
{
    /// <summary>
    /// Every lookup matches the concrete type exactly, so a subclass of a registered type is not
    /// found, and neither is the same generic type with a different type argument.
    /// </summary>
    public class AnalysisDataModelTypesInformation : IAnalysisDataModelTypesInformation
    {
        /// <summary>
        /// Keys use the default ordinal, case-sensitive comparer, so a name that differs only in
        /// case from a registered one does not resolve.
        /// </summary>
        private readonly IReadOnlyDictionary<string, Type> stringToTypeMapping;
        /// <summary>
        /// Inverse of stringToTypeMapping, holding exactly one name per type.
        /// </summary>
        private readonly IReadOnlyDictionary<Type, string> typeToStringMapping;
        /// <summary>
        /// Holds the non-public parameterless instance constructor of each registered type, keyed
        /// by that type.
        /// </summary>
        private readonly IReadOnlyDictionary<Type, ConstructorInfo> typeToConstructorMapping;

        public AnalysisDataModelTypesInformation()
        {
            // The collection initializer calls Add for each entry, so listing a name twice throws
            // ArgumentException when this object is constructed. Generic load types are registered
            // once per closed type argument, with the argument written into the name, as in
            // "StructuralPointMoment<PointStructuralReferenceOnBeam>". A new reference type
            // therefore needs its own entry for each action or moment kind that can use it.
            stringToTypeMapping = new Dictionary<string, Type>()
            {
                {"ModelInformation", typeof(ModelInformation)},
                {"ProjectInformation", typeof(ProjectInformation)},
                {"RelConnectsRigidCross", typeof(RelConnectsRigidCross)},
                {"RelConnectsRigidLink", typeof(RelConnectsRigidLink)},
                {"RelConnectsRigidMember", typeof(RelConnectsRigidMember)},
                {"RelConnectsStructuralMember", typeof(RelConnectsStructuralMember)},
                {"RelConnectsSurfaceEdge", typeof(RelConnectsSurfaceEdge)},
                {"StructuralCurveConnection", typeof(StructuralCurveConnection)},
                {"StructuralCurveEdge", typeof(StructuralCurveEdge)},
                {"StructuralCurveMember", typeof(StructuralCurveMember)},
                {"StructuralCurveMemberRib", typeof(StructuralCurveMemberRib)},
                {"StructuralCurveMemberVarying", typeof(StructuralCurveMemberVarying)},
                {"StructuralEdgeConnection", typeof(StructuralEdgeConnection)},
                {"StructuralPointConnection", typeof(StructuralPointConnection)},
                {"StructuralPointSupport", typeof(StructuralPointSupport)},
                {"StructuralProxyElement", typeof(StructuralProxyElement)},
                {"StructuralStorey", typeof(StructuralStorey)},
                {"StructuralSurfaceConnection", typeof(StructuralSurfaceConnection)},
                {"StructuralSurfaceMember", typeof(StructuralSurfaceMember)},
                {"StructuralSurfaceMemberOpening", typeof(StructuralSurfaceMemberOpening)},
                {"StructuralSurfaceMemberRegion", typeof(StructuralSurfaceMemberRegion)},

                // Results
                {"ResultAnalysis1DInternalForces", typeof(ResultAnalysis1DInternalForces)},
                {"ResultAnalysis2DInternalForces", typeof(ResultAnalysis2DInternalForces)},
                {"DisplacementInNodes0D", typeof(DisplacementInNodes0D)},
                {"Deformation1D",      typeof(Deformation1D)},
                {"InternalForces1D", typeof(InternalForces1D)},
                {"ReinforcementDesign1D", typeof(ReinforcementDesign1D)},

                // Loads
                {"StructuralCurveActionFree", typeof(StructuralCurveActionFree)},
                {"StructuralCurveActionThermal", typeof(StructuralCurveActionThermal)},
                {"StructuralCurveAction<CurveStructuralReferenceOnBeam>", typeof(StructuralCurveAction<CurveStructuralReferenceOnBeam>)},
                {"StructuralCurveAction<CurveStructuralReferenceOnEdge>", typeof(StructuralCurveAction<CurveStructuralReferenceOnEdge>)},
                {"StructuralCurveAction<CurveStructuralReferenceOnOpeningEdge>", typeof(StructuralCurveAction<CurveStructuralReferenceOnOpeningEdge>)},
                {"StructuralCurveAction<CurveStructuralReferenceOnRib>", typeof(StructuralCurveAction<CurveStructuralReferenceOnRib>)},
                {"StructuralCurveAction<CurveStructuralReferenceOnSubregionEdge>", typeof(StructuralCurveAction<CurveStructuralReferenceOnSubregionEdge>)},

                {"StructuralCurveMoment<CurveStructuralReferenceOnBeam>", typeof(StructuralCurveMoment<CurveStructuralReferenceOnBeam>)},
                {"StructuralCurveMoment<CurveStructuralReferenceOnEdge>", typeof(StructuralCurveMoment<CurveStructuralReferenceOnEdge>)},
                {"StructuralCurveMoment<CurveStructuralReferenceOnOpeningEdge>", typeof(StructuralCurveMoment<CurveStructuralReferenceOnOpeningEdge>)},
                {"StructuralCurveMoment<CurveStructuralReferenceOnRib>", typeof(StructuralCurveMoment<CurveStructuralReferenceOnRib>)},
                {"StructuralCurveMoment<CurveStructuralReferenceOnSubregionEdge>", typeof(StructuralCurveMoment<CurveStructuralReferenceOnSubregionEdge>)},
                
                {"StructuralLoadCase", typeof(StructuralLoadCase)},
                {"StructuralLoadCombination", typeof(StructuralLoadCombination)},
                {"StructuralLoadGroup", typeof(StructuralLoadGroup)},
                {"StructuralPointActionFree", typeof(StructuralPointActionFree)},
                {"StructuralPointAction<PointStructuralReferenceOnBeam>", typeof(StructuralPointAction<PointStructuralReferenceOnBeam>)},
                {"StructuralPointAction<PointStructuralReferenceOnPoint>", typeof(StructuralPointAction<PointStructuralReferenceOnPoint>)},
                
                {"StructuralPointMoment<PointStructuralReferenceOnBeam>", typeof(StructuralPointMoment<PointStructuralReferenceOnBeam>)},
                {"StructuralPointMoment<PointStructuralReferenceOnPoint>", typeof(StructuralPointMoment<PointStructuralReferenceOnPoint>)},
                
                {"StructuralPointSupportDeformation", typeof(StructuralPointSupportDeformation)},
                {"StructuralSurfaceAction", typeof(StructuralSurfaceAction)},
                {"StructuralSurfaceActionDistribution", typeof(StructuralSurfaceActionDistribution)},
                {"StructuralSurfaceActionFree", typeof(StructuralSurfaceActionFree)},
                {"StructuralSurfaceActionThermal", typeof(StructuralSurfaceActionThermal)},
                
                // Libraries
                {"StructuralCombinationCrossSection", typeof(StructuralCombinationCrossSection)},
                {"StructuralCompoundCrossSection", typeof(StructuralCompoundCrossSection)},
                {"StructuralGeneralCrossSection", typeof(StructuralGeneralCrossSection)},
                {"StructuralManufacturedCrossSection", typeof(StructuralManufacturedCrossSection)},
                {"StructuralMaterial", typeof(StructuralMaterial)},
                {"StructuralParametricCrossSection", typeof(StructuralParametricCrossSection)}
            };

            // ToDictionary throws ArgumentException if one type is registered under two names,
            // which keeps the mapping one-to-one in both directions.
            typeToStringMapping = stringToTypeMapping.ToDictionary(x => x.Value, x => x.Key);
            // Only non-public instance constructors with no parameters are searched for, and every
            // registered type must declare one or construction fails here. Constructors are not
            // inherited, so DeclaringType is the registered type itself. That includes closed
            // generics such as StructuralCurveAction<CurveStructuralReferenceOnRib>, which keeps
            // these keys aligned with the other two tables.
            typeToConstructorMapping = typeToStringMapping.Keys.Select(x => x.GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null)).ToDictionary(x => x.DeclaringType, x => x);
        }

        /// <summary>
        /// Counts names, which equals the number of types because the reverse table rejects a type
        /// registered twice.
        /// </summary>
        public int RegistrationCount => stringToTypeMapping.Count;

        /// <summary>
        /// Null, empty or whitespace names fail the guard, while any other unregistered name yields
        /// null, which callers must check.
        /// </summary>
        public Type GetType(string value)
        {
            Guard.IsNotNullOrWhiteSpace(value, nameof(value));

            if (!stringToTypeMapping.ContainsKey(value))
                return null;

            return stringToTypeMapping[value];
        }

        /// <summary>
        /// Returns null for an unregistered type, including a type derived from a registered one.
        /// </summary>
        public string GetString(Type value)
        {
            Guard.IsNotNull(value, nameof(value));

            if (!typeToStringMapping.ContainsKey(value))
                return null;

            return typeToStringMapping[value];
        }

        /// <summary>
        /// Returns null for unregistered types. For registered ones the constructor takes no
        /// arguments and, being non-public, is invoked through ConstructorInfo.Invoke.
        /// </summary>
        public ConstructorInfo GetConstructor(Type type)
        {
            Guard.IsNotNull(type, nameof(type));

            if (!typeToConstructorMapping.ContainsKey(type))
                return null;

            return typeToConstructorMapping[type];
        }
    }
}
