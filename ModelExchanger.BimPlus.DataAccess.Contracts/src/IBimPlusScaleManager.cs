/*
 * Scales numeric values per load case after being initialized with a list of BIMPLUS objects, and
 * reports each load case's maximum value.
 */
namespace ModelExchanger.BimPlus.DataAccess.Contracts
{
    using System.Collections.Generic;
    using Models;

    public interface IBimPlusScaleManager
    {
        void Initialize(IReadOnlyList<IBimPlusObject> bimPlusObjects);

        double Scale(string loadCase, double value);

        double GetMaxValueForLoadCase(string loadCase);
    }
}
