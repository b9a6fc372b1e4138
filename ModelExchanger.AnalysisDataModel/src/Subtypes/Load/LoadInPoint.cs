/*
 * Places a pressure at a coordinate of this model; the double overload reads its number as newtons
 * per square metre, so 5000 becomes 5 kN/m².
 */
using ModelExchanger.Shared.Models.Loads;
using ModelExchanger.AnalysisDataModel.Extensions;
using UnitsNet;
using JetBrains.Annotations;

namespace ModelExchanger.AnalysisDataModel.Subtypes.Load
{
    public sealed class LoadInPoint : LoadInPointShared<Coordinate>
    {
        [UsedImplicitly]
        private LoadInPoint()
        {
        }

        public LoadInPoint(Coordinate coordinate, Pressure pressure)
            : base(coordinate, pressure)
        {
        }

        public LoadInPoint(Coordinate coordinate, double pressure)
            : base(coordinate, Pressure.FromNewtonsPerSquareMeter(pressure))
        {
        }
    }
}
