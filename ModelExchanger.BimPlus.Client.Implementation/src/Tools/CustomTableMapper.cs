/*
 * Converts between tables and plain objects by reflection, pairing columns with the parameters of
 * the type's single public constructor by position. Reading a table invokes that constructor once
 * per row, with the row's items converted according to the column type. Writing builds the columns
 * from the constructor parameters, naming each after its parameter with the first letter
 * upper-cased. It then fills each row from the public property whose name equals that column name.
 * A type therefore round-trips only if its one public constructor uses supported types and its
 * parameter names match its property names in this way.
 */
using GarveNor.CodeContracts;
using ModelExchanger.BimPlus.Client.Contracts.Tools;
using ModelExchanger.BimPlus.Client.Models.DataTable;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace ModelExchanger.BimPlus.Client.Implementation.Tools
{
    public sealed class CustomTableMapper : ICustomTableMapper
    {
        /// <summary>
        /// Parameter types that map to a column type. Enums outside this map are written as Integer
        /// columns, and any other type is rejected in GetColumn.
        /// </summary>
        private readonly IReadOnlyDictionary<Type, BimPlusDataTableType> typeDictionary = new Dictionary<Type, BimPlusDataTableType>()
        {
            {typeof(int), BimPlusDataTableType.Integer },
            {typeof(double), BimPlusDataTableType.Real },
            {typeof(DateTime), BimPlusDataTableType.Time },
            {typeof(string), BimPlusDataTableType.String },
            {typeof(Guid), BimPlusDataTableType.BimObject },
            {typeof(bool), BimPlusDataTableType.Bool },
        };

        public IReadOnlyList<TObject> Translate<TObject>(BimPlusDataTable customTable)
        {
            Guard.IsNotNull(customTable, nameof(customTable));

            // Single throws unless the type has exactly one public constructor. Columns are
            // matched to its parameters by position only, so the table's column order and count
            // must equal the parameter list.
            ConstructorInfo constructorInfo = typeof(TObject).GetConstructors().Single();
            return customTable.Rows
                .Select(row => MapRowToNetObject<TObject>(customTable, row, constructorInfo))
                .ToArray();
        }

        private static TObject MapRowToNetObject<TObject>(BimPlusDataTable customTable, BimPlusDataTableRow row, ConstructorInfo constructorInfo)
        {
            List<object> values = new List<object>();

            for (int i = 0; i < customTable.Columns.Count; i++)
            {
                object value = MapColumnToObject(customTable, row, i);
                values.Add(value);
            }

            TObject result = (TObject)constructorInfo.Invoke(values.ToArray());
            return result;
        }

        private static object MapColumnToObject(BimPlusDataTable customTable, BimPlusDataTableRow row, int index)
        {
            BimPlusDataTableColumn column = customTable.Columns[index];

            object item = row.Items[index];

            // BimObject ids arrive as strings. Time values may already be DateTime; otherwise they
            // are parsed with the current culture. Integer values go through Convert.ToInt32, so a
            // double 7.6 becomes 8. Real, Bool and String items pass through unchanged and must
            // already match the parameter type.
            switch (column.TypeEnum)
            {
                case BimPlusDataTableType.BimObject:
                    return new Guid((string)item);
                case BimPlusDataTableType.Time:

                    if (item is DateTime result)
                    {
                        return result;
                    }

                    return DateTime.Parse((string)item);
                case BimPlusDataTableType.Integer:
                    return Convert.ToInt32(item);
                default:
                    return item;
            }
        }

        public BimPlusDataTable Translate<TObject>(IReadOnlyList<TObject> objectList)
        {
            Guard.IsNotNull(objectList, nameof(objectList));

            // Columns come from constructor parameters while values come from properties; Sort
            // joins the two by name.
            IReadOnlyList<BimPlusDataTableColumn> columns = SetupColumns<TObject>();

            IReadOnlyList<BimPlusDataTableRow> rows = SetupRows(objectList, columns);

            return new BimPlusDataTable(columns, rows);
        }

        private static IReadOnlyList<BimPlusDataTableRow> SetupRows<TObject>(IReadOnlyList<TObject> objectList, IReadOnlyList<BimPlusDataTableColumn> columns)
        {
            BimPlusDataTableRow[] rows = new BimPlusDataTableRow[objectList.Count];
            PropertyInfo[] properties = typeof(TObject).GetProperties();
            // Sorted once per call, not once per row, and reused for every object.
            IReadOnlyList<PropertyInfo> propertiesSorted = Sort(properties, columns);
            for (int i = 0; i < objectList.Count; i++)
            {
                BimPlusDataTableRow row = MapPropertiesToRow(objectList[i], columns, propertiesSorted);
                rows[i] = row;
            }

            return rows;
        }

        private static BimPlusDataTableRow MapPropertiesToRow<TObject>(TObject netObject, IReadOnlyList<BimPlusDataTableColumn> columns, IReadOnlyList<PropertyInfo> sortedProperties)
        {
            object[] rowItems = new object[sortedProperties.Count];

            for (int i = 0; i < sortedProperties.Count; i++)
            {
                object rowItem = MapPropertyToRowItem(netObject, columns[i], sortedProperties[i]);
                rowItems[i] = rowItem;
            }

            BimPlusDataTableRow row = new BimPlusDataTableRow(rowItems);
            return row;
        }

        /// <summary>
        /// Time values are written in invariant culture as yyyy-MM-ddTHH:mm:ss, without fraction or
        /// offset. BimObject Guids become their default string form, and every other value,
        /// including enum values, is stored as returned by the getter.
        /// </summary>
        private static object MapPropertyToRowItem<TObject>(TObject item, BimPlusDataTableColumn column, PropertyInfo propertyInfo)
        {
            object value = propertyInfo.GetMethod.Invoke(item, null);

            switch (column.TypeEnum)
            {
                case BimPlusDataTableType.Time:
                    DateTime time = (DateTime)value;
                    return time.ToString(@"yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
                case BimPlusDataTableType.BimObject:
                    return value.ToString();
            }

            return value;
        }

        private IReadOnlyList<BimPlusDataTableColumn> SetupColumns<TObject>()
        {
            ConstructorInfo constructorInfo = typeof(TObject).GetConstructors().Single();
            ParameterInfo[] constructorParameters = constructorInfo.GetParameters();

            BimPlusDataTableColumn[] columns = new BimPlusDataTableColumn[constructorParameters.Length];

            for (int i = 0; i < constructorParameters.Length; i++)
            {
                BimPlusDataTableColumn column = GetColumn(constructorParameters, i);
                columns[i] = column;
            }

            return columns;
        }

        private BimPlusDataTableColumn GetColumn(ParameterInfo[] constructorParameters, int index)
        {
            Type type = constructorParameters[index].ParameterType;

            if (!typeDictionary.TryGetValue(type, out BimPlusDataTableType bimPlusType))
            {
                if (type.IsEnum)
                {
                    // Enum parameters become Integer columns. On writing, MapPropertyToRowItem
                    // stores the enum value itself in the row.
                    return new BimPlusDataTableColumn(BimPlusDataTableType.Integer, FirstCharToUpper(constructorParameters[index].Name));
                }

                // Types with no column mapping, such as long or decimal, end up here.
                throw new NotSupportedException();
            }

            return new BimPlusDataTableColumn(bimPlusType, FirstCharToUpper(constructorParameters[index].Name));
        }

        /// <summary>
        /// Reorders the properties to column order. Names are compared case-sensitively, so a
        /// parameter "height" gives column "Height", which needs a property named exactly "Height".
        /// Single throws if no property matches.
        /// </summary>
        private static IReadOnlyList<PropertyInfo> Sort(PropertyInfo[] properties, IReadOnlyList<BimPlusDataTableColumn> columns)
        {
            PropertyInfo[] sortedProperties = new PropertyInfo[columns.Count];

            int index = 0;
            while (index < columns.Count)
            {
                sortedProperties[index] = properties.Single(property => string.Equals(property.Name, columns[index].Name));
                index++;
            }

            return sortedProperties;
        }

        /// <summary>
        /// Only the first character changes: "width" becomes "Width" and "x" becomes "X".
        /// char.ToUpper uses the current culture.
        /// </summary>
        private static string FirstCharToUpper(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            return char.ToUpper(value[0]) + value.Substring(1);
        }
    }
}
