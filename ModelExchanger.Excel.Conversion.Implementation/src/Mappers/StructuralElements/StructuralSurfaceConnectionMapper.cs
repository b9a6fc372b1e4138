/*
 * Converts a structural surface connection between its spreadsheet row and the analysis model
 * object. On import, the member and region names in the row are resolved to model objects through
 * the shared reference dictionary, and the subsoil comes from the subsoil cache, which is given
 * the whole row. On export, those references are written back as names, and the subsoil is spread
 * over its separate Subsoil columns.
 */
using GarveNor.CodeContracts;
using GarveNor.Mappers;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.StructuralElements
{
    public sealed class StructuralSurfaceConnectionMapper : ObjectMapperForTypeBase<StructuralSurfaceConnection, ExcelStructuralSurfaceConnection>
    {
        /// <summary>
        /// Injected through the constructor and used only on import, to turn names into model
        /// objects.
        /// </summary>
        private readonly IReferenceDictionary referenceDictionary;
        /// <summary>
        /// Injected through the constructor and used only on import, to get the subsoil for a row.
        /// </summary>
        private readonly ISubsoilCache subsoilCache;

        public StructuralSurfaceConnectionMapper(IReferenceDictionary referenceDictionary, ISubsoilCache subsoilCache)
        {
            this.referenceDictionary = referenceDictionary;
            this.subsoilCache = subsoilCache;
        }

        public override StructuralSurfaceConnection MapToAdm(ExcelStructuralSurfaceConnection excelObject)
        {
            // Only a null region picks the constructor without a region; any other value,
            // including an empty string, is passed to the region lookup. Both branches resolve
            // Member2D and the subsoil in the same way.
            var mappedObject = excelObject.Member2DRegion == null ? new StructuralSurfaceConnection(excelObject.Id, excelObject.Name, referenceDictionary.GetReferenceObject<StructuralSurfaceMember>(excelObject.Member2D), subsoilCache.GetSubsoilFromExcel(excelObject)) :
                new StructuralSurfaceConnection(excelObject.Id, excelObject.Name,
                    referenceDictionary.GetReferenceObject<StructuralSurfaceMember>(excelObject.Member2D),
                    referenceDictionary.GetReferenceObject<StructuralSurfaceMemberRegion>(excelObject.Member2DRegion),
                    subsoilCache.GetSubsoilFromExcel(excelObject));
            // ParentId is not a constructor argument, so it is copied onto the object after it is
            // built.
            mappedObject.ParentId = excelObject.ParentId;
            return mappedObject;
        }

        public override ExcelStructuralSurfaceConnection MapToExcel(StructuralSurfaceConnection analysisObject)
        {
            // The region is optional and is written as null when absent. Member2D and Subsoil are
            // read without a null check, and each subsoil property fills its own column.
            return new ExcelStructuralSurfaceConnection
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                Member2D = analysisObject.Member2D.Name,
                Member2DRegion = analysisObject.Member2DRegion?.Name,
                SubsoilName = analysisObject.Subsoil.Name,
                SubsoilDescription = analysisObject.Subsoil.Description,
                SubsoilC1X = analysisObject.Subsoil.C1X,
                SubsoilC1Y = analysisObject.Subsoil.C1Y,
                SubsoilC1Z = analysisObject.Subsoil.C1Z,
                SubsoilStiffness = analysisObject.Subsoil.Stiffness,
                SubsoilC2X = analysisObject.Subsoil.C2X,
                SubsoilC2Y = analysisObject.Subsoil.C2Y,
                ParentId = analysisObject.ParentId
            };
        }
    }
}
