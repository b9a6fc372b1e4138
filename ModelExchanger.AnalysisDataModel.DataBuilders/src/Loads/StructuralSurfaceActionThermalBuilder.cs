/*
 * Builds a thermal load on a surface member or on one of its regions, with a first temperature and
 * an optional second one. WithSurface clears the region and WithRegion takes the surface from the
 * region, so the later of the two calls decides both. CreateModel passes surface, region, load
 * case and value1 to the constructor, then sets Value2 and ParentId.
 */
namespace ModelExchanger.AnalysisDataModel.DataBuilders.Loads
{
    using System;

    using ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements;
    using ModelExchanger.AnalysisDataModel.Loads;
    using ModelExchanger.AnalysisDataModel.StructuralElements;

    using UnitsNet;

    using static GarveNor.CodeContracts.Guard;

    public sealed class StructuralSurfaceActionThermalBuilder : GarveNor.DataBuilders.BuilderBase<StructuralSurfaceActionThermal, StructuralSurfaceActionThermalBuilder>
    {
        protected override string NamePrefix => "LT";

        private StructuralSurfaceMember surface = StructuralSurfaceMemberBuilder.Create();

        /// <summary>
        /// Null until WithRegion is called; WithSurface resets it to null.
        /// </summary>
        private StructuralSurfaceMemberRegion region = null;

        private StructuralLoadCase loadCase = StructuralLoadCaseBuilder.Create();

        /// <summary>
        /// Defaults to 22 °C, with no second value.
        /// </summary>
        private Temperature value1 = Temperature.FromDegreesCelsius(22);

        private Temperature? value2 = null;

        private Guid? parentId = null;

        protected override StructuralSurfaceActionThermal CreateModel()
        {
            return new StructuralSurfaceActionThermal(Id, Name, surface, region, loadCase, value1)
            {
                Value2 = value2,
                ParentId = parentId,
            };
        }

        /// <summary>
        /// Sets the object that defines the surface where the Value is applied to. Note that this will set the region to null!
        /// </summary>
        /// <param name="surface">Surface reference.</param>
        /// <returns>Value.</returns>
        public StructuralSurfaceActionThermalBuilder WithSurface(StructuralSurfaceMember surface)
        {
            // The guard rejects a null surface before it is stored. The region is then dropped
            // because it may belong to a different surface.
            this.surface = surface.IsNotNull(nameof(surface));
            this.region = null;
            return this;
        }

        /// <summary>
        /// Sets the surface region on the surface. Note that this will also update the surface.
        /// </summary>
        /// <param name="region">Surface region reference.</param>
        /// <returns>Value.</returns>
        public StructuralSurfaceActionThermalBuilder WithRegion(StructuralSurfaceMemberRegion region)
        {
            // There is no guard here: a null region throws NullReferenceException when Member2D is
            // read.
            this.region = region;
            this.surface = region.Member2D;
            return this;
        }

        public StructuralSurfaceActionThermalBuilder WithLoadCase(StructuralLoadCase loadCase)
        {
            this.loadCase = loadCase.IsNotNull(nameof(loadCase));
            return this;
        }

        public StructuralSurfaceActionThermalBuilder WithValue(Temperature value1, Temperature? value2)
        {
            this.value1 = value1;
            // value2 has no default argument, so callers pass null explicitly to clear it.
            this.value2 = value2;
            return this;
        }

        public StructuralSurfaceActionThermalBuilder WithParentId(Guid? value)
        {
            this.parentId = value;
            return this;
        }
    }
}
