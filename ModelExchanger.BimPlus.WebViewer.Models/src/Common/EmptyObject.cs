/*
 * Placeholder whose Others property yields null on every instance.
 */
using System.Collections.Generic;

namespace ModelExchanger.BimPlus.WebViewer.Models.Common
{
	public class EmptyObject
	{
		public Dictionary<string, Dictionary<string, object>> Others => null;
	}
}
