/*
 * Holds a division's discipline as an id and name, both fixed once the constructor sets them.
 */
using System;

namespace ModelExchanger.BimPlus.Client.Models
{
    /// <summary>
    /// Immutable discipline of a division.
    /// </summary>
    public sealed class BimPlusApiDiscipline
    {
        /// <summary>
        /// Both values are stored as given: a null name or Guid.Empty id is kept unchanged.
        /// </summary>
        public BimPlusApiDiscipline(Guid id, string name)
        {
            Id = id;
            Name = name;
        }

        public Guid Id { get; }
        public string Name { get; }
    }
}
