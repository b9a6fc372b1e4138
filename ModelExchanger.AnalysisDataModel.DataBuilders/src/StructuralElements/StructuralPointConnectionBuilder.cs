/*
 * Builds StructuralPointConnection nodes with X, Y and Z lengths and a collection of 0D results.
 * Any axis left unset is filled with a random value in CreateModel, and null results are replaced
 * by a single displacement result named after the node. CreateWithCoordinates is a shortcut that
 * runs Setup, WithXYZ and Build.
 */
using System;
using System.Collections.Generic;
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.DataBuilders.Results.ZeroD;
using ModelExchanger.AnalysisDataModel.Results.ZeroD;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements;

public class StructuralPointConnectionBuilder : BuilderBase<StructuralPointConnection, StructuralPointConnectionBuilder>
{
    private Length? _x;
    private Length? _y;
    private Length? _z;
    private IReadOnlyCollection<Result0DBase> _results;
    protected override string NamePrefix => "N";

    public static StructuralPointConnection CreateWithCoordinates(double x, double y, double z)
    {
        return Setup().WithXYZ(x, y, z).Build();
    }

    protected override StructuralPointConnection CreateModel()
    {
        // Only null triggers the default, so an empty collection passed to WithResults stays
        // empty; the default list is stored in _results, so later builds from the same builder
        // reuse it.
        if (_results == null)
        {
            _results = new List<Result0DBase>
            {
                DisplacementInNodes0DBuilder.CreateWithName(Name)
            };
        }

        // Each missing axis gets Random.NextDouble() times Random.Next(-1000, 1000) meters; for
        // example, 0.25 times -400 gives -100 m.
        return new StructuralPointConnection(
                   Id,
                   Name,
                   _x ?? Length.FromMeters(Random.NextDouble() * Random.Next(-1000, 1000)),
                   _y ?? Length.FromMeters(Random.NextDouble() * Random.Next(-1000, 1000)),
                   _z ?? Length.FromMeters(Random.NextDouble() * Random.Next(-1000, 1000)))
        { Results = _results };
    }

    /// <summary>
    /// The double values are read as meters.
    /// </summary>
    public StructuralPointConnectionBuilder WithXYZ(double x, double y, double z)
    {
        _x = Length.FromMeters(x);
        _y = Length.FromMeters(y);
        _z = Length.FromMeters(z);
        return this;
    }

    public StructuralPointConnectionBuilder WithXYZ(Length x, Length y, Length z)
    {
        _x = x;
        _y = y;
        _z = z;
        return this;
    }

    public StructuralPointConnectionBuilder WithResults(IReadOnlyCollection<Result0DBase> results)
    {
        _results = results;
        return this;
    }
}
