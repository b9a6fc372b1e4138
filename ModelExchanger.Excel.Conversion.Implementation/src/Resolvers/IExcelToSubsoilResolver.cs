/*
 * Defines an AutoMapper value resolver that turns an IExcelHasSubsoil source into a Subsoil for a
 * destination of type object, and also exposes a count, a read-only subsoil list and a cache
 * reset.
 */
using ModelExchanger.AnalysisDataModel.Subtypes;
using SAF.DataAccess.Models.Interfaces;
using AutoMapper;
using System.Collections.Generic;

namespace ModelExchanger.Excel.Conversion.Implementation.Resolvers
{
    public interface IExcelToSubsoilResolver : IValueResolver<IExcelHasSubsoil, object, Subsoil>
    {
        int Count { get; }
        
        IReadOnlyList<Subsoil> Subsoils { get; }

        void ClearCache();
    }
}
