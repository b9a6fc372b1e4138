/*
 * Returns the given BIMPLUS objects reordered by the dependencies between them, as a read-only
 * list.
 */
namespace ModelExchanger.BimPlus.DataAccess.Contracts
{
    using System.Collections.Generic;
    using Models;

    public interface IBimPlusObjectSorter
    {
        IReadOnlyList<IBimPlusObject> OrderByDependency(IReadOnlyList<IBimPlusObject> bimPlusObjects);
    }
}
