using System;

namespace ModelExchanger.BimPlus.Client.Models
{
    /// <summary>
    /// A cross-section of the server's content library, as found by name.
    /// </summary>
    public class BimPlusApiCrossSection
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }
}
