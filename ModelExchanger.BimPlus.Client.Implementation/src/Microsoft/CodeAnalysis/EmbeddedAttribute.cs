/*
 * Empty sealed attribute with no members beyond its constructor, visible only inside this
 * assembly.
 */
using System;

namespace Microsoft.CodeAnalysis {
	internal sealed class EmbeddedAttribute : System.Attribute {
		public EmbeddedAttribute() { }
	}
}
