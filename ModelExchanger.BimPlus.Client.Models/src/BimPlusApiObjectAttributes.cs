using System;
using System.Collections.Generic;

namespace ModelExchanger.BimPlus.Client.Models
{
    /// <summary>
    /// The attribute groups of an object. Content is keyed by attribute id; Location and Allplan
    /// by attribute name.
    /// </summary>
    public class BimPlusApiObjectAttributes
    {
        public BimPlusApiObjectAttributes()
        {
            // Content and Geometry start non-null, so readers can look up content attributes and
            // attach a downloaded polyeder to any object without a null check.
            Content = new Dictionary<Guid, object>();
            Geometry = new BimPlusApiObjectGeometryAttributes();
        }

        public IDictionary<Guid, object> Content { get; set; }

        public BimPlusApiObjectElementAttributes Element { get; set; }

        public BimPlusApiObjectGeneralAttributes General { get; set; }

        public IDictionary<string, object> Location { get; set; }

        public BimPlusApiObjectObjectLogAttributes ObjectLog { get; set; }

        public BimPlusApiObjectGeometryAttributes Geometry { get; set; }

        public IDictionary<string, object> Allplan { get; set; }
    }
}
