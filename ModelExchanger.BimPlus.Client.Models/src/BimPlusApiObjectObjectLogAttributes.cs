using System;

namespace ModelExchanger.BimPlus.Client.Models
{
    /// <summary>
    /// The "objectlog" group: when the server created and last changed an object.
    /// </summary>
    public class BimPlusApiObjectObjectLogAttributes
    {
        public DateTime Created { get; set; }

        public DateTime Modified { get; set; }
    }
}
