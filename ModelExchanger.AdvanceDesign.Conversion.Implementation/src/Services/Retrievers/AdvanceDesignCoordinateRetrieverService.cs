/*
 * Gathers the coordinates of every model object that exposes them and has ImportCoordinates set.
 * Duplicates are dropped, the kept coordinates are numbered in the order first seen, and they are
 * returned as a new model with no validation results for the retriever service to merge.
 */
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using GarveNor.FluentValidation;
using ModelExchanger.AdvanceDesign.Conversion.Implementation.Interfaces;
using ModelExchanger.AdvanceDesign.DataAccess.Models;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Interfaces;
using ModelExchanger.AdvanceDesign.DataAccess.Models.StructuralElements;
using ModelExchanger.Shared.Models.Interfaces;

namespace ModelExchanger.AdvanceDesign.Conversion.Implementation.Services.Retrievers
{
   public sealed class AdvanceDesignCoordinateRetrieverService : IAdvanceDesignObjectRetrieverService
   {
      public AdvanceDesignModel RetrieveObjects(AdvanceDesignModel model)
      {
         Guard.IsNotNull(model, nameof(model));

         var coordinates = new List<AdvanceDesignCoordinate>();

         // ToList takes a snapshot of the matching objects before they are iterated.
         foreach (var objectHasPoints in model.Objects.OfType<IHasAdvanceDesignCoordinates>().ToList())
         {
            if (objectHasPoints.ImportCoordinates)
            {
               AddCoordinatesFromObject(coordinates, objectHasPoints);
            }
         }

         return new AdvanceDesignModel(coordinates, new List<ValidationResult>());
      }

      /// <summary>
      /// Retrievers run in ascending Order, so this one runs after any retriever with an Order
      /// below 100.
      /// </summary>
      public int Order => 100;

      private void AddCoordinatesFromObject(List<AdvanceDesignCoordinate> coordinates, IHasAdvanceDesignCoordinates obj)
      {
         foreach (var coordinate in obj.GetCoordinates())
         {
            // A coordinate equal to one already kept is skipped and keeps its existing name.
            if (!coordinates.Exists(src => src.Equals((ICoordinate) coordinate)))
            {
               // The name is taken before the add, which keeps names consecutive. The first kept
               // coordinate becomes "1" and the next distinct one becomes "2", even if a duplicate
               // was skipped between them.
               coordinate.Name = (coordinates.Count + 1).ToString();
               coordinates.Add(coordinate);
            }
         }
      }
   }
}
