/*
 * Builds two surface connections that tie the model's surface member S6 to subsoils. SS1 links the
 * member as a whole to Gravel, and SS2 also passes region R3 and links it to Sand. Existing
 * members and regions are indexed by name from the model. The subsoils are instead created anew on
 * each call rather than taken from the model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using GarveNor.Extensions;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Example.StructuralElements
{
    public sealed class StructuralSurfaceConnectionExample : BaseExample<StructuralSurfaceConnection>
    {
        protected override IReadOnlyCollection<StructuralSurfaceConnection> CreateAnalysisObjects(Models.AnalysisModel model)
        {
            // ToDictionary throws ArgumentException if two surface members share a name, and
            // throws on a null name, so member names must be unique and set.
            var structuralSurfaceMemberByName =
                model.OfType<StructuralSurfaceMember>()
                     .ToDictionary(x => x.Name,
                                   x => x);
            // The regions get the same name index, with the same rules on duplicate or null names.
            var structuralSurfaceMemberRegionByName =
                model.OfType<StructuralSurfaceMemberRegion>()
                     .ToDictionary(x => x.Name,
                                   x => x);

            var subsoilByName = CreateSubsoils();

            // SS1 uses the constructor taking a member and a subsoil, and SS2 the one that adds a
            // region between them. Each indexer throws KeyNotFoundException if S6, R3, Gravel or
            // Sand is absent.
            return new[]
                   {
                       new StructuralSurfaceConnection(Guid.NewGuid(),
                                                       "SS1",
                                                       structuralSurfaceMemberByName["S6"],
                                                       subsoilByName["Gravel"]),
                       new StructuralSurfaceConnection(Guid.NewGuid(),
                                                       "SS2",
                                                       structuralSurfaceMemberByName["S6"],
                                                       structuralSurfaceMemberRegionByName["R3"],
                                                       subsoilByName["Sand"])
                   };
        }

        /// <summary>
        /// Each key repeats its subsoil's own name, so the lookups above match by name. Each
        /// Subsoil takes a name, three SpecificWeight values and two ForcePerLength values, all
        /// given in meganewton units.
        /// </summary>
        private IReadOnlyDictionary<string, Subsoil> CreateSubsoils()
        {
            // Both entries set a Description, but only Gravel sets C1Z, to the text Flexible, and
            // Sand leaves it unset.
            var result = new Dictionary<string, Subsoil>()
                         {
                             { "Gravel",
                               new Subsoil("Gravel",
                                   UnitsNet.SpecificWeight.FromMeganewtonsPerCubicMeter(120),
                                   UnitsNet.SpecificWeight.FromMeganewtonsPerCubicMeter(100),
                                   UnitsNet.SpecificWeight.FromMeganewtonsPerCubicMeter(160),
                                   UnitsNet.ForcePerLength.FromMeganewtonsPerMeter(120),
                                   UnitsNet.ForcePerLength.FromMeganewtonsPerMeter(125)
                               )
                               {
                                   Description = "Very silty / stiff",
                                   C1Z = "Flexible"
                               }
                             },
                             { "Sand",
                               new Subsoil("Sand",
                                   UnitsNet.SpecificWeight.FromMeganewtonsPerCubicMeter(100),
                                   UnitsNet.SpecificWeight.FromMeganewtonsPerCubicMeter(90),
                                   UnitsNet.SpecificWeight.FromMeganewtonsPerCubicMeter(80),
                                   UnitsNet.ForcePerLength.FromMeganewtonsPerMeter(70),
                                   UnitsNet.ForcePerLength.FromMeganewtonsPerMeter(60)
                               )
                               {
                                   Description = "Wet"
                               }
                             }
                         };

            return result;
        }
    }
}
