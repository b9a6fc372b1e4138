/*
 * Configures AutoMapper maps that carry analysis data model objects to their Excel row types and
 * back. One base map from IAnalysisObject to IExcelObject lists each concrete pair with Include,
 * so mapping through the base type picks the concrete map and inherits the base settings. Its
 * reverse resolves Ids from names through a dictionary the caller may pass in the mapping options.
 * Result objects get their own pair of base maps. Subsoil values arrive as flat prefixed fields,
 * internal nodes travel as name arrays, and curve lists become node-name arrays.
 */
using AutoMapper;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Results;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using SAF.DataAccess.Models.Interfaces;
using SAF.DataAccess.Models.Libraries;
using SAF.DataAccess.Models.Loads;
using SAF.DataAccess.Models.Results;
using SAF.DataAccess.Models.StructuralElements;
using System.Collections.Generic;
using System.Linq;
using UnitsNet;

namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles
{
    /// <summary>
    /// Creates all profiles for AutoMapper. New excel model objects must be registered here.
    /// </summary>
    public sealed partial class ExcelMappingProfile : Profile
    {
        /// <summary>
        /// Creates all profiles for AutoMapper. New excel model objects must be registered here.
        /// </summary>
        public ExcelMappingProfile()
        {
            // The four row bookkeeping members are ignored so the forward map needs no analysis
            // source for them. Each Include below registers one analysis/Excel pair under this
            // base map. ReverseMap then builds the Excel-to-analysis direction for the same pairs,
            // and the Id rule after it applies there.
            CreateMap<IAnalysisObject, IExcelObject>()
                .ForMember(excelItem => excelItem.RowNumber, options => options.Ignore())
                .ForMember(excelItem => excelItem.ObjectIdentifier, options => options.Ignore())
                .ForMember(excelItem => excelItem.ObjectGrouping, options => options.Ignore())
                .ForMember(excelItem => excelItem.ObjectName, options => options.Ignore())

                .Include<StructuralCrossSection, ExcelStructuralCrossSection>()
                .Include<StructuralCurveMemberRib, ExcelStructuralCurveMemberRib>()
                .Include<StructuralSurfaceMemberOpening, ExcelStructuralSurfaceMemberOpening>()
                .Include<StructuralPointLoadBase<Force, ActionDirection>, ExcelStructuralPointAction>()
                .Include<StructuralPointLoadBase<Torque, MomentDirection>, ExcelStructuralPointMoment>()
                .Include<StructuralCurveActionAbstract<ActionDirection, ForcePerLength>, ExcelStructuralCurveAction>()
                .Include<StructuralCurveActionAbstract<MomentDirection, TorquePerLength>, ExcelStructuralCurveMoment>()
                .Include<StructuralPointSupport, ExcelStructuralPointSupport>()
                .Include<StructuralSurfaceAction, ExcelStructuralSurfaceAction>()
                .Include<StructuralEdgeConnection, ExcelStructuralEdgeConnection>()
                .Include<StructuralSurfaceConnection, ExcelStructuralSurfaceConnection>()
                .Include<RelConnectsSurfaceEdge, ExcelRelConnectsSurfaceEdge>()
                .Include<StructuralSurfaceMemberRegion, ExcelStructuralSurfaceMemberRegion>()
                .Include<RelConnectsStructuralMember, ExcelRelConnectsStructuralMember>()
                .Include<RelConnectsRigidLink, ExcelRelConnectsRigidLink>()
                .Include<StructuralSurfaceActionFree, ExcelStructuralSurfaceActionFree>()
                .Include<StructuralCurveActionFree, ExcelStructuralCurveActionFree>()
                .Include<StructuralCurveEdge, ExcelStructuralCurveEdge>()
                .Include<StructuralPointActionFree, ExcelStructuralPointActionFree>() 
                .Include<StructuralCurveConnection, ExcelStructuralCurveConnection>()
                .Include<StructuralLoadCombination, ExcelStructuralLoadCombination>()
                .Include<StructuralSurfaceActionThermal, ExcelStructuralSurfaceActionThermal>() 
                .Include<RelConnectsRigidMember, ExcelRelConnectsRigidMember>()
                .Include<StructuralProxyElement, ExcelStructuralProxyElement>()
                .Include<StructuralStorey, ExcelStructuralStorey>()
                .Include<StructuralCurveMemberVarying, ExcelStructuralCurveMemberVarying>()
                .Include<RelConnectsRigidCross, ExcelRelConnectsRigidCross>()
                .Include<StructuralCurveActionThermal, ExcelStructuralCurveActionThermal>()
                .Include<StructuralSurfaceActionDistribution, ExcelStructuralSurfaceActionDistribution>()
                .Include<StructuralPointSupportDeformation, ExcelStructuralPointSupportDeformation>() 
                .ReverseMap()
                .ForMember(dest => dest.Id, opt => opt.MapFrom(
                    (src, dest, member, context) =>
                    {
                        // Id is taken from a name lookup only when Items holds "NamesToIdsMapping"
                        // as an IDictionary<string, Guid> and that dictionary contains the
                        // source's Name. Otherwise src.Id is kept. Example: with {"B1": g}, a row
                        // named "B1" gets Id g, while one named "B2" keeps its own Id. The cast to
                        // IExcelHasUniqueName is unchecked and runs only when the dictionary is
                        // present. In that case every mapped source must implement that interface.
                        return context.Options.Items.ContainsKey("NamesToIdsMapping") &&
                            context.Options.Items["NamesToIdsMapping"] is IDictionary<string, System.Guid> mapping ?
                            mapping.ContainsKey(((IExcelHasUniqueName)src).Name)
                            ? mapping[((IExcelHasUniqueName)src).Name]
                            : src.Id : src.Id;
                    }));

            // Result objects map to IExcelModuleObject, with the same four row members ignored.
            // Only the 1D and 2D internal force types are included. This map has no ReverseMap;
            // the reverse direction is declared separately below.
            CreateMap<IResultAnalysisObject, IExcelModuleObject>()
                .ForMember(excelItem => excelItem.RowNumber, options => options.Ignore())
                .ForMember(excelItem => excelItem.ObjectIdentifier, options => options.Ignore())
                .ForMember(excelItem => excelItem.ObjectGrouping, options => options.Ignore())
                .ForMember(excelItem => excelItem.ObjectName, options => options.Ignore()) 

                .Include<ResultAnalysis1DInternalForces, ExcelResultInternalForce1D>()
                .Include<ResultAnalysis2DInternalForces, ExcelResultInternalForce2D>();   

            // This is the reverse direction for results, declared from IExcelModuleObject with
            // IAnalysisObject as the base destination. The two includes dispatch each Excel result
            // row to its concrete result type. It sets no Id rule of its own.
            CreateMap<IExcelModuleObject, IAnalysisObject>()
                .Include<ExcelResultInternalForce1D, ResultAnalysis1DInternalForces>()
                .Include<ExcelResultInternalForce2D, ResultAnalysis2DInternalForces>(); 

            // Excel rows hold subsoil data as "Subsoil"-prefixed properties, and each one is
            // routed to the matching Subsoil member. For example, SubsoilC1X fills C1X and
            // SubsoilName fills Name. Members not listed here fall back to AutoMapper's name
            // matching.
            CreateMap<IExcelHasSubsoil, Subsoil>()
                .ForMember(destination => destination.Name,
                    opt => opt.MapFrom(source => source.SubsoilName))
                .ForMember(destination => destination.Description,
                    opt => opt.MapFrom(source => source.SubsoilDescription))
                .ForMember(destination => destination.C1X,
                    opt => opt.MapFrom(source => source.SubsoilC1X))
                .ForMember(destination => destination.C1Y,
                    opt => opt.MapFrom(source => source.SubsoilC1Y))
                .ForMember(destination => destination.C1Z,
                    opt => opt.MapFrom(source => source.SubsoilC1Z))
                .ForMember(destination => destination.Stiffness,
                    opt => opt.MapFrom(source => source.SubsoilStiffness))
                .ForMember(destination => destination.C2X,
                    opt => opt.MapFrom(source => source.SubsoilC2X))
                .ForMember(destination => destination.C2Y,
                    opt => opt.MapFrom(source => source.SubsoilC2Y));

            // Forward, internal nodes are written as an array of their names. In reverse, each
            // name is first looked up in a StructuralPointConnection list reached through
            // HasDictionary on Options.Items. If that yields null, the name is mapped into a
            // StructuralPointConnection by context.Mapper, which relies on a map from string being
            // registered. For example, "N1" present in the list resolves to that instance, while
            // "N9" absent from it goes through the string map. The rib Include lets ribs reuse
            // these member rules.
            CreateMap<IHasInternalNodes, IExcelIHasInternalNodes>()
                .Include<StructuralCurveMemberRib, ExcelStructuralCurveMemberRib>()
                .ForMember(excel => excel.InternalNodes, opt =>    opt.MapFrom(src => src.InternalNodes.Select(internalNode => internalNode.Name).ToArray()))
                .ReverseMap()
                .ForMember(core => core.InternalNodes,
                    opt => opt.MapFrom(
                        (src, dest, destMember, context) => src.InternalNodes
                            .Select(internalNodeString => HasDictionary<StructuralPointConnection>(context.Options.Items,
                                (IReadOnlyList<StructuralPointConnection> acc) => acc.GetByName(internalNodeString))
                                ?? context.Mapper.Map<StructuralPointConnection>(internalNodeString))
                    ));

            // Any list of point-connection curves that maps to string[] is converted by
            // GetNodesNamesListFromCurves on the source. The existing destination array and the
            // context are not used.
            CreateMap<IReadOnlyList<Curve<StructuralPointConnection>>, string[]>()
                .ConvertUsing((src, destination, nodes) => src.GetNodesNamesListFromCurves());
        }
    }
}
