namespace ModelExchanger.BimPlus.Client.Models
{
    /// <summary>
    /// The "general" group of an object or a relation.
    /// </summary>
    public class BimPlusApiObjectGeneralAttributes
    {
        public BimPlusApiObjectGeneralAttributes()
        {
        }

        public BimPlusApiObjectGeneralAttributes(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Position of a relation among the relations of its object, counted from 1.
        /// </summary>
        public int? OrderNumber { get; set; }

        /// <summary>
        /// Revision number of the division an object was read from, when the server gives it.
        /// </summary>
        public int? Revision { get; set; }
    }
}
