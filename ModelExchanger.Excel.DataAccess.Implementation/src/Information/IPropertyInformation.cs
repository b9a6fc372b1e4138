/*
 * Links one property configuration to the columns it occupies, its type and its order. It also
 * checks whether a header text matches the property for a given compatibility version.
 */
using ModelExchanger.Excel.DataAccess.Contracts;
using System;
using System.Collections.Generic;

namespace ModelExchanger.Excel.DataAccess.Implementation.Information
{
    public interface IPropertyInformation
    {
        IExcelObjectPropertyConfiguration Configuration { get; }

        List<IColumnInformation> Columns { get; set; }

        IExcelObjectPropertyHeaderConfiguration IsHeaderMatch(string input, Version compatibilityVersion);

        Type PropertyType { get; }

        int Order { get; set; }
    }
}
