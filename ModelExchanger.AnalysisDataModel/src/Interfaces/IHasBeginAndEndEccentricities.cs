using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    /// <summary>
    /// Analysis and structural eccentricities in the local y and z directions at both ends of a
    /// member.
    /// </summary>
    public interface IHasBeginAndEndEccentricities
    {
        Length AnalysisEccentricityYBegin { get; set; }

        Length AnalysisEccentricityYEnd { get; set; }

        Length AnalysisEccentricityZBegin { get; set; }

        Length AnalysisEccentricityZEnd { get; set; }

        Length StructuralEccentricityYBegin { get; set; }

        Length StructuralEccentricityYEnd { get; set; }

        Length StructuralEccentricityZBegin { get; set; }

        Length StructuralEccentricityZEnd { get; set; }
    }
}
