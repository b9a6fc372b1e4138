/*
 * Attribute allowed only on modules, once each and not inherited, that stores an integer in its
 * public readonly Version field.
 */
using System;

namespace System.Runtime.CompilerServices {
	[AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
	internal sealed class RefSafetyRulesAttribute : Attribute
	{
		public readonly int Version;

		public RefSafetyRulesAttribute(int i) { this.Version = i; }
	}
}
