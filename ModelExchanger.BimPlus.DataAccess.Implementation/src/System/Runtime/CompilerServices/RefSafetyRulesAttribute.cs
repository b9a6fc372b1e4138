/*
 * Declares an internal attribute, allowed once per module, that keeps the integer given to its
 * constructor in Version.
 */
using System;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
    internal sealed class RefSafetyRulesAttribute : Attribute
    {
        public readonly int Version;

        public RefSafetyRulesAttribute(int t)
        {
            Version = t;
        }
    }
}
