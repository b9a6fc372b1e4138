/*
 * Gives the optional native geometry library path for BimPlus bootstrapping.
 */
namespace ModelExchanger.BimPlus.Integration.Bootstrapper;

public interface IBimPlusModuleConfiguration
{
    string NativeGeometryDLLPath { get; }
}
