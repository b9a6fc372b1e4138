using GarveNor.CodeContracts;
using GarveNor.Exceptions;
using GarveNor.Mappers;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.Excel.Conversion.Contracts.AnalysisObjectConverters.Loads;
using ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared;
using ModelExchanger.Excel.DataAccess.Models.Loads;
using UnitsNet;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Loads
{
    /// <summary>
    /// Mapper between StructuralSurfaceAction (ADM) and ExcelStructuralSurfaceAction (Excel) types
    /// </summary>
    public sealed class StructuralSurfaceActionMapper : ObjectMapperForTypeBase<StructuralSurfaceAction, ExcelStructuralSurfaceAction>
    {
        private readonly IReferenceDictionary referenceDictionary;
        private readonly IFlexibleEnumMapper flexibleEnumMapper;

        /// <inheritdoc />
        public StructuralSurfaceActionMapper(IReferenceDictionary referenceDictionary, IFlexibleEnumMapper flexibleEnumMapper)
        {
            this.referenceDictionary = referenceDictionary;
            this.flexibleEnumMapper = flexibleEnumMapper;
        }

        /// <inheritdoc />
        public override StructuralSurfaceAction MapToAdm(ExcelStructuralSurfaceAction excelObject)
        {
            var loadCase = referenceDictionary.GetReferenceObject<StructuralLoadCase>(reference: excelObject.LoadCase);

            // ForceAction decides which single reference is resolved: a free load uses the member,
            // a region load the member region, a distribution load the distribution. The other two
            // references in the row are ignored.
            var analysisObject = Guard.IsNotNull(excelObject.ForceAction, nameof(excelObject.ForceAction)).Value switch
            {
                ExcelSurfaceForceAction.FreeLoad => new StructuralSurfaceAction(
                    id: excelObject.Id,
                    name: excelObject.Name,
                    value: Guard.IsNotNull(excelObject.Value, nameof(excelObject.Value)).Value,
                    member: referenceDictionary.GetReferenceObject<StructuralSurfaceMember>(reference: excelObject.Member2DReference),
                    loadCase: loadCase),

                ExcelSurfaceForceAction.RegionLoad => new StructuralSurfaceAction(
                    id: excelObject.Id,
                    name: excelObject.Name,
                    value: Guard.IsNotNull(excelObject.Value, nameof(excelObject.Value)).Value,
                    memberRegion: referenceDictionary.GetReferenceObject<StructuralSurfaceMemberRegion>(reference: excelObject.Member2DRegionReference),
                    loadCase: loadCase),

                ExcelSurfaceForceAction.DistributionLoad => new StructuralSurfaceAction(
                    id: excelObject.Id,
                    name: excelObject.Name,
                    value: Guard.IsNotNull(excelObject.Value, nameof(excelObject.Value)).Value,
                    distribution: referenceDictionary.GetReferenceObject<StructuralSurfaceActionDistribution>(reference: excelObject.Member2DDistributionReference),
                    loadCase: loadCase),
                _ => throw new GarveNor.Exceptions.ModelExchangerException("Unsupported ForceAction")
            };

            // Required values are checked with Guard so that a missing cell fails with the
            // property name instead of a bare nullable exception.
            analysisObject.Direction = Guard.IsNotNull(excelObject.Direction, nameof(excelObject.Direction)).Value;
            analysisObject.Type = flexibleEnumMapper.MapToAdm<ModelExchanger.AnalysisDataModel.Enums.ActionLoadType>(excelObject.Type);
            analysisObject.CoordinateSystem = Guard.IsNotNull(excelObject.CoordinateSystem, nameof(excelObject.CoordinateSystem)).Value;
            analysisObject.Location = Guard.IsNotNull(excelObject.Location, nameof(excelObject.Location)).Value;
            // ParentId is copied as is and may be null.
            analysisObject.ParentId = excelObject.ParentId;

            return analysisObject;
        }

        /// <inheritdoc />
        public override ExcelStructuralSurfaceAction MapToExcel(StructuralSurfaceAction analysisObject)
        {
            var excel = new ExcelStructuralSurfaceAction
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                Direction = analysisObject.Direction,
                Type = flexibleEnumMapper.MapToExcel(analysisObject.Type),
                ForceAction = GetForceActionFromAdm(analysisObject),
                Value = analysisObject.Value,
                Member2DReference = analysisObject.Member2DReference?.Name,
                Member2DRegionReference = analysisObject.Member2DRegionReference?.Name,
                Member2DDistributionReference = analysisObject.Member2DDistributionReference?.Name,
                LoadCase = analysisObject.LoadCase.Name,
                CoordinateSystem = analysisObject.CoordinateSystem,
                Location = analysisObject.Location,
                ParentId = analysisObject.ParentId
            };

            return excel;
        }

        /// <summary> Extracts ForceAction from ADM StructuralSurfaceAction</summary>
        /// <param name="analysisObject">StructuralSurfaceAction ADM object</param>
        /// <returns>ForceAction underlying the analysis object</returns>
        private ExcelSurfaceForceAction? GetForceActionFromAdm(StructuralSurfaceAction analysisObject)
        {
            // The checks run in a fixed order, region before member before distribution, so if
            // several references are set, the earlier check wins. For example, an object with both
            // a region and a member exports as RegionLoad, and importing it back resolves only the
            // region.
            if (analysisObject.Member2DRegionReference != null)
            {
                return ExcelSurfaceForceAction.RegionLoad;
            }

            if (analysisObject.Member2DReference != null)
            {
                return ExcelSurfaceForceAction.FreeLoad;
            }

            if (analysisObject.Member2DDistributionReference != null)
            {
                return ExcelSurfaceForceAction.DistributionLoad;
            }

            // With none of the three references set, ForceAction is left empty, and MapToAdm
            // rejects such a row when it is imported.
            return null;
        }
    }
}
