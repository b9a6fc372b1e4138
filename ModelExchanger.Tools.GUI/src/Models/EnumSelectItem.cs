/*
 * Pairs an enum value with its member name as display text, for example to bind enum choices to a
 * list.
 */
using System;

namespace ModelExchanger.Tools.GUI.Models
{
    public class EnumSelectItem<T> 
        where T : Enum
    {
        public EnumSelectItem(T value)
        {
            this.DisplayValue = Enum.GetName(typeof(T), value);
            this.Value = value;
        }

        public string DisplayValue { get; set; }

        public T Value { get; set; }
    }
}
