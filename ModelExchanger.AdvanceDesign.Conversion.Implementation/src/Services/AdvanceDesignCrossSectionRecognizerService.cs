/*
 * Finds the structural cross section that matches an AdvanceDesign definition. It asks the
 * injected repositories in ascending Order and returns the first non-null answer, or null when
 * none recognizes the definition.
 */
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using ModelExchanger.AdvanceDesign.Conversion.Implementation.Interfaces;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Libraries;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes;

namespace ModelExchanger.AdvanceDesign.Conversion.Implementation.Services
{
   public sealed class AdvanceDesignCrossSectionRecognizerService : IAdvanceDesignCrossSectionRecognizerService
   {
      private readonly IEnumerable<IAdvanceDesignCrossSectionRepository> repositories;

      public AdvanceDesignCrossSectionRecognizerService(IEnumerable<IAdvanceDesignCrossSectionRepository> repositories)
      {
         this.repositories = Guard.IsNotNull(repositories, nameof(repositories));
         // The repositories are sorted once at construction and materialized. If repositories with
         // Order 10 and 20 both match a definition, the one with Order 10 wins. OrderBy is stable,
         // so equal orders keep their injection order.
         this.repositories = this.repositories.OrderBy(obj => obj.Order).ToList();
      }

      public AdvanceDesignStructuralCrossSection RecognizeCrossSection(AdvanceDesignCrossSectionDefinition definition)
      {
         Guard.IsNotNull(definition, nameof(definition));

         foreach (var repository in repositories)
         {
            var crossSection = repository.FindCrossSectionFromDefinition(definition);
            if (crossSection != null)
            {
               return crossSection;
            }
         }

         return null;
      }
   }
}
