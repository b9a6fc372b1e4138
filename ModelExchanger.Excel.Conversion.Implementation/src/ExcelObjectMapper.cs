/*
 * Turns each object into its counterpart by handing it to one of a set of per-type mappers and
 * records every named result in a shared reference dictionary. The constructor indexes the same
 * mapper collection twice: once by the model-side type and once by the Excel-side type. Map first
 * looks up a model-side type, which is widened to a common base for a few load and cross-section
 * types, and then falls back to the object's exact runtime type. ClearReferencesMap empties both
 * the reference dictionary and the subsoil cache, and ExcelReader calls it before it maps a
 * workbook.
 */
using GarveNor;
using GarveNor.Mappers;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.Excel.Conversion.Implementation.Mappers;
using ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ModelExchanger.Excel.Conversion.Implementation
{


    public sealed class ExcelObjectMapper : IObjectMapper
    {
        /// <summary>
        /// Keyed by each mapper's AdmType and matched against the type from
        /// GetTypeOfToBeMappedAdmObject, so subclasses of the widened base types reach their
        /// mapper.
        /// </summary>
        private readonly IDictionary<Type, IObjectMapperForType> admMapperDictionary;
        /// <summary>
        /// Keyed by each mapper's ExcelType and matched only on an object's exact runtime type.
        /// </summary>
        private readonly IDictionary<Type, IObjectMapperForType> excelMapperDictionary;
        private readonly ISubsoilCache subsoilCache;


        public ExcelObjectMapper(IReferenceDictionary referenceDictionary, IReadOnlyCollection<IObjectMapperForType> objectMappers, ISubsoilCache subsoilCache)
        {
            ReferenceDictionary = referenceDictionary;
            // ToDictionary throws if two mappers report the same AdmType, or the same ExcelType on
            // the next line, so each type may belong to only one mapper in each direction.
            admMapperDictionary = objectMappers.ToDictionary(item => item.AdmType);
            excelMapperDictionary = objectMappers.ToDictionary(item => item.ExcelType);
            this.subsoilCache = subsoilCache;
        }

        /// <inheritdoc />
        public T Map<T>(object obj) where T : class
        {
            return Map<T>(obj, null);
        }

        /// <inheritdoc />
        public T Map<T>(object obj, Action<IDictionary<string, object>> action) where T : class
        {
            if (obj == null)
            {
                return null;
            }

            IObjectMapperForType mapper = GetMapper(obj);

            if (mapper != null)
            {
                // The cast throws InvalidCastException when the mapper returns something other
                // than T, and MapObject in ExcelReader does not catch that exception.
                T retval = (T)mapper.Map(obj);

                // Only results that implement IHasName are registered, and they stay registered
                // until ClearReferencesMap resets the dictionary.
                if (retval is IHasName hasNameResult)
                {
                    ReferenceDictionary.AddItem(hasNameResult);
                }

                return retval;
            }
            else
            {
                // ExcelReader catches this exception type and records it as an error validation
                // result instead of aborting the read.
                throw new ExcelObjectMapperException($"Could not find a mapper for type {obj.GetType().Name}.");
            }
        }

        private IObjectMapperForType GetMapper(object obj)
        {
            // The model-side lookup comes first, and the Excel-side lookup runs only if it misses.
            // For example, a subclass of StructuralCrossSection is looked up as
            // StructuralCrossSection in admMapperDictionary. An Excel row type matches no switch
            // arm, so it is looked up by its own type in both dictionaries.
            if (admMapperDictionary.TryGetValue(GetTypeOfToBeMappedAdmObject(obj), out IObjectMapperForType mapper) || excelMapperDictionary.TryGetValue(obj.GetType(), out mapper))
            {
                return mapper;
            }

            return null;
        }

        private Type GetTypeOfToBeMappedAdmObject(object obj)
        {
            // Arms are tested in order, and an instance of any type derived from a listed closed
            // generic base collapses to that base. One mapper registered for the base therefore
            // serves all its subclasses, and every other object keeps its runtime type.
            return obj switch
            {
                StructuralCrossSection _ => typeof(StructuralCrossSection),
                StructuralCurveActionAbstract<AnalysisDataModel.Enums.ActionDirection, UnitsNet.ForcePerLength> _ => typeof(StructuralCurveActionAbstract<AnalysisDataModel.Enums.ActionDirection, UnitsNet.ForcePerLength>),
                StructuralCurveActionAbstract<AnalysisDataModel.Enums.MomentDirection, UnitsNet.TorquePerLength> _ => typeof(StructuralCurveActionAbstract<AnalysisDataModel.Enums.MomentDirection, UnitsNet.TorquePerLength>),
                StructuralPointLoadBase<UnitsNet.Torque, AnalysisDataModel.Enums.MomentDirection> _ => typeof(StructuralPointLoadBase<UnitsNet.Torque, AnalysisDataModel.Enums.MomentDirection>),
                StructuralPointLoadBase<UnitsNet.Force, AnalysisDataModel.Enums.ActionDirection> _ => typeof(StructuralPointLoadBase<UnitsNet.Force, AnalysisDataModel.Enums.ActionDirection>),


                _ => obj.GetType(),
            };
        }


        /// <inheritdoc />
        public void ClearReferencesMap()
        {
            ReferenceDictionary.Reset();
            subsoilCache.ClearCache();
        }

        /// <inheritdoc />
        public IReferenceDictionary ReferenceDictionary { get; set; }
    }
}
