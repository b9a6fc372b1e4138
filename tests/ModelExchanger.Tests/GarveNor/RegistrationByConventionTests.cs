/*
 * Tests registration by convention against probe types declared here. Scanning this test assembly
 * must map an interface that has one implementing class to that class. It must leave out an
 * interface that two classes implement, and any interface on the black list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor.IOC;
using Xunit;

namespace ModelExchanger.Tests.GarveNor
{
    /// <summary>
    /// The probes sit in the test assembly so that the scan finds them. They have no members
    /// because only their type relations matter.
    /// </summary>
    public interface ISingleImplementationProbe { }
    public interface ISharedImplementationProbe { }
    public sealed class SingleImplementationProbe : ISingleImplementationProbe { }
    public sealed class SharedImplementationProbeA : ISharedImplementationProbe { }
    public sealed class SharedImplementationProbeB : ISharedImplementationProbe { }

    public class RegistrationByConventionTests
    {
        [Fact]
        public void RegistersAClassUnderItsInterfaceAndDropsAnInterfaceThatTwoClassesImplement()
        {
            var registrations = new RegistrationByConvention().GetAllRegistrationsByConvention(new[] { typeof(RegistrationByConventionTests).Assembly });

            var single = Assert.Single(registrations, r => r.InterfaceType == typeof(ISingleImplementationProbe));
            Assert.Equal(typeof(SingleImplementationProbe), single.ImplementationType);
            // SharedImplementationProbeA and SharedImplementationProbeB both implement this
            // interface, so no single implementation can be chosen and no registration is
            // expected.
            Assert.DoesNotContain(registrations, r => r.InterfaceType == typeof(ISharedImplementationProbe));
        }

        [Fact]
        public void BlackListedInterfacesAreLeftOut()
        {
            // This is the same scan as the first test but with the single-implementation interface
            // black-listed, so the only expected change is that this interface's registration is
            // gone.
            var registrations = new RegistrationByConvention().GetAllRegistrationsByConvention(new[] { typeof(RegistrationByConventionTests).Assembly },
                                                                                               blackList: new HashSet<Type> { typeof(ISingleImplementationProbe) });

            Assert.DoesNotContain(registrations, r => r.InterfaceType == typeof(ISingleImplementationProbe));
        }
    }
}
