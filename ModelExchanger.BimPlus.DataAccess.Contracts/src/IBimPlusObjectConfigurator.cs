/*
 * Holds the object configurations and looks one up by its BIMPLUS element type Guid.
 */
namespace ModelExchanger.BimPlus.DataAccess.Contracts
{
    using System;
    using GarveNor.FluentConfiguration;

    public interface IBimPlusObjectConfigurator : IObjectConfigurator<IBimPlusObjectConfiguration>
    {
        IBimPlusObjectConfiguration GetConfiguration(Guid elementType);
    }
}
