/*
 * Fills an analysis model with twenty-nine structural cross-sections named CS1 to CS29, each made
 * by the same fluent builder chain and passed to the service to be added. Every chain starts from
 * BuilderBase<StructuralCrossSection, StructuralCrossSectionBuilder>.Setup(), sets a name, and
 * sets a material found by name in the same model. It then picks one of three geometry forms: a
 * parametric library profile with lengths, a manufactured profile given by designation, form code
 * and description, or a general composite polygon. It calls Build before AddItemToModel. Each
 * material lookup reads from the model being filled, so the materials named here have to be
 * findable there when this method runs.
 */
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.AnalysisDataModel.DataBuilders.Libraries;
using ModelExchanger.AnalysisDataModel.DataBuilders.SubTypes.CrossSectionShape;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.Subtypes.CrossSectionShape;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.Integration
{
    public static partial class HouseBuilder
    {
        /// <summary>
        /// Builds each section and adds it straight away, one statement per section, so sections
        /// enter the model in the order CS1 through CS29. The method returns nothing. Later code
        /// that looks a section up finds it in the model by the name given here. Each name appears
        /// once, and adding another section means copying one statement with a new name.
        /// </summary>
        private static void CreateCrossSections(IAnalysisModelService service, AnalysisModel model)
        {
            // The first section pairs a Rectangle library profile with two lengths, 250 mm then
            // 200 mm. Length.FromMillimeters keeps the unit with the value, so the builder gets
            // quantities with units, not bare numbers.
            service.AddItemToModel(model, BuilderBase<StructuralCrossSection, StructuralCrossSectionBuilder>.Setup()
                .WithName("CS1")
                .WithMaterial(model.GetMaterial("MAT1"))
                .AsParametric(ProfileLibraryId.Rectangle, Length.FromMillimeters(250), Length.FromMillimeters(200))
                .Build());

            // Box profiles here take different numbers of lengths: this one and CS7 and CS16 pass
            // six, while CS3, CS12, CS15 and CS17 pass four. The parametric call therefore takes a
            // variable argument list whose meaning depends on the chosen ProfileLibraryId. Keep
            // the count and order as written when editing.
            service.AddItemToModel(model, BuilderBase<StructuralCrossSection, StructuralCrossSectionBuilder>.Setup()
                .WithName("CS2")
                .WithMaterial(model.GetMaterial("MAT2"))
                .AsParametric(ProfileLibraryId.Box, Length.FromMillimeters(1000), Length.FromMillimeters(350),
                Length.FromMillimeters(250), Length.FromMillimeters(150), Length.FromMillimeters(150), Length.FromMillimeters(100))
                .Build());

            // MAT3 is used here and again by CS6, so one material object from the model is shared
            // by several sections rather than created per section.
            service.AddItemToModel(model, BuilderBase<StructuralCrossSection, StructuralCrossSectionBuilder>.Setup()
                .WithName("CS3")
                .WithMaterial(model.GetMaterial("MAT3"))
                .AsParametric(ProfileLibraryId.Box, Length.FromMillimeters(550), Length.FromMillimeters(350), Length.FromMillimeters(100), Length.FromMillimeters(120))
                .Build());

            // The USection profile takes four lengths, given in millimetres like every parametric
            // section in this method.
            service.AddItemToModel(model, BuilderBase<StructuralCrossSection, StructuralCrossSectionBuilder>.Setup()
                .WithName("CS4")
                .WithMaterial(model.GetMaterial("MAT1"))
                .AsParametric(ProfileLibraryId.USection, Length.FromMillimeters(450), Length.FromMillimeters(250), Length.FromMillimeters(80), Length.FromMillimeters(85))
                .Build());

            // A Circle needs only one length, the smallest argument list in this method. CS10 uses
            // the same profile with 25 mm.
            service.AddItemToModel(model, BuilderBase<StructuralCrossSection, StructuralCrossSectionBuilder>.Setup()
                .WithName("CS5")
                .WithMaterial(model.GetMaterial("MAT2"))
                .AsParametric(ProfileLibraryId.Circle, Length.FromMillimeters(350))
                .Build());

            service.AddItemToModel(model, BuilderBase<StructuralCrossSection, StructuralCrossSectionBuilder>.Setup()
                .WithName("CS6")
                .WithMaterial(model.GetMaterial("MAT3"))
                .AsParametric(ProfileLibraryId.Tube, Length.FromMillimeters(600), Length.FromMillimeters(300))
                .Build());

            // MAT4 is used for CS7, CS9, CS11 and all three manufactured sections CS26 to CS28,
            // more sections than any other material name here.
            service.AddItemToModel(model, BuilderBase<StructuralCrossSection, StructuralCrossSectionBuilder>.Setup()
                .WithName("CS7")
                .WithMaterial(model.GetMaterial("MAT4"))
                .AsParametric(ProfileLibraryId.Box, Length.FromMillimeters(500), Length.FromMillimeters(200), Length.FromMillimeters(200),
                Length.FromMillimeters(25), Length.FromMillimeters(25), Length.FromMillimeters(15))
                .Build());

            // Rectangle is used with two lengths elsewhere (CS1, CS9, CS20, CS24, CS25), but here
            // it gets six. The number of lengths is not fixed by the profile id alone.
            service.AddItemToModel(model, BuilderBase<StructuralCrossSection, StructuralCrossSectionBuilder>.Setup()
                .WithName("CS8")
                .WithMaterial(model.GetMaterial("MAT5"))
                .AsParametric(ProfileLibraryId.Rectangle, Length.FromMillimeters(550), Length.FromMillimeters(275), Length.FromMillimeters(25),
                Length.FromMillimeters(20), Length.FromMillimeters(15), Length.FromMillimeters(15))
                .Build());

            service.AddItemToModel(model, BuilderBase<StructuralCrossSection, StructuralCrossSectionBuilder>.Setup()
                .WithName("CS9")
                .WithMaterial(model.GetMaterial("MAT4"))
                .AsParametric(ProfileLibraryId.Rectangle, Length.FromMillimeters(450), Length.FromMillimeters(300))
                .Build());

            service.AddItemToModel(model, BuilderBase<StructuralCrossSection, StructuralCrossSectionBuilder>.Setup()
                .WithName("CS10")
                .WithMaterial(model.GetMaterial("MAT5"))
                .AsParametric(ProfileLibraryId.Circle, Length.FromMillimeters(25))
                .Build());

            service.AddItemToModel(model, BuilderBase<StructuralCrossSection, StructuralCrossSectionBuilder>.Setup()
                .WithName("CS11")
                .WithMaterial(model.GetMaterial("MAT4"))
                .AsParametric(ProfileLibraryId.Tube, Length.FromMillimeters(150), Length.FromMillimeters(50))
                .Build());

            // This is the second Box with four lengths: 625, 185, 45 and 40 mm in that order.
            service.AddItemToModel(model, BuilderBase<StructuralCrossSection, StructuralCrossSectionBuilder>.Setup()
                .WithName("CS12")
                .WithMaterial(model.GetMaterial("MAT5"))
                .AsParametric(ProfileLibraryId.Box, Length.FromMillimeters(625), Length.FromMillimeters(185), Length.FromMillimeters(45),
                Length.FromMillimeters(40))
                .Build());

            // Pipe is given three lengths here (250, 120, 10 mm) and two for CS18 (220, 280 mm),
            // another profile whose argument count varies between uses.
            service.AddItemToModel(model, BuilderBase<StructuralCrossSection, StructuralCrossSectionBuilder>.Setup()
                .WithName("CS13")
                .WithMaterial(model.GetMaterial("MAT8"))
                .AsParametric(ProfileLibraryId.Pipe, Length.FromMillimeters(250), Length.FromMillimeters(120), Length.FromMillimeters(10))
                .Build());

            // The ISection profile takes three lengths: 280, 100 and 5 mm.
            service.AddItemToModel(model, BuilderBase<StructuralCrossSection, StructuralCrossSectionBuilder>.Setup()
                .WithName("CS14")
                .WithMaterial(model.GetMaterial("MAT9"))
                .AsParametric(ProfileLibraryId.ISection,
                Length.FromMillimeters(280), Length.FromMillimeters(100), Length.FromMillimeters(5))
                .Build());

            service.AddItemToModel(model, BuilderBase<StructuralCrossSection, StructuralCrossSectionBuilder>.Setup()
                .WithName("CS15")
                .WithMaterial(model.GetMaterial("MAT8"))
                .AsParametric(ProfileLibraryId.Box,
                Length.FromMillimeters(150), Length.FromMillimeters(45), Length.FromMillimeters(165), Length.FromMillimeters(40))
                .Build());

            service.AddItemToModel(model, BuilderBase<StructuralCrossSection, StructuralCrossSectionBuilder>.Setup()
                .WithName("CS16")
                .WithMaterial(model.GetMaterial("MAT9"))
                .AsParametric(ProfileLibraryId.Box, Length.FromMillimeters(200), Length.FromMillimeters(40),
                Length.FromMillimeters(250), Length.FromMillimeters(50), Length.FromMillimeters(180), Length.FromMillimeters(60))
                .Build());

            service.AddItemToModel(model, BuilderBase<StructuralCrossSection, StructuralCrossSectionBuilder>.Setup()
                .WithName("CS17")
                .WithMaterial(model.GetMaterial("MAT8"))
                .AsParametric(ProfileLibraryId.Box, Length.FromMillimeters(80), Length.FromMillimeters(150),
                Length.FromMillimeters(150), Length.FromMillimeters(80))
                .Build());

            // MAT8 and MAT9 alternate across CS13 to CS18, each shared by three sections.
            service.AddItemToModel(model, BuilderBase<StructuralCrossSection, StructuralCrossSectionBuilder>.Setup()
                .WithName("CS18")
                .WithMaterial(model.GetMaterial("MAT9"))
                .AsParametric(ProfileLibraryId.Pipe, Length.FromMillimeters(220), Length.FromMillimeters(280))
                .Build());

            // TSection, like ZSection, ColdFormedZee and Channel below, passes five lengths. These
            // sections switch to materials MAT6 and MAT7 in turn.
            service.AddItemToModel(model, BuilderBase<StructuralCrossSection, StructuralCrossSectionBuilder>.Setup()
                .WithName("CS19")
                .WithMaterial(model.GetMaterial("MAT6"))
                .AsParametric(ProfileLibraryId.TSection, Length.FromMillimeters(200), Length.FromMillimeters(100),
                Length.FromMillimeters(9), Length.FromMillimeters(6), Length.FromMillimeters(12))
                .Build());

            // This is a two-length Rectangle of 150 by 8 mm, using MAT7.
            service.AddItemToModel(model, BuilderBase<StructuralCrossSection, StructuralCrossSectionBuilder>.Setup()
                .WithName("CS20")
                .WithMaterial(model.GetMaterial("MAT7"))
                .AsParametric(ProfileLibraryId.Rectangle, Length.FromMillimeters(150), Length.FromMillimeters(8))
                .Build());

            service.AddItemToModel(model, BuilderBase<StructuralCrossSection, StructuralCrossSectionBuilder>.Setup()
                .WithName("CS21")
                .WithMaterial(model.GetMaterial("MAT6"))
                .AsParametric(ProfileLibraryId.ZSection, Length.FromMillimeters(500), Length.FromMillimeters(300),
                Length.FromMillimeters(25), Length.FromMillimeters(25), Length.FromMillimeters(15))
                .Build());

            // This ColdFormedZee section has the smallest lengths in the method, 50 down to 3 mm.
            service.AddItemToModel(model, BuilderBase<StructuralCrossSection, StructuralCrossSectionBuilder>.Setup()
                .WithName("CS22")
                .WithMaterial(model.GetMaterial("MAT7"))
                .AsParametric(ProfileLibraryId.ColdFormedZee, Length.FromMillimeters(50), Length.FromMillimeters(25), Length.FromMillimeters(4),
                Length.FromMillimeters(6), Length.FromMillimeters(3))
                .Build());

            service.AddItemToModel(model, BuilderBase<StructuralCrossSection, StructuralCrossSectionBuilder>.Setup()
                .WithName("CS23")
                .WithMaterial(model.GetMaterial("MAT6"))
                .AsParametric(ProfileLibraryId.Channel, Length.FromMillimeters(120), Length.FromMillimeters(80),
                Length.FromMillimeters(6), Length.FromMillimeters(6), Length.FromMillimeters(3))
                .Build());

            service.AddItemToModel(model, BuilderBase<StructuralCrossSection, StructuralCrossSectionBuilder>.Setup()
                .WithName("CS24")
                .WithMaterial(model.GetMaterial("MAT7"))
                .AsParametric(ProfileLibraryId.Rectangle, Length.FromMillimeters(30), Length.FromMillimeters(30))
                .Build());

            // CS25 repeats the 450 by 300 mm Rectangle of CS9 but uses MAT11 instead of MAT4. Two
            // sections can share geometry and differ only in material.
            service.AddItemToModel(model, BuilderBase<StructuralCrossSection, StructuralCrossSectionBuilder>.Setup()
                .WithName("CS25")
                .WithMaterial(model.GetMaterial("MAT11"))
                .AsParametric(ProfileLibraryId.Rectangle, Length.FromMillimeters(450), Length.FromMillimeters(300))
                .Build());

            // Manufactured sections give no lengths. They name a profile by the designation string
            // "IPE180" with FormCode.ISection and DescriptionId.EuropeanIBeam, and any dimensions
            // come from however the builder resolves that designation.
            service.AddItemToModel(model, BuilderBase<StructuralCrossSection, StructuralCrossSectionBuilder>.Setup()
                .WithName("CS26")
                .WithMaterial(model.GetMaterial("MAT4"))
                .AsManufactured("IPE180", FormCode.ISection, DescriptionId.EuropeanIBeam)
                .Build());

            // CS27 matches CS26 in material, designation, form code and description, and differs
            // only in name. Each one is still built and added as its own StructuralCrossSection.
            service.AddItemToModel(model, BuilderBase<StructuralCrossSection, StructuralCrossSectionBuilder>.Setup()
                .WithName("CS27")
                .WithMaterial(model.GetMaterial("MAT4"))
                .AsManufactured("IPE180", FormCode.ISection, DescriptionId.EuropeanIBeam)
                .Build());

            service.AddItemToModel(model, BuilderBase<StructuralCrossSection, StructuralCrossSectionBuilder>.Setup()
                .WithName("CS28")
                .WithMaterial(model.GetMaterial("MAT4"))
                .AsManufactured("IPE180", FormCode.ISection, DescriptionId.EuropeanIBeam)
                .Build());

            // The general form wraps a CompositeProfileDefinition named "general1" that holds one
            // PolygonDefinition. Its four points, given in centimetres, trace (20,20), (0,20),
            // (0,0), (20,0), a 20 cm by 20 cm square in that order. The polygon carries its own
            // material, MAT2, the same as the section's, and its name is also "MAT2". The inner
            // definitions are built first, from the innermost outward, and only then is the
            // section built and added.
            service.AddItemToModel(model, BuilderBase<StructuralCrossSection, StructuralCrossSectionBuilder>.Setup()
                .WithName("CS29")
                .WithMaterial(model.GetMaterial("MAT2"))
                .AsGeneral(BuilderBase<CompositeProfileDefinition, CompositeProfileDefinitionBuilder>.Setup()
                    .WithName("general1")
                    .WithPolygonDefinitions(new[] { BuilderBase<PolygonDefinition, PolygonDefinitionBuilder>.Setup()
                        .WithMaterial(model.GetMaterial("MAT2"))
                        .WithName("MAT2")
                        .WithPoints(new[] { new Point2D(Length.FromCentimeters(20), Length.FromCentimeters(20)),
                            new Point2D(Length.FromCentimeters(0), Length.FromCentimeters(20)),
                            new Point2D(Length.FromCentimeters(0), Length.FromCentimeters(0)),
                            new Point2D(Length.FromCentimeters(20), Length.FromCentimeters(0)) })
                        .Build() })
                    .Build())
                .Build());
        }
    }
}
