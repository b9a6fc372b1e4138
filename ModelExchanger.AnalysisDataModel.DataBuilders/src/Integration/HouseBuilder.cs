/*
 * Builds a complete example analysis model of a house by creating one empty AnalysisModel and
 * passing it, together with the supplied service, through a fixed sequence of static Create steps.
 * Each step builds its objects and adds them to that same model through the service's
 * AddItemToModel. The model instance is the only state the steps share. The sequence starts with
 * project and model metadata, moves through materials, cross sections, nodes, members and
 * surfaces, then connections, storeys, load groups, load cases and load combinations, and ends
 * with point, curve and surface actions.
 */
using System;
using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.AnalysisDataModel.DataBuilders.Libraries;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.Models;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.Integration
{
    /// <summary>
    /// An entry point for creating an example design model of a house. This serves different purposes:
    /// - Aid in the integration process.
    /// - Provide an example for how to build AnalysisModels after all.
    /// - Provide an AnalysisModel for all regression tests that's used in the CAD and FEM applications side.
    /// </summary>
    [Obsolete("Replaced with House from the ModelExchanger.AnalysisDataModel.Example project. This will no longer be updated with new objects or fixes!")]
    public static partial class HouseBuilder
    {
        /// <summary>
        /// Builds the house <see cref="AnalysisModel"/>.
        /// </summary>
        /// <returns>An <see cref="AnalysisModel"/>.</returns>
        public static AnalysisModel Build(IAnalysisModelService service)
        {
            // This one model instance is handed to every step below and is not returned until all
            // of them have run, so each step adds to a model that already holds everything added
            // before it.
            var result = new AnalysisModel();

            // Project and model metadata are added before any structural object, so they are the
            // first items the service receives.
            CreateProjectInformation(service, result);
            CreateModelInformation(service, result);

            // Materials and cross sections come before the geometry and members steps, so a
            // structural object is never added before them.
            CreateMaterials(service, result);
            CreateCrossSections(service, result);
            CreateNodes(service, result);
            CreateStructuralCurveMemberVarying(service, result);
            CreateBeams(service, result);
            CreateSurfaces(service, result);
            CreateSurfacesVarying(service, result);
            CreateSurfaceOpenings(service, result);
            CreateSurfaceRegions(service, result);
            CreateCurveEdges(service, result);
            CreatePointSupports(service, result);

            // Connection steps run only after nodes, members, surfaces, edges and supports have
            // all been added.
            CreateRelConnectStructuralMembers(service, result);
            CreateRelConnectsSurfaceEdges(service, result);

            CreateStructuralEdgeConnections(service, result);
            CreateStructuralCurveMemberRibs(service, result);

            CreateStructuralSurfaceConnections(service, result);
            CreateStructuralCurveConnections(service, result);

            CreateRelConnectsRigidLink(service, result);
            CreateRelConnectsRigidMembers(service, result);
            CreateStructuralPRoxyElements(service, result);

            CreateStructuralStoreyElements(service, result);

            // Load groups, load cases and load combinations are added before every action step
            // that follows.
            CreateLoadGroups(service, result);
            CreateLoadCases(service, result);
            CreateLoadCombinations(service, result);

            CreatePointActions(service, result);
            CreateCurveActions(service, result);
            CreateSurfaceActions(service, result);
            CreatePointMoments(service, result);
            CreateCurveActionsFree(service, result);
            CreatePointActionsFree(service, result);
            CreateSurfaceActionsFree(service, result);
            CreateCurveMoments(service, result);
            CreateSurfaceActionThermalLoads(service, result);

            // The returned model holds whatever every step added through the service.
            return result;
        }

        /// <summary>
        /// Adds a single ProjectInformation item whose identifier comes from Guid.NewGuid, so every
        /// call to Build produces a different project id.
        /// </summary>
        private static void CreateProjectInformation(IAnalysisModelService service, AnalysisModel result)
        {
            var projectInformation = new ProjectInformation(Guid.NewGuid(), "TORTETRA House")
            {
                Description = "House which showcases all supported objects",
                Status = "Under construction",
                BuildingType = "Residential",
                ProjectType = "Building construction",
                ProjectKind = "New building",
                ProjectNumber = "TORTETRA-0001-2018",
                Location = "Sample Street 1, 1000 Exampletown, Examplia"
            };

            // The creation time is a fixed UTC constant, while LastUpdate is taken from the clock.
            // Two builds therefore match in Created but not in LastUpdate.
            projectInformation.Created = new DateTime(2018, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            projectInformation.LastUpdate = DateTime.UtcNow;

            // The object is complete before it is handed over; nothing in this class changes it
            // afterwards.
            service.AddItemToModel(result, projectInformation);
        }

        /// <summary>
        /// Adds a single ModelInformation item, again with a fresh Guid. It declares a Z-vertical
        /// global coordinate system and metric units for the model.
        /// </summary>
        private static void CreateModelInformation(IAnalysisModelService service, AnalysisModel result)
        {
            var information = new ModelInformation(Guid.NewGuid(), "TORTETRA House Details")
            {
                Description = "Model containing all supported objects",
                Discipline = "Load-bearing structure",
                LevelOfDetail = "Detailed",
                Status = "In progress",
                Owner = "TORTETRA nv",
                RevisionNumber = "TORTETRA-REV-00213",
                Created = new DateTime(2018, 1, 1, 0, 0, 0, DateTimeKind.Utc),
                LastUpdate = DateTime.UtcNow,
                SourceType = "Software",
                SourceApplication = "ADM House Builder",
                SourceCompany = "TORTETRA nv - Selsavel",
                GlobalCoordinateSystem = GlobalCoordinateSystem.ZVertical,
                SystemOfUnits = SystemOfUnits.Metric
            };

            service.AddItemToModel(result, information);
        }

        /// <summary>
        /// Adds twelve materials named MAT1 to MAT12: three concrete, two steel, two aluminium,
        /// three timber, one masonry and one of type Other.
        /// </summary>
        private static void CreateMaterials(IAnalysisModelService service, AnalysisModel model)
        {
            // Each material goes through the same builder chain: Setup, WithName, WithType,
            // WithQuality, then Build. Every call here passes null as the second argument of
            // WithType.
            service.AddItemToModel(model, StructuralMaterialBuilder.Setup().WithName("MAT1").WithType(MaterialType.Concrete, null).WithQuality("C20/25").Build());
            service.AddItemToModel(model, StructuralMaterialBuilder.Setup().WithName("MAT2").WithType(MaterialType.Concrete, null).WithQuality("C25/30").Build());
            service.AddItemToModel(model, StructuralMaterialBuilder.Setup().WithName("MAT3").WithType(MaterialType.Concrete, null).WithQuality("C30/37").Build());

            // The steel grades continue the numbering directly after the concrete ones, so MAT4 is
            // the first steel material.
            service.AddItemToModel(model, StructuralMaterialBuilder.Setup().WithName("MAT4").WithType(MaterialType.Steel, null).WithQuality("S235").Build());
            service.AddItemToModel(model, StructuralMaterialBuilder.Setup().WithName("MAT5").WithType(MaterialType.Steel, null).WithQuality("S355").Build());

            service.AddItemToModel(model, StructuralMaterialBuilder.Setup().WithName("MAT6").WithType(MaterialType.Aluminium, null).WithQuality("EN-AW 5083").Build());
            service.AddItemToModel(model, StructuralMaterialBuilder.Setup().WithName("MAT7").WithType(MaterialType.Aluminium, null).WithQuality("EN-AW 8011A").Build());

            // Timber qualities carry their standard in the quality text itself, for example "C22
            // (EN 338)". This is because WithType receives no further data.
            service.AddItemToModel(model, StructuralMaterialBuilder.Setup().WithName("MAT8").WithType(MaterialType.Timber, null).WithQuality("D30 (EN 338)").Build());
            service.AddItemToModel(model, StructuralMaterialBuilder.Setup().WithName("MAT9").WithType(MaterialType.Timber, null).WithQuality("C22 (EN 338)").Build());
            service.AddItemToModel(model, StructuralMaterialBuilder.Setup().WithName("MAT10").WithType(MaterialType.Timber, null).WithQuality("GL 30c (EN 14080)").Build());

            service.AddItemToModel(model, StructuralMaterialBuilder.Setup().WithName("MAT11").WithType(MaterialType.Masonry, null).WithQuality("Masonry").Build());
            // MAT12 uses MaterialType.Other with the quality text "Other" and closes the material
            // list.
            service.AddItemToModel(model, StructuralMaterialBuilder.Setup().WithName("MAT12").WithType(MaterialType.Other, null).WithQuality("Other").Build());
        }
    }
}
