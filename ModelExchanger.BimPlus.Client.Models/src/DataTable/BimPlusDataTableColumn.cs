/*
 * Column with a name and a type enum, both passed to Guard checks before being stored. TypeEnum
 * gives typed access in code, but JSON skips it.
 */
using System;
using GarveNor.CodeContracts;
using Newtonsoft.Json;

namespace ModelExchanger.BimPlus.Client.Models.DataTable
{
    /// <summary>
    /// Column definition. Type is serialised as the enum name, such as "Real".
    /// </summary>
    public class BimPlusDataTableColumn
    {
        public BimPlusDataTableColumn(
            BimPlusDataTableType type,
            string name)
        {
            Guard.IsNotNullOrWhiteSpace(name, nameof(name));
            Guard.IsDefined(type, nameof(type));
            // ToString on a defined enum value gives the member name; for example,
            // BimPlusDataTableType.Bool becomes "Bool".
            Type = type.ToString();
            TypeEnum = type;
            Name = name;
        }

        public string Type { get; }
        [JsonIgnore]
        public BimPlusDataTableType TypeEnum { get; }
        public string Name { get; }
    }

    /// <summary>
    /// Member order fixes the underlying values, from Integer = 0 to Bool = 5, so reordering the
    /// members changes them.
    /// </summary>
    public enum BimPlusDataTableType
    {
        Integer,
        Time,
        String,
        Real,
        BimObject,
        Bool
    }
}
