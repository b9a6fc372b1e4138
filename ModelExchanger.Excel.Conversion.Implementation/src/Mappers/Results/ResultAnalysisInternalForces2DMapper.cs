/*
 * Converts one row of 2D internal-force results on a surface member between the Excel model and
 * the analysis model. MapToAdm calls InitResult2D to construct the result with its resolved
 * surface member, edge, load case or combination and position values, and AssignResult2DProperties
 * then copies the eight force and moment values onto it. MapToExcel always writes ResultOn as a 2D
 * member and derives ResultFor from whether LoadCase is null. Edge and Index are one-based in the
 * sheet and zero-based in the analysis model.
 */
using GarveNor.CodeContracts;
using GarveNor.Exceptions;
using GarveNor.Mappers;
using ModelExchanger.AnalysisDataModel.Results;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using SAF.DataAccess.Contracts.Results;
using ModelExchanger.Excel.DataAccess.Models.Results;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Results
{
    public sealed class ResultAnalysisInternalForces2DMapper : 
        ObjectMapperForTypeBase<ResultAnalysis2DInternalForces, ExcelResultInternalForce2D>
    {
        /// <summary>
        /// Looks up analysis objects by the names given in the sheet, and is used only while
        /// constructing a result.
        /// </summary>
        private readonly IReferenceDictionary referenceDictionary;

        public ResultAnalysisInternalForces2DMapper(IReferenceDictionary referenceDictionary)
        {
            this.referenceDictionary = referenceDictionary;
        }

        /// <summary>
        /// The order matters: references and positions can only be given through the constructor,
        /// so InitResult2D has to run before the values are assigned.
        /// </summary>
        public override ResultAnalysis2DInternalForces MapToAdm(ExcelResultInternalForce2D excelObject)
        {
            ResultAnalysis2DInternalForces result2D = InitResult2D(excelObject);

            AssignResult2DProperties(result2D, excelObject);

            return result2D;
        }

        public override ExcelResultInternalForce2D MapToExcel(ResultAnalysis2DInternalForces analysisObject)
        {
            // Edge and Index each gain one, so zero-based edge 0 is written as 1. A null LoadCase
            // selects LoadCombination and leaves the LoadCase column null.
            return new ExcelResultInternalForce2D
            {
                ResultOn = ExcelResultOn.ResultOnMember2D,
                Member2D = analysisObject.Member2D.Name,
                Edge = analysisObject.Edge + 1,
                ResultFor = analysisObject.LoadCase == null ? ExcelResultFor.LoadCombination : ExcelResultFor.LoadCase,
                LoadCase = analysisObject.LoadCase?.Name,
                LoadCombination = analysisObject.LoadCombination?.Name,
                CombinationKey = analysisObject.CombinationKey,
                Section = analysisObject.Section,
                Index = analysisObject.Index + 1,
                Mx = analysisObject.Mx,
                My = analysisObject.My,
                Mxy = analysisObject.Mxy,
                Vx = analysisObject.Vx,
                Vy = analysisObject.Vy,
                Nx = analysisObject.Nx,
                Ny = analysisObject.Ny,
                Nxy = analysisObject.Nxy

            };
        }

        /// <summary>
        /// Index, Edge and Section are all required, and Index and Edge are reduced by one, so
        /// sheet edge 2 becomes edge 1. Only ResultOnMember2D is accepted, and within it only
        /// LoadCase or LoadCombination, so anything else ends in ModelExchangerException.
        /// </summary>
        private ResultAnalysis2DInternalForces InitResult2D(ExcelResultInternalForce2D excelObject)
        {
            int section = excelObject.Index.IsNotNull(nameof(excelObject.Index)).Value - 1;
            int edge = excelObject.Edge.IsNotNull(nameof(excelObject.Edge)).Value - 1;
            var index = excelObject.Section.IsNotNull(nameof(excelObject.Section)).Value;

            if (excelObject.ResultOn == ExcelResultOn.ResultOnMember2D)
            {
                if (excelObject.ResultFor == ExcelResultFor.LoadCase)
                    return new ResultAnalysis2DInternalForces(
                        referenceDictionary.GetReferenceObject<StructuralSurfaceMember>(excelObject.Member2D),
                        edge,
                        referenceDictionary.GetReferenceObject<AnalysisDataModel.Loads.StructuralLoadCase>(excelObject.LoadCase),
                        section, 
                        index);
                if (excelObject.ResultFor == ExcelResultFor.LoadCombination)
                    return new ResultAnalysis2DInternalForces(
                        referenceDictionary.GetReferenceObject<StructuralSurfaceMember>(excelObject.Member2D),
                        edge,
                        referenceDictionary.GetReferenceObject<AnalysisDataModel.Loads.StructuralLoadCombination>(excelObject.LoadCombination),
                        section,
                        index);

                throw new ModelExchangerException("Invalid ResultAnalysis1DInternalForces specification: ResultFor is invalid");
            }

            throw new ModelExchangerException("Invalid ResultAnalysis1DInternalForces specification: ResultOn is invalid");

        }

        /// <summary>
        /// Each of the eight values is checked with IsNotNull under its own property name before
        /// Value is read, and CombinationKey is copied unchecked.
        /// </summary>
        private void AssignResult2DProperties(ResultAnalysis2DInternalForces result, ExcelResultInternalForce2D excelObject)
        {
            result.CombinationKey = excelObject.CombinationKey;
            result.Mx = excelObject.Mx.IsNotNull(nameof(excelObject.Mx)).Value;
            result.My = excelObject.My.IsNotNull(nameof(excelObject.My)).Value;
            result.Mxy = excelObject.Mxy.IsNotNull(nameof(excelObject.Mxy)).Value;
            result.Vx = excelObject.Vx.IsNotNull(nameof(excelObject.Vx)).Value;
            result.Vy = excelObject.Vy.IsNotNull(nameof(excelObject.Vy)).Value;
            result.Nx = excelObject.Nx.IsNotNull(nameof(excelObject.Nx)).Value;
            result.Ny = excelObject.Ny.IsNotNull(nameof(excelObject.Ny)).Value;
            result.Nxy = excelObject.Nxy.IsNotNull(nameof(excelObject.Nxy)).Value;
        }
    }
}
