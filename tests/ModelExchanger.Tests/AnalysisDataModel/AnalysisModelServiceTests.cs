/*
 * Tests of the analysis model service and of the length, area, coordinate system, comparison and
 * change services, each resolved from a scope built by the bootstrapper of the analysis data
 * model's assembly. Most tests take the items of a SmallModel, add them to a fresh AnalysisModel
 * through ModelOf, and then change the items or the model. They then check validation by error
 * code or field name, or check calculated quantities, transformed eccentricities, comparison keys
 * or change sets. xUnit creates a new instance of the class for every test, so each test gets its
 * own scope, and Dispose releases it.
 */
using System;
using System.Linq;
using GarveNor;
using GarveNor.Exceptions;
using GarveNor.FluentValidation;
using GarveNor.IOC;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Integration.Bootstrapper;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Curves;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.AnalysisDataModel.Subtypes.Load;
using UnitsNet;
using Xunit;

namespace ModelExchanger.Tests.AnalysisDataModel
{
    public class AnalysisModelServiceTests : IDisposable
    {
        private readonly IScopedServiceProvider scope = new BootstrapperOrchestrator().GetBootstrapper(typeof(AnalysisDataModelBootstrapper).Assembly).CreateThreadedScope();
        /// <summary>
        /// The service is resolved from the scope at each access instead of being kept in a field.
        /// </summary>
        private IAnalysisModelService Service => scope.GetService<IAnalysisModelService>();

        public void Dispose() => scope.Dispose();

        /// <summary>
        /// Every entry of the add result must have Value true, so a fixture that is refused fails
        /// here and not in a later assertion. Tests that expect a refusal call AddItemsToModel
        /// directly instead.
        /// </summary>
        private AnalysisModel ModelOf(SmallModel small)
        {
            var model = new AnalysisModel();
            Assert.All(Service.AddItemsToModel(model, small.Items), added => Assert.True(added.Value));
            return model;
        }

        /// <summary>
        /// Validation results are grouped per object, so the codes are flattened so that a test can
        /// look for a validator's code without knowing which object it was recorded on.
        /// </summary>
        private static string[] ErrorCodes(AnalysisModel model) =>
            model.ValidationResults.SelectMany(r => r.ValidationResults).Select(m => m.ErrorMessageCode).ToArray();

        [Fact]
        public void AValidModelValidatesWithoutErrors()
        {
            AnalysisModel model = ModelOf(new SmallModel());

            // EnforceModelValidity is called last, and the test fails if it throws on a model that
            // validated.
            Assert.True(Service.ValidateModel(model));
            Assert.Empty(model.Errors);
            model.EnforceModelValidity();
        }

        [Fact]
        public void DuplicateNameAndDuplicateIdAreRefused()
        {
            var small = new SmallModel();
            // The test expects the extra node's name, N1, to clash with a node already in the
            // items.
            small.Items.Add(SmallModel.Node("N1", 9d));
            var model = new AnalysisModel();

            // Only one refusal is required; the error code is read from the model, which keeps the
            // validation results of refused items.
            Assert.Contains(Service.AddItemsToModel(model, small.Items), added => !added.Value);
            Assert.Contains("UniqueNameValidator", ErrorCodes(model));
            // The validation failure is expected to arrive wrapped, with the ValidationException
            // as the inner exception.
            var exception = Assert.Throws<ModelExchangerException>(() => model.EnforceModelValidity());
            Assert.IsType<ValidationException>(exception.InnerException);

            AnalysisModel valid = ModelOf(new SmallModel());
            // The new connection reuses the id of a connection already in the model under a new
            // name, so only the id clash can trigger the refusal.
            Assert.False(Service.AddItemToModel(valid, new StructuralPointConnection(valid.OfType<StructuralPointConnection>().First().Id, "N9", Length.Zero, Length.Zero, Length.Zero)));
            Assert.Contains("UniqueIdValidator", ErrorCodes(valid));
        }

        [Fact]
        public void ReferencesMustBelongToTheModel()
        {
            var small = new SmallModel();
            // Without Start, the beam points at a node that is not in the model. The add result is
            // indexed by object id to single out the beam.
            small.Items.Remove(small.Start);
            var model = new AnalysisModel();

            Assert.False(Service.AddItemsToModel(model, small.Items)[small.Beam.Id]);
            Assert.Contains("ReferenceValidator", ErrorCodes(model));

            var complete = new SmallModel();
            AnalysisModel valid = ModelOf(complete);
            // Removing an object that is still referenced throws instead of leaving a dangling
            // reference.
            Assert.Throws<ModelExchangerException>(() => Service.RemoveItemFromModel(valid, complete.Start));
            // The beam is changed after it was added, to a cross-section of another SmallModel
            // that the model does not hold, and ValidateModel is expected to report the reference.
            complete.Beam.CrossSection = new SmallModel().CrossSection;
            Assert.False(Service.ValidateModel(valid));
            Assert.Contains("ReferenceValidator", ErrorCodes(valid));
        }

        [Fact]
        public void AnUpdatedObjectKeepsTheReferencesToIt()
        {
            var small = new SmallModel();
            AnalysisModel model = ModelOf(small);

            Assert.True(Service.Update(model, small.Beam));

            // The removal must still throw after the update, so whatever referred to the beam
            // before the update still refers to it.
            Assert.Throws<ModelExchangerException>(() => Service.RemoveItemFromModel(model, small.Beam));
        }

        [Fact]
        public void AbsolutePositionsAreRequiredWhenTheCoordinateDefinitionIsAbsolute()
        {
            var small = new SmallModel();
            var load = small.Items.OfType<StructuralCurveAction<CurveStructuralReferenceOnBeam>>().Single();
            AnalysisModel model = ModelOf(small);

            // The coordinate definition is switched after adding, so the missing absolute
            // positions are found only by ValidateModel, which must report both fields by name.
            load.CoordinateDefinition = CoordinateDefinition.Absolute;

            Assert.False(Service.ValidateModel(model));
            var fields = model.ValidationResults.SelectMany(r => r.ValidationResults).Select(m => m.FieldName).ToArray();
            Assert.Contains(nameof(load.StartPointAbsolute), fields);
            Assert.Contains(nameof(load.EndPointAbsolute), fields);
        }

        [Fact]
        public void LengthAndAreaAreCalculatedFromTheGeometry()
        {
            var small = new SmallModel();
            // A 4 m by 3 m rectangle at z = 0. Edge i runs from corner i to corner (i + 1) % 4, so
            // the last edge closes the loop back to corner 0, and the expected area is 4 × 3 = 12
            // m².
            var corners = new[] { (0d, 0d), (4d, 0d), (4d, 3d), (0d, 3d) }
                .Select((xy, i) => new StructuralPointConnection(Guid.NewGuid(), "S" + i, Length.FromMeters(xy.Item1), Length.FromMeters(xy.Item2), Length.Zero)).ToArray();
            var surface = new StructuralSurfaceMember(Guid.NewGuid(), "SM1",
                                                      Enumerable.Range(0, 4).Select(i => new Curve<StructuralPointConnection>(CurveGeometricalShape.Line, new[] { corners[i], corners[(i + 1) % 4] })).ToArray(),
                                                      small.Material, Length.FromMeters(0.2));
            small.Items.AddRange(corners);
            small.Items.Add(surface);
            AnalysisModel model = ModelOf(small);

            // The calculations run on a model that is already filled, and the results are read
            // back from the item objects themselves.
            scope.GetService<ILengthCalculationService>().CalculateLengths(model);
            scope.GetService<IAreaCalculationService>().CalculateAreas(model);

            // The 5 m expected for the beam follows from the SmallModel fixture's nodes; both
            // checks compare to 9 decimal places.
            Assert.Equal(5d, small.Beam.Length.Meters, 9);
            Assert.Equal(12d, surface.Area.SquareMeters, 9);
        }

        [Fact]
        public void APlanarShellWithTwoArcEdgesBecomesAPlate()
        {
            var small = new SmallModel();
            // Four points on the unit circle at z = 0. Arc 0→1→2 and arc 2→3→0 together close a
            // full circle made only of arcs.
            var nodes = new[] { (1d, 0d), (0d, 1d), (-1d, 0d), (0d, -1d) }
                .Select((xy, i) => new StructuralPointConnection(Guid.NewGuid(), "S" + i, Length.FromMeters(xy.Item1), Length.FromMeters(xy.Item2), Length.Zero)).ToArray();
            var disc = new StructuralSurfaceMember(Guid.NewGuid(), "SM1",
                                                   new[]
                                                   {
                                                       new Curve<StructuralPointConnection>(CurveGeometricalShape.Arc3P, new[] { nodes[0], nodes[1], nodes[2] }),
                                                       new Curve<StructuralPointConnection>(CurveGeometricalShape.Arc3P, new[] { nodes[2], nodes[3], nodes[0] })
                                                   },
                                                   small.Material, Length.FromMeters(0.2)) { Type = new FlexibleEnum<Member2DType>(Member2DType.Shell) };
            small.Items.AddRange(nodes);
            small.Items.Add(disc);

            AnalysisModel model = ModelOf(small);

            // The member is declared a Shell, and only adding it through ModelOf runs before this
            // check, so the type is expected to have become Plate during the add.
            Assert.Equal(Member2DType.Plate, disc.Type.Value);
            Assert.True(Service.ValidateModel(model));
        }

        [Fact]
        public void AShellWithArcEdgesApartIsValid()
        {
            var small = new SmallModel();
            // Two arcs, one bulging down through (2, -1) and one up through (2, 4), joined only by
            // the straight edges at x = 4 and x = 0. The arcs share no node with each other.
            var nodes = new[] { (0d, 0d), (2d, -1d), (4d, 0d), (4d, 3d), (2d, 4d), (0d, 3d) }
                .Select((xy, i) => new StructuralPointConnection(Guid.NewGuid(), "S" + i, Length.FromMeters(xy.Item1), Length.FromMeters(xy.Item2), Length.Zero)).ToArray();
            var shell = new StructuralSurfaceMember(Guid.NewGuid(), "SM1",
                                                    new[]
                                                    {
                                                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Arc3P, new[] { nodes[0], nodes[1], nodes[2] }),
                                                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line, new[] { nodes[2], nodes[3] }),
                                                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Arc3P, new[] { nodes[3], nodes[4], nodes[5] }),
                                                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line, new[] { nodes[5], nodes[0] })
                                                    },
                                                    small.Material, Length.FromMeters(0.2)) { Type = new FlexibleEnum<Member2DType>(Member2DType.Shell) };
            small.Items.AddRange(nodes);
            small.Items.Add(shell);

            AnalysisModel model = ModelOf(small);

            Assert.True(Service.ValidateModel(model));
        }

        [Fact]
        public void LocalCoordinateSystemTransformationRotatesAMembersEccentricities()
        {
            var small = new SmallModel();
            AnalysisModel model = ModelOf(small);
            // ModelInformation is added because the transformation stores the new system in
            // model.ModelInformation, which the first assertion reads.
            Service.AddItemToModel(model, new ModelInformation(Guid.NewGuid(), "MI"));
            small.Beam.AnalysisEccentricityYBegin = Length.FromMillimeters(10);
            small.Beam.AnalysisEccentricityZBegin = Length.FromMillimeters(20);

            // The expected result maps Y to Z and Z to minus Y: eccentricities (Y 10 mm, Z 20 mm)
            // become (Y 20 mm, Z -10 mm), checked to 6 decimal places.
            scope.GetService<IAnalysisModelLocalCoordinateSystemTransformationService>().Transform(model, LocalCoordinateSystem.XMinusRotatedByNinety);

            Assert.Equal(LocalCoordinateSystem.XMinusRotatedByNinety, model.ModelInformation.LocalCoordinateSystem);
            Assert.Equal(20d, small.Beam.AnalysisEccentricityYBegin.Millimeters, 6);
            Assert.Equal(-10d, small.Beam.AnalysisEccentricityZBegin.Millimeters, 6);
        }

        [Fact]
        public void ComparisonFindsNewDeletedAndUpdatedObjects()
        {
            var small = new SmallModel();
            AnalysisModel first = ModelOf(small);
            var second = new AnalysisModel();
            // The moved node keeps End's id and name but sits at x = 6 m, so it is the same object
            // in a new position.
            var moved = new StructuralPointConnection(small.End.Id, small.End.Name, Length.FromMeters(6), Length.Zero, Length.Zero);
            var added = SmallModel.Node("N4", 9d);
            // The second model lacks the beam, holds a new node, and reuses the same Material and
            // Start instances, which therefore must not count as updated.
            Service.AddItemsToModel(second, new IAnalysisObject[] { small.Material, small.Start, moved, added });

            var comparison = scope.GetService<IAnalysisModelComparisonService>().Compare(first, second, typeof(StructuralMaterial));

            Assert.Contains(added.Id, comparison.New.Keys);
            Assert.Contains(small.Beam.Id, comparison.Deleted.Keys);
            // Updated must hold exactly End's id, so the equal Start and Material instances are
            // not reported.
            Assert.Equal(new[] { small.End.Id }, comparison.Updated.Keys);
        }

        [Fact]
        public void ComparisonFindsAFreeSurfaceLoadWithAChangedValidity()
        {
            var small = new SmallModel();
            var loadCase = small.Items.OfType<StructuralLoadCase>().Single();
            var corners = new[] { (0d, 0d), (4d, 0d), (4d, 3d) }
                .Select((xy, i) => new Coordinate("C" + i, Length.FromMeters(xy.Item1), Length.FromMeters(xy.Item2), Length.Zero)).ToArray();
            var curves = Enumerable.Range(0, 3).Select(i => new Curve<Coordinate>(CurveGeometricalShape.Line, new[] { corners[i], corners[(i + 1) % 3] })).ToArray();
            // The outline uses plain Coordinates rather than model nodes, and the changed load
            // differs from the original only in Validity.
            var load = new StructuralSurfaceActionFree(Guid.NewGuid(), "SFF1", loadCase, curves, new StructuralSurfaceActionFreeLoadUniform(Pressure.FromKilonewtonsPerSquareMeter(-1)));
            var changed = new StructuralSurfaceActionFree(load.Id, "SFF1", loadCase, curves, new StructuralSurfaceActionFreeLoadUniform(Pressure.FromKilonewtonsPerSquareMeter(-1))) { Validity = Validity.Both };
            AnalysisModel first = ModelOf(small);
            Service.AddItemToModel(first, load);
            // Both models are filled from the same SmallModel items; only the free load differs
            // between them.
            AnalysisModel second = ModelOf(small);
            Service.AddItemToModel(second, changed);

            var comparison = scope.GetService<IAnalysisModelComparisonService>().Compare(first, second);

            Assert.Equal(new[] { load.Id }, comparison.Updated.Keys);
        }

        [Fact]
        public void ChangeUpdatesWithTheNewModelsObjects()
        {
            var small = new SmallModel();
            AnalysisModel actual = ModelOf(small);
            var second = new AnalysisModel();
            var moved = new StructuralPointConnection(small.End.Id, small.End.Name, Length.FromMeters(6), Length.Zero, Length.Zero);
            Service.AddItemsToModel(second, new IAnalysisObject[] { small.Start, moved });

            var change = scope.GetService<IAnalysisModelChangeService>().PrepareAnalysisModelForChange(actual, second);

            // The change set must carry the second model's instance of the moved node, not the
            // first model's object with the same id.
            Assert.Contains(moved, change.Update);
            Assert.DoesNotContain(small.End, change.Update);
        }
    }
}
