/*
 * Converts one row of 1D internal-force results between the Excel model and the analysis model, in
 * both directions. MapToAdm first builds the result in InitResultAnalysis, which picks a
 * constructor from ResultOn (beam or rib) and ResultFor (load case or combination), and resolves
 * the named objects through the shared reference dictionary. Only after that does it copy the six
 * force values. MapToExcel turns references back into names and derives ResultOn and ResultFor
 * from which references are null, while Index is one-based in the sheet and zero-based in the
 * analysis model.
 */
using GarveNor.CodeContracts;
using GarveNor.Exceptions;
using GarveNor.Mappers;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Results;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.Excel.DataAccess.Models.Results;
using UnitsNet;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Results
{
    public sealed class ResultAnalysisInternalForces1DMapper : ObjectMapperForTypeBase<ResultAnalysis1DInternalForces, ExcelResultInternalForce1D>
    {
        /// <summary>
        /// Resolves names read from the sheet to analysis objects that were mapped earlier, and is
        /// shared by every call on this instance.
        /// </summary>
        private readonly IReferenceDictionary referenceDictionary;

        public ResultAnalysisInternalForces1DMapper(IReferenceDictionary referenceDictionary)
        {
            this.referenceDictionary = referenceDictionary;
        }

        /// <summary>
        /// The result must be constructed first because the member and load references can only be
        /// set through its constructor. N, Vy, Vz, Mx, My and Mz each pass IsNotNull under their
        /// own property name before Value is read, while CombinationKey is copied without a check.
        /// </summary>
        public override ResultAnalysis1DInternalForces MapToAdm(ExcelResultInternalForce1D excelObject)
        {
            ResultAnalysis1DInternalForces internalForces1D = InitResultAnalysis(excelObject);

            internalForces1D.CombinationKey = excelObject.CombinationKey;
            internalForces1D.N = excelObject.N.IsNotNull(nameof(excelObject.N)).Value;
            internalForces1D.Vy = excelObject.Vy.IsNotNull(nameof(excelObject.Vy)).Value;
            internalForces1D.Vz = excelObject.Vz.IsNotNull(nameof(excelObject.Vz)).Value;
            internalForces1D.Mx = excelObject.Mx.IsNotNull(nameof(excelObject.Mx)).Value;
            internalForces1D.My = excelObject.My.IsNotNull(nameof(excelObject.My)).Value;
            internalForces1D.Mz = excelObject.Mz.IsNotNull(nameof(excelObject.Mz)).Value;

            return internalForces1D;
        }

        public override ExcelResultInternalForce1D MapToExcel(ResultAnalysis1DInternalForces analysisObject)
        {
            // A null Member is read as a rib result and a null LoadCase as a combination result,
            // and names of absent references are written as null. Index gains one, so analysis
            // index 0 is written as 1.
            return new ExcelResultInternalForce1D
            {
                ResultOn = analysisObject.Member == null ? ExcelResultOn.ResultOnRib : ExcelResultOn.ResultOnBeam,
                Member = analysisObject.Member?.Name,
                MemberRib = analysisObject.MemberRib?.Name,
                ResultFor = analysisObject.LoadCase == null ? ExcelResultFor.LoadCombination : ExcelResultFor.LoadCase,
                LoadCase = analysisObject.LoadCase?.Name,
                LoadCombination = analysisObject.LoadCombination?.Name,
                CombinationKey = analysisObject.CombinationKey,
                Section = analysisObject.Section,
                Index = analysisObject.Index + 1,
                N = analysisObject.N,
                Vy = analysisObject.Vy,
                Vz = analysisObject.Vz,
                Mx = analysisObject.Mx,
                My = analysisObject.My,
                Mz = analysisObject.Mz
       
            };
        }

        /// <summary>
        /// Index and Section are both required, and Index is shifted to zero-based, so a sheet
        /// value of 1 becomes 0. A ResultOn other than beam or rib ends in ModelExchangerException.
        /// </summary>
        private ResultAnalysis1DInternalForces InitResultAnalysis(ExcelResultInternalForce1D excelObject)
        {
            int index = excelObject.Index.IsNotNull(nameof(excelObject.Index)).Value - 1;
            Length section = excelObject.Section.IsNotNull(nameof(excelObject.Section)).Value;

            if (excelObject.ResultOn == ExcelResultOn.ResultOnBeam)
                return InitResultAnalysisOnBeam(excelObject, index, section);
            if (excelObject.ResultOn == ExcelResultOn.ResultOnRib)
                return InitResultAnalysisOnRib(excelObject, index, section);

            throw new ModelExchangerException("Invalid ResultAnalysis1DInternalForces specification: ResultOn is invalid");
        }

        /// <summary>
        /// The Member name is resolved as a StructuralCurveMember, and ResultFor decides whether
        /// LoadCase or LoadCombination is looked up. Any other ResultFor throws.
        /// </summary>
        private ResultAnalysis1DInternalForces InitResultAnalysisOnBeam(ExcelResultInternalForce1D excelObject, int index, Length section)
        {
            if (excelObject.ResultFor == ExcelResultFor.LoadCase)
                return new ResultAnalysis1DInternalForces(
                    referenceDictionary.GetReferenceObject<StructuralCurveMember>(excelObject.Member),
                    referenceDictionary.GetReferenceObject<StructuralLoadCase>(excelObject.LoadCase),
                    index, section);
            if (excelObject.ResultFor == ExcelResultFor.LoadCombination)
                return new ResultAnalysis1DInternalForces(
                    referenceDictionary.GetReferenceObject<StructuralCurveMember>(excelObject.Member),
                    referenceDictionary.GetReferenceObject<StructuralLoadCombination>(excelObject.LoadCombination),
                    index, section);
            throw new ModelExchangerException("Invalid ResultAnalysis1DInternalForces specification: ResultFor is invalid");
        }

        /// <summary>
        /// This follows the beam path, except that the MemberRib name is resolved as a
        /// StructuralCurveMemberRib, so the Member column is not read for rib rows.
        /// </summary>
        private ResultAnalysis1DInternalForces InitResultAnalysisOnRib(ExcelResultInternalForce1D excelObject, int index, Length section)
        {
            if (excelObject.ResultFor == ExcelResultFor.LoadCase)
                return new ResultAnalysis1DInternalForces(
                    referenceDictionary.GetReferenceObject<StructuralCurveMemberRib>(excelObject.MemberRib),
                    referenceDictionary.GetReferenceObject<StructuralLoadCase>(excelObject.LoadCase),
                    index, section);
            if (excelObject.ResultFor == ExcelResultFor.LoadCombination)
                return new ResultAnalysis1DInternalForces(
                    referenceDictionary.GetReferenceObject<StructuralCurveMemberRib>(excelObject.MemberRib),
                    referenceDictionary.GetReferenceObject<StructuralLoadCombination>(excelObject.LoadCombination),
                    index, section);
            throw new ModelExchangerException("Invalid ResultAnalysis1DInternalForces specification: ResultFor is invalid");
        }
    }
}
