/*
 * Chooses a manipulator for an object's type. The type is checked against a fixed table of
 * supported types, with base types and interfaces included through IsAssignableFrom. The enum key
 * of the first matching entry goes to an injected enum-keyed factory, which returns the
 * implementation registered for that key, such as ExcelResultsEnumerableManipulator for Results.
 */
using System;
using System.Collections.Generic;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using ModelExchanger.Excel.DataAccess.Models.Libraries;
using ModelExchanger.Excel.DataAccess.Models.Loads;
using ModelExchanger.Excel.DataAccess.Models.Results;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using GarveNor.CodeContracts;
using GarveNor.IOC.Patterns;

namespace ModelExchanger.Excel.Conversion.Implementation.Manipulation
{
    public sealed class ExcelObjectManipulatorFactory : IExcelObjectManipulatorFactory
    {
        private readonly IFactoryEnum<SupportedManipulationsFor, IExcelObjectManipulator> factory;
        private readonly IDictionary<Type, SupportedManipulationsFor> mapping = new Dictionary<Type, SupportedManipulationsFor>
        {
            { typeof(ExcelStructuralProxyElement),         SupportedManipulationsFor.StructuralProxyElement },
            { typeof(ExcelStructuralCrossSection), SupportedManipulationsFor.StructuralCrossSection },
            { typeof(IResultsEnumerable),          SupportedManipulationsFor.Results },
        };

        public ExcelObjectManipulatorFactory(IFactoryEnum<SupportedManipulationsFor, IExcelObjectManipulator> factory)
        {
            this.factory = factory.IsNotNull(nameof(factory));
        }

        public IExcelObjectManipulator GetManipulator(Type objectType)
        {
            objectType.IsNotNull(nameof(objectType));

            // Order follows dictionary enumeration, so a type matching more than one entry gets
            // whichever key comes first.
            foreach (var type in mapping.Keys)
            {
                if (type.IsAssignableFrom(objectType))
                {
                    return this.factory.GetService(mapping[type]);
                }
            }

            // Types outside the table get no manipulator, and callers receive null.
            return null;
        }
    }
}
