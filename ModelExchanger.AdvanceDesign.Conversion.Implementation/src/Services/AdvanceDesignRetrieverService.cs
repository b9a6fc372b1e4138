/*
 * Enriches a parsed AdvanceDesign model by running each object retriever in ascending Order and
 * merging what each one returns back into the model.
 */
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using ModelExchanger.AdvanceDesign.Conversion.Implementation.Interfaces;
using ModelExchanger.AdvanceDesign.DataAccess.Contracts;
using ModelExchanger.AdvanceDesign.DataAccess.Models;

namespace ModelExchanger.AdvanceDesign.Conversion.Implementation.Services
{
   public sealed class AdvanceDesignRetrieverService : IAdvanceDesignRetrieverService
   {
      private readonly IEnumerable<IAdvanceDesignObjectRetrieverService> retrieverServices;
      private readonly IAdvanceDesignModelService modelService;

      public AdvanceDesignRetrieverService(IEnumerable<IAdvanceDesignObjectRetrieverService> retrieverServices,
         IAdvanceDesignModelService modelService)
      {
         this.retrieverServices = Guard.IsNotNull(retrieverServices, nameof(retrieverServices));
         this.modelService = Guard.IsNotNull(modelService, nameof(modelService));
         // This is a stable sort performed once, so retrievers with equal Order keep their
         // injection order on every call.
         this.retrieverServices = this.retrieverServices.OrderBy(obj => obj.Order).ToList();
      }

      public AdvanceDesignModel RetrieveAllObjects(AdvanceDesignModel model)
      {
         Guard.IsNotNull(model, nameof(model));

         foreach (var retrieverService in retrieverServices)
         {
            // Each retriever receives the model as already merged with the output of earlier
            // retrievers, so a later retriever can use objects that an earlier one added.
            model = modelService.Merge(model, retrieverService.RetrieveObjects(model));
         }

         return model;
      }
   }
}
