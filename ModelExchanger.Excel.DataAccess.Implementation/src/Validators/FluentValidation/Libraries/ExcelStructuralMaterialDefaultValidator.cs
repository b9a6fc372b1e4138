/*
 * Fills in missing data on an Excel structural material. A missing type becomes Other, and when no
 * quality is given, a default grade is chosen from the type. Only a null quality is replaced; any
 * non-null value, even a blank one, is kept.
 */
namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.Libraries
{
   using GarveNor.CodeContracts;
   using GarveNor.Mappers;
   using ModelExchanger.AnalysisDataModel.Enums;
   using ModelExchanger.Excel.DataAccess.Models.Libraries;

   public sealed class ExcelStructuralMaterialDefaultValidator : IExcelStructuralMaterialDefaultValidator
   {
      private readonly IEnumMapper mapper;

      public ExcelStructuralMaterialDefaultValidator(IEnumMapper mapper)
      {
         // The mapper is required, so a null one fails at construction rather than later in
         // SetDefaults.
         Guard.IsNotNull(mapper, nameof(mapper));

         this.mapper = mapper;
      }

      /// <summary>
      /// Content:
      /// - type = concrete default = C20/25
      /// - type = steel default = S235
      /// - type = timber default = C16
      /// - type = aluminium default = EN-AW5083
      /// - type = masonry default = Masonry.
      /// </summary>
      public static string DefaultSpecificationConcrete { get; } = "C20/25";

      public static string DefaultSpecificationSteel { get; } = "S235";

      public static string DefaultSpecificationTimber { get; } = "C16";

      public static string DefaultSpecificationAluminium { get; } = "EN-AW5083";

      public static string DefaultSpecificationMasonry { get; } = "Masonry";

      public void SetDefaults(ExcelStructuralMaterial data)
      {
         if (data is null)
         {
            return;
         }

         // Type is filled before the quality check, so this happens even when a quality is
         // present.
         if (data.Type is null)
         {
            data.Type = MaterialType.Other.ToString();
         }

         // Only a null quality gets a default; a blank string returns here unchanged.
         if (data.Quality != null)
         {
            return;
         }

         // Text that does not map to a MaterialType falls back to Other, which has no case here,
         // so Quality stays null. Example: Type "Steel" with Quality null gives "S235".
         switch (mapper.GetEnum4String(data.Type, MaterialType.Other))
         {
            case MaterialType.Concrete:
               // Quality is always null at this point, so each branch assigns its default.
               data.Quality = string.IsNullOrWhiteSpace(data.Quality) ? ExcelStructuralMaterialDefaultValidator.DefaultSpecificationConcrete : data.Quality;
               break;

            case MaterialType.Steel:
               data.Quality = string.IsNullOrWhiteSpace(data.Quality) ? ExcelStructuralMaterialDefaultValidator.DefaultSpecificationSteel : data.Quality;
               break;

            case MaterialType.Timber:
               data.Quality = string.IsNullOrWhiteSpace(data.Quality) ? ExcelStructuralMaterialDefaultValidator.DefaultSpecificationTimber : data.Quality;
               break;

            case MaterialType.Aluminium:
               data.Quality = string.IsNullOrWhiteSpace(data.Quality) ? ExcelStructuralMaterialDefaultValidator.DefaultSpecificationAluminium : data.Quality;
               break;

            case MaterialType.Masonry:
               data.Quality = string.IsNullOrWhiteSpace(data.Quality) ? ExcelStructuralMaterialDefaultValidator.DefaultSpecificationMasonry : data.Quality;
               break;
         }
      }
   }
}
