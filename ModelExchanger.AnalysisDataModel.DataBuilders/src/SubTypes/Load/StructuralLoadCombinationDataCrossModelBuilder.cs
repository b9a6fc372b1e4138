/*
 * Generic builder for StructuralLoadCombinationDataBase entries that refer to a load case of any
 * class type with a name and an id. CreateModel passes the stored load case, factor and multiplier
 * straight to the constructor. The factor starts at 1.5 and the multiplier at 0.6598, and each
 * With method replaces one value and returns the builder.
 */
using GarveNor;
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.AnalysisDataModel.Subtypes.Load;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.SubTypes.Load
{
    public sealed class StructuralLoadCombinationDataCrossModelBuilder<TReference> : BuilderBase<StructuralLoadCombinationDataBase<TReference>, StructuralLoadCombinationDataCrossModelBuilder<TReference>>
        where TReference : class, IHasName, IHasId
    {
        #region Default objects

        private double factor = 1.5;
        private double multiplier = 0.6598;
        /// <summary>
        /// Null until WithLoadCase is called, since TReference is a class, so a build without it
        /// passes a null load case.
        /// </summary>
        private TReference loadCase;
        #endregion

        protected override string NamePrefix
        {
            get { return "CoData"; }
        }

        protected override StructuralLoadCombinationDataBase<TReference> CreateModel()
        {
            // No Name or Id is passed, so the NamePrefix above does not reach the built data here.
            var loadFactor = new StructuralLoadCombinationDataBase<TReference>(loadCase, factor, multiplier);

            return loadFactor;
        }

        #region With Functions

        public StructuralLoadCombinationDataCrossModelBuilder<TReference> WithFactor(double value)
        {
            factor = value;
            return this;
        }

        public StructuralLoadCombinationDataCrossModelBuilder<TReference> WithMultiplier(double value)
        {
            multiplier = value;
            return this;
        }

        public StructuralLoadCombinationDataCrossModelBuilder<TReference> WithLoadCase(TReference value)
        {
            loadCase = value;
            return this;
        }

        #endregion
    }
}
