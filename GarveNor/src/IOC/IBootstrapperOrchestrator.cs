/*
 * Returns the bootstrapper for an assembly, given either the assembly or its name.
 */
using System.Reflection;

namespace GarveNor.IOC
{
    public interface IBootstrapperOrchestrator
    {
        IBootstrapper GetBootstrapper(Assembly asm);
        IBootstrapper GetBootstrapper(string assemblyName);
    }
}
