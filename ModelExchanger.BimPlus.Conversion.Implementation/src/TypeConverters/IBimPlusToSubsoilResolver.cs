/*
 * Declares an AutoMapper value resolver yielding a Subsoil from an object exposing subsoil, plus a
 * count, a subsoil list and ClearCache for resetting held state.
 */
using System.Collections.Generic;
using AutoMapper;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.BimPlus.DataAccess.Models.Interfaces;

namespace ModelExchanger.BimPlus.Conversion.Implementation.TypeConverters
{
    public interface IBimPlusToSubsoilResolver : IValueResolver<IBimPlusHasSubsoil, object, Subsoil>
    {
        int Count { get; }
        IReadOnlyList<Subsoil> Subsoils { get; }
        void ClearCache();
    }
}
