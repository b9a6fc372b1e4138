using ModelExchanger.BimPlus.Drawings.Contracts;
using ModelExchanger.BimPlus.Drawings.Contracts.Basic;
using ModelExchanger.BimPlus.Drawings.Contracts.StructuralElements;

using GarveNor.CodeContracts;

using Infrastructure.Geometry;

#pragma warning disable S1200
// ReSharper disable once CheckNamespace
namespace ModelExchanger.BimPlus.Drawings.Implementation.StructuralElements
#pragma warning restore S1200
{
    /// <summary>
    /// The structural point support drawing.
    /// </summary>
    public class StructuralPointSupportDrawing : IDrawing<StructuralPointSupportDrawingParameters>
    {
        /// <summary>
        /// The global drawing parameters.
        /// </summary>
        private readonly IGlobalDrawingParameters _globalDrawingParameters;

        /// <summary>
        /// The support drawing.
        /// </summary>
        private readonly IDrawing<SupportDrawingParameters> _supportDrawing;

        /// <summary>
        /// Initializes a new instance of the <see cref="StructuralPointSupportDrawing"/> class.
        /// </summary>
        /// <param name="globalDrawingParameters">The global drawing parameters.</param>
        /// <param name="supportDrawing">The support drawing.</param>
        public StructuralPointSupportDrawing(
            IGlobalDrawingParameters globalDrawingParameters,
            IDrawing<SupportDrawingParameters> supportDrawing)
        {
            // Both dependencies are checked before either field is assigned, so a null argument
            // fails construction before any state is set.
            supportDrawing.IsNotNull();
            globalDrawingParameters.IsNotNull();

            _globalDrawingParameters = globalDrawingParameters;
            _supportDrawing = supportDrawing;
        }

        /// <summary>
        /// Draws the specified parameters.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns>A <see cref="Polyeder"/>.</returns>
        public Polyeder Draw(StructuralPointSupportDrawingParameters parameters)
        {
            // A null parameter set fails here, before a polyeder is created.
            parameters.IsNotNull();

            // The support is drawn into this polyeder in the colour of the parameters and then
            // returned to the caller.
            var result = new Polyeder(parameters.Color);

            // The coordinate system is built from the origin alone, so the support is drawn in an
            // axis-aligned frame at that point.
            var coordinateSystem = new CoordinateSystem(parameters.Origin);

            // All six translation and rotation settings are handed to the shared support drawing,
            // which adds its geometry to the result.
            var supportDrawingParameters = new SupportDrawingParameters(
                result,
                coordinateSystem,
                parameters.TranslationX,
                parameters.RotationX,
                parameters.TranslationY,
                parameters.RotationY,
                parameters.TranslationZ,
                parameters.RotationZ);
            _supportDrawing.Draw(supportDrawingParameters);

            return result;
        }
    }
}
