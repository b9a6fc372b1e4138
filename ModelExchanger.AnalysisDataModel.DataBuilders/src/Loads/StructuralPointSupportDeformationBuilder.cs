/*
 * Builds a prescribed deformation of a point support in a load case, either a translation (Length)
 * or a rotation (Angle) along one direction. The two As... methods each set one form and clear the
 * other. The last of them called decides which constructor CreateModel uses.
 */
using GarveNor.DataBuilders;
using GarveNor.Exceptions;

using ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralElements;

using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.Loads
{
    public sealed class StructuralPointSupportDeformationBuilder : BuilderBase<StructuralPointSupportDeformation, StructuralPointSupportDeformationBuilder>
    {
        private StructuralLoadCase loadCase = BuilderBase<StructuralLoadCase, StructuralLoadCaseBuilder>.Create();
        /// <summary>
        /// The load case and the support default to fresh objects from their own builders, so Build
        /// needs no other calls.
        /// </summary>
        private StructuralPointSupport pointSupport = BuilderBase<StructuralPointSupport, StructuralPointSupportBuilder>.Create();

        private DeformationDirection direction = DeformationDirection.Y;

        /// <summary>
        /// With no As... call, the builder produces a -10 mm translation along Y, and rotation
        /// starts unset.
        /// </summary>
        private Length? translation = Length.FromMillimeters(-10);
        private Angle? rotation;

        protected override string NamePrefix => "RS";

        protected override StructuralPointSupportDeformation CreateModel()
        {
            // Translation is checked first, so it would win if both were set; the As... methods
            // keep only one of them set.
            if (translation.HasValue)
            {
                return new StructuralPointSupportDeformation(Id, Name, loadCase, pointSupport, direction, translation.Value);
            }

            if (rotation.HasValue)
            {
                return new StructuralPointSupportDeformation(Id, Name, loadCase, pointSupport, direction, rotation.Value);
            }

            // Reached only when neither a translation nor a rotation is set.
            throw new ModelExchangerException("Either a translation or a rotation must be set");
        }

        public StructuralPointSupportDeformationBuilder WithLoadCase(StructuralLoadCase value)
        {
            loadCase = value;
            return this;
        }

        public StructuralPointSupportDeformationBuilder WithPointSupport(StructuralPointSupport value)
        {
            pointSupport = value;
            return this;
        }

        public StructuralPointSupportDeformationBuilder AsTranslationDeformation(DeformationDirection direction, Length value)
        {
            this.direction = direction;
            translation = value;
            rotation = null;
            return this;
        }

        public StructuralPointSupportDeformationBuilder AsRotationDeformation(DeformationDirection direction, Angle value)
        {
            this.direction = direction;
            rotation = value;
            translation = null;
            return this;
        }
    }
}
