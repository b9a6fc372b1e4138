/*
 * Adapts the shared AutoMapper wrapper base for AdvanceDesign conversion by passing it the service
 * provider, the reference dictionary and a one-element array holding this class's own assembly.
 */
using System;
using System.Reflection;
using AutoMapper;
using GarveNor.CodeContracts;
using GarveNor.Mappers;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Interfaces;
using ModelExchanger.AnalysisDataModel;

namespace ModelExchanger.AdvanceDesign.Conversion.Implementation
{
   public sealed class AdvanceDesignAutoMapperWrapper : AutoMapperWrapperAbstractBase
   {
      public AdvanceDesignAutoMapperWrapper(IServiceProvider serviceProvider, IReferenceDictionary referenceDictionary)
         : base(serviceProvider, referenceDictionary, new[] { typeof(AdvanceDesignAutoMapperWrapper).Assembly })
      {
      }

      /// <summary>
      /// Overrides the base hook with an empty body, so this wrapper clears no maps.
      /// </summary>
      protected override void ClearMaps()
      {
      }
   }
}
