using GarveNor;
using System;
using System.Collections.Generic;

namespace ModelExchanger.BimPlus.DataAccess.Models
{
    /// <summary>
    /// [Flags] lets a state such as Deleted | HasBeenReplaced print and parse as a combination.
    /// </summary>
    [Flags]
    public enum BimPlusObjectState
    {
        Unchanged = 0,
        Updated = 1,
        New = 2,
        Deleted = 4,
        HasBeenReplaced = 8,
        HasReplaced = 16
    }

    /// <summary>
    /// Objects form a tree through Children; Id is the local identity, while BimPlusId stays null
    /// until the service assigns one.
    /// </summary>
    public interface IBimPlusObject : IHasIdName
    {
        string Name { get; set; }
        Guid Id { get; set; }
        Guid? BimPlusId { get; set; }
        BimPlusObjectState State { get; set; }
        string TopologyName { get; set; }
        IReadOnlyList<IBimPlusObject> Children { get; }
    }
}
