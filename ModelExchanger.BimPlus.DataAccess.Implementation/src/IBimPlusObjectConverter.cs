/*
 * Converts in both directions between model objects and API objects. Building an API object needs
 * project, model and topology IDs, a project offset, and flags that skip geometry or relations.
 */
using ModelExchanger.BimPlus.Client.Models;
using ModelExchanger.BimPlus.DataAccess.Models;

namespace ModelExchanger.BimPlus.DataAccess.Implementation
{
    public interface IBimPlusObjectConverter
    {
        BimPlusApiObject ConvertToBimPlusApiObject(System.Guid projectId,
            System.Guid modelId,
            System.Guid topologyId,
            IBimPlusObject bimPlusObject, 
            bool skipGeometry,
            bool skipRelations, 
            BimPlusApiProjectOffset offSet);
        IBimPlusObject ConvertFromBimPlusApiObject(BimPlusApiObject obj);
    }
}
