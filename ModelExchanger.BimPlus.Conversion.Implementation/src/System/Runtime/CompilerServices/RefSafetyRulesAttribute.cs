namespace System.Runtime.CompilerServices
{
    using System;

    /// <summary>The attribute is used to indicate the version of C# rules used for ref safety analysis</summary>
    [AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
    internal sealed class RefSafetyRulesAttribute : System.Attribute
    {
        /// <summary>
        /// Holds the version indicator passed to the constructor.
        /// </summary>
        public readonly int Version;

        #region Constructors and Destructors

        /// <summary>Construct the attribute with a given version indicator</summary>
        public RefSafetyRulesAttribute(int d)
        {
            // The attribute applies only to a module, once, and is not inherited.
            this.Version = d;
        }

        #endregion
    }
}
