/*
 * One side of a comparison entry: an object's id, type and name.
 */
using System;

namespace ModelExchanger.BimPlus.Client.Models
{
    public class BimPlusApiRevisionComparisonObject
    {
        public Guid Id { get; set; }

        public string Type { get; set; }

        public string Name { get; set; }
    }
}
