/*
 * Flattens one free-attribute definition into a string-keyed dictionary. Seven base keys are
 * always written, enum options are parsed into a nested dictionary, and the optional keys are
 * added only when their source value is present.
 */
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using ModelExchanger.BimPlus.Client.Models;

namespace ModelExchanger.BimPlus.WebViewer.Implementation.Attributes
{
    public class AttributeDefinitionConverter : IAttributeDefinitionConverter
    {
        public Dictionary<string, object> ConvertToDictionary(BimPlusApiFreeAttribute detail)
        {
            Guard.IsNotNull(detail, nameof(detail));

            // "group" is fixed to "Others" for every definition. The other base keys copy their
            // values as they are, even when those values are null.
            var dict = new Dictionary<string, object>
            {
                {"type", detail.Type},
                {"name", detail.Name},
                {"description", detail.Description},
                {"decimal", detail.Decimal},
                {"group", "Others"},
                {"id", detail.Id},
                {"visible", detail.Visible}
            };
            if (!string.IsNullOrWhiteSpace(detail.EnumDefinition))
            {
                // EnumDefinition reads as "key|value;key|value"; an entry without '|' is skipped
                // and for a repeated key the first entry is kept.
                dict.Add("enumdefinition",
                    detail.EnumDefinition.Split(';').Select(x => x.Split('|'))
                        .Where(x => x.Length > 1)
                        .Select(x => (x[0], x[1]))
                        .GroupBy(o => o.Item1)
                        .ToDictionary(g => g.Key, g => g.First().Item2));
            }

            dict.Add("changeable", detail.Changeable);
            // A null default value, a blank control type or unit, and a missing unit id leave
            // their keys out instead of storing null or empty values, so readers must test whether
            // a key exists.
            if (detail.DefaultValue != null)
            {
                dict.Add("defaultvalue", detail.DefaultValue);
            }

            if (string.IsNullOrWhiteSpace(detail.ControlType) == false)
            {
                dict.Add("control", detail.ControlType);
            }

            if (string.IsNullOrWhiteSpace(detail.Unit) == false)
            {
                dict.Add("unit", detail.Unit);
            }

            if (detail.UnitId.HasValue)
            {
                dict.Add("unitid", detail.UnitId);
            }

            return dict;
        }
    }
}
