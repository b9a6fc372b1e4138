/*
 * Contract for reading the Attributes data of one BimPlus object, given that object's
 * configuration.
 */
using ModelExchanger.BimPlus.DataAccess.Contracts;
using ModelExchanger.BimPlus.DataAccess.Models;

namespace ModelExchanger.BimPlus.WebViewer.Implementation.Objects
{
    public interface IObjectAttributeService
    {
        ModelExchanger.BimPlus.WebViewer.Models.Data.Attributes GetAttributes(IBimPlusObject bimPlusObject, IBimPlusObjectConfiguration objectConfiguration);
    }
}
