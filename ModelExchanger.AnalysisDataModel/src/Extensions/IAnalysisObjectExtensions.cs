namespace ModelExchanger.AnalysisDataModel.Extensions
{
	/// <summary>
	/// Methods that extend analysis object functionality.
	/// </summary>
	public static class IAnalysisObjectExtensions
	{
		/// <summary>
		/// Converts analysis object instance to object identifier.
		/// </summary>
		/// <param name="instance">Analysis object instance.</param>
		/// <returns>New AnalysisObjectIdentifier instance.</returns>
		public static AnalysisObjectIdentifier ToObjectIdentifier(this IAnalysisObject instance)
		{
			// The runtime type name is used, so subclasses produce their own type name rather than
			// the declared one.
			return new AnalysisObjectIdentifier(instance.Id.ToString(), instance.Name, instance.GetType().Name);
		}
	}
}
