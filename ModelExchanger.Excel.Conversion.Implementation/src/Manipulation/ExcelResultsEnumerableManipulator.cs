/*
 * Handles results during manipulation. Exploding an IResultsEnumerable flattens it into its
 * individual result objects, while any other object comes back as a one-element list. Imploding
 * always throws, so results cannot be put back together.
 */
using System.Collections.Generic;
using System.Linq;
using GarveNor;
using GarveNor.Exceptions;
using GarveNor.IOC.Patterns;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using ModelExchanger.Excel.DataAccess.Models.Results;

namespace ModelExchanger.Excel.Conversion.Implementation.Manipulation
{
    public sealed class ExcelResultsEnumerableManipulator : IExcelObjectManipulator, IServiceForEnum<SupportedManipulationsFor>
    {
        /// <summary>
        /// Key under which the enum-keyed factory finds this manipulator.
        /// </summary>
        public SupportedManipulationsFor Supports => SupportedManipulationsFor.Results;

        public IReadOnlyList<IExcelModuleObject> Explode(IExcelObject excelObject)
        {
            if (excelObject is IResultsEnumerable enumerable)
            {
                return enumerable.Results.Cast<IExcelObject>().ToList();
            }

            return new IExcelObject[] { excelObject };
        }

        public IExcelObject Implode(IExcelObject excelObject, IReadOnlyList<IExcelModuleObject> allObjects)
        {
            throw new ModelExchangerException("Importing IResultsEnumerable is currently not supported");
        }
    }
}
