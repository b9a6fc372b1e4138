/*
 * Produces a fixed set of 32 sample cross-sections for the example analysis model and ties each
 * one to a material read from that model. CreateAnalysisObjects indexes the model's
 * StructuralMaterial objects by name once. It hands that dictionary to five builders, one per
 * section kind: parametric, compound, manufactured, combination and general. Each builder looks up
 * only the names it needs, creates fresh Guids and returns an array, and the arrays are joined
 * into one list. The dictionary is the only shared state, so every material named below must be in
 * the model before the override is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.Subtypes.CrossSectionShape;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Example.Libraries
{
    /// <summary>
    /// Supplies the reference cross-sections for the example model. Each section is tied to a
    /// material that is looked up by name, so the materials must be added to the model first.
    /// </summary>
    public sealed class StructuralCrossSectionExample : BaseExample<StructuralCrossSection>
    {
        /// <summary>
        /// Builds every sample section against the given model's materials. The returned collection
        /// is a new list each call, with new Guids.
        /// </summary>
        protected override IReadOnlyCollection<StructuralCrossSection> CreateAnalysisObjects(AnalysisModel model)
        {
            // ToDictionary throws if two materials share a name or a name is null. Each material
            // name must be unique in the model before this runs.
            var materials = model.OfType<StructuralMaterial>().ToDictionary(x => x.Name, x => x);

            // The concatenation order (parametric, compound, manufactured, combination, general)
            // sets the order of the returned list, and it differs from the order the methods are
            // declared in. CS30 and CS31 therefore come before CS26 in the output. ToList runs
            // each builder once, so the Guids stay fixed for the returned collection.
            return CreateParametricCrossSections(materials)
                .Concat(CreateCompoundCrossSections(materials))
                .Concat(CreateManufacturedCrossSections(materials))
                .Concat(CreateCombinationCrossSections(materials))
                .Concat(CreateGeneralCrossSections(materials))
                .ToList();
        }

        /// <summary>
        /// Builds the parametric sections CS1 to CS25. Only the MAT names read below need to exist.
        /// </summary>
        private IReadOnlyCollection<StructuralCrossSection> CreateParametricCrossSections(IReadOnlyDictionary<string, StructuralMaterial> materials)
        {
            // The indexer throws KeyNotFoundException when a name is absent. The model must
            // already hold every material named here before this example is built.
            var mat1 = materials["MAT1"];
            // This builder needs MAT1 to MAT9 and MAT11. No builder in this class reads MAT10. The
            // lookups run in the order listed, so if MAT2 is missing the call fails on this line.
            // No section from any builder is returned then, because the concatenation only happens
            // after every builder has returned.
            var mat2 = materials["MAT2"];
            // MAT3 is used by only two sections: CS3, a four-value Box, and CS6, a Tube.
            var mat3 = materials["MAT3"];
            // mat4 goes to CS7, CS9 and CS11 here. The manufactured builder looks up the same name
            // again for its own sections.
            var mat4 = materials["MAT4"];
            // mat5 goes to CS8, CS10 and CS12. CS8 gives Rectangle six values, while CS1, CS9,
            // CS20, CS24 and CS25 give it two.
            var mat5 = materials["MAT5"];
            // mat6 goes to CS19, CS21 and CS23, which use the TSection, ZSection and Channel ids.
            // mat7 goes to CS20, CS22 and CS24.
            var mat6 = materials["MAT6"];
            var mat7 = materials["MAT7"];
            // MAT8 and MAT9 alternate over CS13 to CS18. mat8 goes to the odd-numbered names and
            // mat9 to the even-numbered ones.
            var mat8 = materials["MAT8"];
            var mat9 = materials["MAT9"];
            // MAT11 is read only for CS25, a 450 by 300 mm rectangle with the same values as CS9
            // but a different material. A model without MAT11 therefore makes the whole call throw
            // for the sake of this one section.
            var mat11 = materials["MAT11"];

            // The lengths are in millimetres and are passed through unchanged. How many values
            // there are, and what each one means, is set by the ProfileLibraryId and not checked
            // here. The same id can appear with different counts, for example P_I_SIMPLE_V with
            // six values in CS2 and five in CS7.
            return new StructuralCrossSection[]
            {
                new StructuralParametricCrossSection(
                    Guid.NewGuid(), 
                    "CS1", 
                    mat1, 
                    ProfileLibraryId.Rectangle, 
                    new [] { Length.FromMillimeters(250), Length.FromMillimeters(200) }),
                new StructuralParametricCrossSection(
                    Guid.NewGuid(), 
                    "CS2", 
                    mat2, 
                    ProfileLibraryId.Box, 
                    new [] { Length.FromMillimeters(1000), Length.FromMillimeters(350), Length.FromMillimeters(250), Length.FromMillimeters(150), Length.FromMillimeters(150), Length.FromMillimeters(100) }),
                new StructuralParametricCrossSection(
                    Guid.NewGuid(), 
                    "CS3", 
                    mat3, 
                    ProfileLibraryId.Box, 
                    new [] { Length.FromMillimeters(550), Length.FromMillimeters(350), Length.FromMillimeters(100), Length.FromMillimeters(120) }),
                new StructuralParametricCrossSection(
                    Guid.NewGuid(), 
                    "CS4", 
                    mat1,
                    ProfileLibraryId.USection, 
                    new [] { Length.FromMillimeters(450), Length.FromMillimeters(250), Length.FromMillimeters(80), Length.FromMillimeters(85) }),
                new StructuralParametricCrossSection(
                    Guid.NewGuid(), 
                    "CS5", 
                    mat2,
                    ProfileLibraryId.Circle, 
                    new [] { Length.FromMillimeters(350) }),
                new StructuralParametricCrossSection(
                    Guid.NewGuid(),
                    "CS6",
                    mat3,
                    ProfileLibraryId.Tube,
                    new[] { Length.FromMillimeters(600), Length.FromMillimeters(300) }),
                new StructuralParametricCrossSection(
                    Guid.NewGuid(),
                    "CS7",
                    mat4,
                    ProfileLibraryId.Box,
                    new[] { Length.FromMillimeters(500), Length.FromMillimeters(200), Length.FromMillimeters(25), Length.FromMillimeters(25), Length.FromMillimeters(15) }),
                new StructuralParametricCrossSection(
                    Guid.NewGuid(),
                    "CS8",
                    mat5,
                    ProfileLibraryId.Rectangle,
                    new[] { Length.FromMillimeters(550), Length.FromMillimeters(275), Length.FromMillimeters(25), Length.FromMillimeters(20), Length.FromMillimeters(15), Length.FromMillimeters(15) }),
                new StructuralParametricCrossSection(
                    Guid.NewGuid(),
                    "CS9",
                    mat4,
                    ProfileLibraryId.Rectangle,
                    new[] { Length.FromMillimeters(450), Length.FromMillimeters(300) }),
                new StructuralParametricCrossSection(
                    Guid.NewGuid(),
                    "CS10",
                    mat5,
                    ProfileLibraryId.Circle,
                    new[] { Length.FromMillimeters(25) }),
                new StructuralParametricCrossSection(
                    Guid.NewGuid(),
                    "CS11",
                    mat4,
                    ProfileLibraryId.Tube,
                    new[] { Length.FromMillimeters(150), Length.FromMillimeters(50) }),
                new StructuralParametricCrossSection(
                    Guid.NewGuid(),
                    "CS12",
                    mat5,
                    ProfileLibraryId.Box,
                    new[] { Length.FromMillimeters(625), Length.FromMillimeters(185), Length.FromMillimeters(45), Length.FromMillimeters(40) }),

                new StructuralParametricCrossSection(
                    Guid.NewGuid(),
                    "CS13",
                    mat8,
                    ProfileLibraryId.Pipe,
                    new[] { Length.FromMillimeters(250), Length.FromMillimeters(120), Length.FromMillimeters(10) }),
                new StructuralParametricCrossSection(
                    Guid.NewGuid(),
                    "CS14",
                    mat9,
                    ProfileLibraryId.ISection,
                    new[] { Length.FromMillimeters(280), Length.FromMillimeters(100), Length.FromMillimeters(5) }),
                new StructuralParametricCrossSection(
                    Guid.NewGuid(),
                    "CS15",
                    mat8,
                    ProfileLibraryId.Box,
                    new[] { Length.FromMillimeters(150), Length.FromMillimeters(45), Length.FromMillimeters(165), Length.FromMillimeters(40) }),
                new StructuralParametricCrossSection(
                    Guid.NewGuid(),
                    "CS16",
                    mat9,
                    ProfileLibraryId.Box,
                    new[] { Length.FromMillimeters(200), Length.FromMillimeters(40), Length.FromMillimeters(250), Length.FromMillimeters(50), Length.FromMillimeters(180), Length.FromMillimeters(60) }),
                new StructuralParametricCrossSection(
                    Guid.NewGuid(),
                    "CS17",
                    mat8,
                    ProfileLibraryId.Box,
                    new[] { Length.FromMillimeters(80), Length.FromMillimeters(150), Length.FromMillimeters(150), Length.FromMillimeters(80) }),
                new StructuralParametricCrossSection(
                    Guid.NewGuid(),
                    "CS18",
                    mat9,
                    ProfileLibraryId.Pipe,
                    new[] { Length.FromMillimeters(220), Length.FromMillimeters(280)  }),
                new StructuralParametricCrossSection(
                    Guid.NewGuid(),
                    "CS19",
                    mat6,
                    ProfileLibraryId.TSection,
                    new[] { Length.FromMillimeters(200), Length.FromMillimeters(100), Length.FromMillimeters(9), Length.FromMillimeters(6), Length.FromMillimeters(12) }),
                new StructuralParametricCrossSection(
                    Guid.NewGuid(),
                    "CS20",
                    mat7,
                    ProfileLibraryId.Rectangle,
                    new[] { Length.FromMillimeters(150), Length.FromMillimeters(8) }),
                new StructuralParametricCrossSection(
                    Guid.NewGuid(),
                    "CS21",
                    mat6,
                    ProfileLibraryId.ZSection,
                    new[] { Length.FromMillimeters(500), Length.FromMillimeters(300), Length.FromMillimeters(25), Length.FromMillimeters(25), Length.FromMillimeters(15) }),
                new StructuralParametricCrossSection(
                    Guid.NewGuid(),
                    "CS22",
                    mat7,
                    ProfileLibraryId.ColdFormedZee,
                    new[] { Length.FromMillimeters(50), Length.FromMillimeters(25), Length.FromMillimeters(4), Length.FromMillimeters(6), Length.FromMillimeters(3) }),
                new StructuralParametricCrossSection(
                    Guid.NewGuid(),
                    "CS23",
                    mat6,
                    ProfileLibraryId.Channel,
                    new[] { Length.FromMillimeters(120), Length.FromMillimeters(80), Length.FromMillimeters(6), Length.FromMillimeters(6), Length.FromMillimeters(3) }),
                new StructuralParametricCrossSection(
                    Guid.NewGuid(),
                    "CS24",
                    mat7,
                    ProfileLibraryId.Rectangle,
                    new[] { Length.FromMillimeters(30), Length.FromMillimeters(30)  }),
                new StructuralParametricCrossSection(
                    Guid.NewGuid(),
                    "CS25",
                    mat11,
                    ProfileLibraryId.Rectangle,
                    new[] { Length.FromMillimeters(450), Length.FromMillimeters(300)  })
            };
        }

        /// <summary>
        /// Builds catalogue-based sections, all using MAT4 and the hot-rolled I-section form.
        /// </summary>
        private IReadOnlyCollection<StructuralCrossSection> CreateManufacturedCrossSections(IReadOnlyDictionary<string, StructuralMaterial> materials)
        {
            // Each builder reads the dictionary itself, so this repeats the parametric builder's
            // lookup and returns the same entry. All four sections below share it. The parametric
            // builder runs first and already reads MAT4, so this line cannot be the first lookup
            // to fail.
            var mat4 = materials["MAT4"];

            // CS26, CS27 and CS28 differ only in name and Guid, and each points at catalogue
            // profile IPE180. CS282 starts the same way, then its object initializer sets
            // Definition after construction to a composite with one polygon. The corners are given
            // in centimetres, (20,20), (0,20), (0,0) and (20,0), listed counterclockwise. They
            // form a 20 by 20 cm square of area 400 cm². Elsewhere the values are in millimetres,
            // but UnitsNet Length keeps the unit with each value, so the mix is carried as is.
            return new StructuralCrossSection[]
            {
                new StructuralManufacturedCrossSection(Guid.NewGuid(), "CS26", mat4, "IPE180", FormCode.ISection, DescriptionId.EuropeanIBeam),
                new StructuralManufacturedCrossSection(Guid.NewGuid(), "CS27", mat4, "IPE180", FormCode.ISection, DescriptionId.EuropeanIBeam),
                new StructuralManufacturedCrossSection(Guid.NewGuid(), "CS28", mat4, "IPE180", FormCode.ISection, DescriptionId.EuropeanIBeam),
                new StructuralManufacturedCrossSection(Guid.NewGuid(), "CS282", mat4, "IPE180", FormCode.ISection, DescriptionId.EuropeanIBeam)
                {
                    Definition = new CompositeProfileDefinition(
                        "IPE180Custom", 
                        new[] {
                            new PolygonDefinition(
                                mat4, 
                                new[] {
                                    new Point2D(Length.FromCentimeters(20), Length.FromCentimeters(20)), 
                                    new Point2D(Length.Zero, Length.FromCentimeters(20)), 
                                    new Point2D(Length.Zero, Length.Zero), 
                                    new Point2D(Length.FromCentimeters(20), Length.Zero) 
                                })
                        })
                }
            };
        }

        /// <summary>
        /// Builds a section defined only by polygon geometry, with no library profile.
        /// </summary>
        private IReadOnlyCollection<StructuralCrossSection> CreateGeneralCrossSections(IReadOnlyDictionary<string, StructuralMaterial> materials)
        {
            // The section and its only polygon both take mat2, just as CS282 takes mat4 for both.
            var mat2 = materials["MAT2"];
            // CS29 has no library id and no catalogue name. Its shape comes only from the
            // composite "general1", which is the same 20 by 20 cm square with corners (20,20),
            // (0,20), (0,0) and (20,0) that CS282 uses. The general builder is concatenated last,
            // so CS29 ends the returned list even though by name it comes before CS30 and CS31.
            return new StructuralCrossSection[]
            {
                new StructuralGeneralCrossSection(
                    Guid.NewGuid(),
                    "CS29",
                    mat2,
                    new CompositeProfileDefinition("general1", new[] 
                        {
                            new PolygonDefinition(
                                mat2, 
                                new[] {
                                    new Point2D(Length.FromCentimeters(20), Length.FromCentimeters(20)), 
                                    new Point2D(Length.Zero, Length.FromCentimeters(20)), 
                                    new Point2D(Length.Zero, Length.Zero), 
                                    new Point2D(Length.FromCentimeters(20), Length.Zero) 
                                })
                        }))
                
            };
        }

        /// <summary>
        /// Builds sections that combine a parametric profile id with a catalogue name.
        /// </summary>
        private IReadOnlyCollection<StructuralCrossSection> CreateCompoundCrossSections(IReadOnlyDictionary<string, StructuralMaterial> materials)
        {
            // The parametric builder runs first and already reads MAT1. A model that gets past
            // that builder therefore also gets past this lookup, and the same holds for the MAT2
            // lookups in the general and combination builders.
            var mat1 = materials["MAT1"];

            // CS30 pairs the DoubleISection library id with the catalogue name HEA200 and six
            // values: 190, 200, 200, 10, 10 and 6.5 mm. The same six values appear in CS31. As
            // with the parametric sections, nothing here checks their count against the id.
            return new StructuralCrossSection[]
            {
                new StructuralCompoundCrossSection(Guid.NewGuid(), "CS30", mat1, ProfileLibraryId.DoubleISection, new Length[] { Length.FromMillimeters(190), Length.FromMillimeters(200), Length.FromMillimeters(200), Length.FromMillimeters(10), Length.FromMillimeters(10), Length.FromMillimeters(6.5)}, "HEA200")
            };
        }

        /// <summary>
        /// Builds sections that combine a catalogue name with explicit dimensions.
        /// </summary>
        private IReadOnlyCollection<StructuralCrossSection> CreateCombinationCrossSections(IReadOnlyDictionary<string, StructuralMaterial> materials)
        {
            // CS31 takes MAT2 while CS30 takes MAT1, so the two HEA200-based sections differ in
            // material as well as in section kind.
            var mat2 = materials["MAT2"];

            // CS31 names catalogue profile HEA200 with the ISection form and the
            // EuropeanWideFlangeBeam description, unlike the EuropeanIBeam of CS26 to CS282. It
            // then adds the same six lengths as CS30, from 190 mm down to 6.5 mm. It is the only
            // section in this class that carries both a form code and an explicit list of lengths,
            // since CS26 to CS282 carry a form code without one.
            return new StructuralCrossSection[]
            {
                new StructuralCombinationCrossSection(Guid.NewGuid(), "CS31", mat2, "HEA200", FormCode.ISection, DescriptionId.EuropeanWideFlangeBeam, new Length[] { Length.FromMillimeters(190), Length.FromMillimeters(200), Length.FromMillimeters(200), Length.FromMillimeters(10), Length.FromMillimeters(10), Length.FromMillimeters(6.5)})
            };
        }
    }
}
