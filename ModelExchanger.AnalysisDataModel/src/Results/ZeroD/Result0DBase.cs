/*
 * Base for node results that records the 0D result type passed by each subclass constructor.
 */
using ModelExchanger.AnalysisDataModel.Enums.Results;

namespace ModelExchanger.AnalysisDataModel.Results.ZeroD
{
	[System.Obsolete]
	public abstract class Result0DBase : ResultBase
	{
		protected Result0DBase(Result0DTypes type)
		{
			ResultType = type;
		}

		public Result0DTypes ResultType { get; private set; }
	}

}
