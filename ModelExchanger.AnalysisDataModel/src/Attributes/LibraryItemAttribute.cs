using System;

namespace ModelExchanger.AnalysisDataModel.Attributes
{
    /// <summary>
    /// Marks an analysis object type as a library item (materials, cross sections): an object that other objects
    /// refer to rather than one that describes the structure itself.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class LibraryItemAttribute : Attribute
    {
    }
}
