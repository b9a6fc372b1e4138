/*
 * Builds a StructuralStorey whose height defaults to 2.5 m; it can be set either as a Length or as
 * a double.
 */
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements;

public sealed class StructuralStoreyBuilder : BuilderBase<StructuralStorey, StructuralStoreyBuilder>
{
    private Length height = Length.FromMeters(2.5);

    protected override string NamePrefix => "FL";

    protected override StructuralStorey CreateModel()
    {
        return new StructuralStorey(
            Id,
            Name,
            height);
    }

    public StructuralStoreyBuilder WithHeight(Length height)
    {
        this.height = height;
        return this;
    }

    /// <summary>
    /// The double is read as meters, so WithHeight(3) equals WithHeight(Length.FromMeters(3)).
    /// </summary>
    public StructuralStoreyBuilder WithHeight(double heightInMeters)
    {
        height = Length.FromMeters(heightInMeters);
        return this;
    }
}
