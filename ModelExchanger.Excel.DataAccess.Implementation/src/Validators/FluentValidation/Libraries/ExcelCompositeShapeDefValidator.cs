/*
 * Validates a composite cross-section in which each column pairs a polygon contour string with a
 * material name. The constructor registers a rule on Materials and then one on PolygonContours.
 * Each rule first runs a chain of basic checks that stops at the first failure, and only then
 * checks each index. Contours are parsed with the unit system from the root context data, and
 * their winding decides the material rule: counter-clockwise contours are solid polygons that need
 * a material, and clockwise ones are holes that must have none.
 */
namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.Libraries
{
   using System;
   using System.Collections.Generic;
   using System.Linq;
   using GarveNor.Mappers;
   using global::FluentValidation;
   using global::FluentValidation.Results;
   using global::FluentValidation.Validators;
   using ModelExchanger.AnalysisDataModel.Enums;
   using ModelExchanger.Excel.DataAccess.Implementation.Helpers;
   using ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.SubItemValidators;
   using ModelExchanger.Excel.DataAccess.Models.Subtypes.CrossSectionShape;

   public sealed class ExcelCompositeShapeDefValidator : ExcelBaseValidator<ExcelCompositeShapeDef>
   {
      private readonly IPolygonClockWiseValidator clockWiseChecker;

      private readonly IExcelCompositeShapeParser shapeParser;

      public ExcelCompositeShapeDefValidator(IEnumMapper enumMapper, IPolygonClockWiseValidator clockWiseChecker, IExcelCompositeShapeParser shapeParser)
         : base(enumMapper)
      {
         this.clockWiseChecker = clockWiseChecker;
         this.shapeParser = shapeParser;
         this.MaterialValidation();
         this.PolygonContoursValidation();
      }

      private void PolygonContoursValidation()
      {
         this.RuleFor(excelItem => excelItem.PolygonContours).Custom(
            (contours, context) =>
            {
               // The whole item is fetched so this rule can read Materials at the same index.
               var excelItem = this.GetInstanceToValidate<ExcelCompositeShapeDef>(context);
               if (this.CheckBasicContour(contours, context, excelItem))
               {
                  return;
               }

               for (int i = 0; i < contours.Length; i++)
               {
                  var contour = contours[i];
                  // An index with neither a contour nor a material is an empty column and is
                  // skipped.
                  if (contour is null && excelItem.Materials[i] is null)
                  {
                     continue;
                  }

                  // The winding result is ignored here; the call matters only for the failure it
                  // adds when the contour cannot be parsed.
                  this.IsClockWise(contour, context, "PolygonContours", $"Invalid contour index: {i + 1} !");
               }
            });
      }

      private void MaterialValidation()
      {
         this.RuleFor(excelItem => excelItem.Materials).Custom(
            (materials, context) =>
            {
               var excelItem = this.GetInstanceToValidate<ExcelCompositeShapeDef>(context);
               if (this.CheckBasicConditionsMaterial(materials, context, excelItem))
               {
                  return;
               }

               this.CheckIndividualMaterials(materials, context, excelItem);
            });
      }

      private bool CheckBasicConditionsMaterial(string[] materials, ValidationContext<ExcelCompositeShapeDef> context, ExcelCompositeShapeDef excelItem)
      {
         const string Name = nameof(ExcelCompositeShapeDef.Materials);

         // The || chain reports only the first failing condition. Testing Length == 0 first keeps
         // materials[0] from being read on an empty array.
         if (this.AddFailure(() => materials.Length == 0, context, Name, "At least 1 material must be used !")
             || this.AddFailure(() => materials.Length != excelItem.PolygonContours.Length, context, Name, "There has to be some number of materials and polygons columns !")
             || this.AddFailure(() => string.IsNullOrWhiteSpace(materials[0]), context, Name, "First material has to inputed !"))
         {
            return true;
         }

         return false;
      }

      private void CheckIndividualMaterials(string[] materials, ValidationContext<ExcelCompositeShapeDef> context, ExcelCompositeShapeDef excelItem)
      {
         for (int i = 0; i < materials.Length; i++)
         {
            var contour = excelItem.PolygonContours[i];
            if (contour is null && materials[i] is null)
            {
               continue;
            }

            // A contour that fails to parse also yields true, so it is then treated as a hole.
            var isClockWise = this.IsClockWise(contour, context, "PolygonContours", $"Invalid contour index: {i + 1} !");
            // Example: a blank material with a counter-clockwise contour gives the first failure,
            // and "C30/37" with a clockwise contour gives the second.
            if (string.IsNullOrWhiteSpace(materials[i]) && !isClockWise)
            {
               this.AddFailureItem(context, nameof(ExcelCompositeShapeDef.Materials), $"Material name has to be inputed for counter-clockwise(polygon) contour index: {i + 1} !");
            }
            else if (!string.IsNullOrWhiteSpace(materials[i]) & isClockWise)
            {
               this.AddFailureItem(context, nameof(ExcelCompositeShapeDef.Materials), $"Material name can not be inputed for clockwise(hollow) contour index: {i + 1} !");
            }
         }
      }

      private bool CheckBasicContour(string[] contours, ValidationContext<ExcelCompositeShapeDef> context, ExcelCompositeShapeDef excelItem)
      {
         const string PropName = nameof(ExcelCompositeShapeDef.PolygonContours);

         // The third condition fails when contours[0] is clockwise or cannot be parsed. In the
         // unparseable case two failures are added: the parse message and this one.
         if (this.AddFailure(() => contours.Length == 0, context, PropName, "At least 1 contour must be used !")
             || this.AddFailure(() => contours.Length != excelItem.Materials.Length, context, PropName, "There has to be some number of materials and polygons columns !")
             || this.AddFailure(() => this.IsClockWise(contours[0], context, PropName, "Invalid contour index: 0 !"), context, PropName, "First contour has to counter-clockwise(polygon) !"))
         {
            return true;
         }

         return false;
      }

      private void AddFailureItem(ValidationContext<ExcelCompositeShapeDef> context, string propName, string message)
      {
         // Every failure gets the NotEmptyValidator code and an empty placeholder map, whichever
         // check raised it.
         context.AddFailure(new ValidationFailure(propName, message)
         {
            ErrorCode = "NotEmptyValidator",
            FormattedMessagePlaceholderValues = new Dictionary<string, object>(),
         });
      }

      /// <summary>
      /// The condition is a delegate, so it runs only when an || chain reaches it. The returned
      /// flag tells the chain whether to stop.
      /// </summary>
      private bool AddFailure(Func<bool> condition, ValidationContext<ExcelCompositeShapeDef> context, string propName, string message)
      {
         if (condition())
         {
            this.AddFailureItem(context, propName, message);
            return true;
         }

         return false;
      }

      private bool IsClockWise(string contour, ValidationContext<ExcelCompositeShapeDef> context, string propName, string message)
      {
         try
         {
            // The caller must store a SystemOfUnits value under this key. Only ArgumentException
            // is caught below, so a missing key is not turned into a validation failure.
            var unitSystem = (SystemOfUnits)context.RootContextData["SystemOfUnits"];
            var points = this.shapeParser.ReadContour(contour, unitSystem);
            // Points are passed as (x, y) pairs in millimetres for Metric and in inches for any
            // other unit system.
            return this.clockWiseChecker.IsClockWise(points.Select(point2D => new KeyValuePair<double, double>(
               unitSystem == SystemOfUnits.Metric ? point2D.CoordinateX.Millimeters : point2D.CoordinateX.Inches,
               unitSystem == SystemOfUnits.Metric ? point2D.CoordinateY.Millimeters : point2D.CoordinateY.Inches)).ToList());
         }
         catch (ArgumentException ex)
         {
            // On a parse error the exception text is added, falling back to the given message, and
            // the method then returns true.
            this.AddFailureItem(context, propName, ex?.Message ?? message ?? string.Empty);
         }

         return true;
      }
   }
}
