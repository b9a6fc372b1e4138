namespace ModelExchanger.AdvanceDesign.DataAccess.Models.Infrastructure
{
	/// <summary>
	/// Default is 0, so an unset value reads as Default.
	/// </summary>
	public enum AdvanceDesignSectionType
	{
		Default = 0,
		Information = 1
	}
}
