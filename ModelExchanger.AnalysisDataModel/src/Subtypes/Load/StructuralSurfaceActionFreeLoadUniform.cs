/*
 * Free surface load with one pressure over the whole surface. The double constructor reads its
 * number as newtons per square metre, and the interface exposes the base's Distribution.
 */
using GarveNor.CodeContracts;
using ModelExchanger.Shared.Models.Loads;
using ModelExchanger.Shared.Models.Enums;
using UnitsNet;
using UnitsNet.Units;
using JetBrains.Annotations;

namespace ModelExchanger.AnalysisDataModel.Subtypes.Load
{
    public sealed class StructuralSurfaceActionFreeLoadUniform : StructuralSurfaceActionFreeLoadSharedUniform<Coordinate>, IStructuralSurfaceActionFreeLoad
    {
        [UsedImplicitly]
        private StructuralSurfaceActionFreeLoadUniform()
        {
        }

        public StructuralSurfaceActionFreeLoadUniform(Pressure loadUniform) : base(loadUniform)
        {
        }

        /// <summary>
        /// A value of 2000 becomes 2 when read through GetLoadValue in kN/m².
        /// </summary>
        public StructuralSurfaceActionFreeLoadUniform(double loadUniform) : base(new Pressure(loadUniform, PressureUnit.NewtonPerSquareMeter))
        {
        }

        SurfaceDistribution IStructuralSurfaceActionFreeLoad.Distribution => base.Distribution;
    }
}
