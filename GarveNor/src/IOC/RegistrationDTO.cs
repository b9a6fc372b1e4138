/*
 * Pairs an interface type with the class to register for it; neither value is checked.
 */
using System;

namespace GarveNor.IOC
{
	public class RegistrationDTO
	{
		public RegistrationDTO(Type interfaceType, Type implementationType)
		{
			InterfaceType = interfaceType;
			ImplementationType = implementationType;
		}

		public Type InterfaceType { get; }
		public Type ImplementationType { get; }
	}
}
