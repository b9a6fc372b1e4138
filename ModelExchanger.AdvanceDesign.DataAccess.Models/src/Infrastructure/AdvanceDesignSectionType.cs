namespace ModelExchanger.AdvanceDesign.DataAccess.Models.Infrastructure
{
	/// <summary>
	/// Default is 0, so an unset value reads as AdvanceDesignSection: one object per row. An
	/// InformationSection is one object whose properties stand one per row.
	/// </summary>
	public enum AdvanceDesignSectionType
	{
		AdvanceDesignSection = 0,
		InformationSection = 1
	}
}
