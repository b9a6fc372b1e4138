/*
 * Defines an empty, sealed attribute that is visible only inside its assembly.
 */
namespace Microsoft.CodeAnalysis
{
    using System;

    internal sealed class EmbeddedAttribute : Attribute
    {
    }
}
