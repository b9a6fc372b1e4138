namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Loads
{
    using System.Linq;

    using FluentValidation;

    using ModelExchanger.AnalysisDataModel.Enums;
    using ModelExchanger.AnalysisDataModel.Loads;

    /// <summary>
    /// Validation for <see cref="StructuralLoadCase"/>
    /// </summary>
    public sealed class StructuralLoadCaseValidator : AnalysisObjectValidator<StructuralLoadCase>
    {
        /// <summary>
        /// Permanent load types
        /// </summary>
        private readonly LoadCaseType[] PermanentLoadTypes =
        {
            LoadCaseType.OtherPermanent,
            LoadCaseType.AssemblyOn,
            LoadCaseType.AssemblyOff,
            LoadCaseType.Dead,
            LoadCaseType.Shrinkage,
            LoadCaseType.Prestress,
            LoadCaseType.SelfWeightCalculated
        };

        /// <summary>
        /// Variable load types
        /// </summary>
        private readonly LoadCaseType[] VariableLoadTypes =
        {
            LoadCaseType.OtherVariable,
            LoadCaseType.Buoyancy,
            LoadCaseType.Equipment,
            LoadCaseType.Live,
            LoadCaseType.FloorLive,
            LoadCaseType.LiveLoadReduction,
            LoadCaseType.Accompanying,
            LoadCaseType.Rain,
            LoadCaseType.Snow,
            LoadCaseType.Wind,
            LoadCaseType.HoIn,
            LoadCaseType.Creep,
            LoadCaseType.VibrationInducedVariation,
            LoadCaseType.Temperature
        };

        /// <summary>
        /// Accidental load types
        /// </summary>
        private readonly LoadCaseType[] AccidentalLoadTypes =
        {
            LoadCaseType.Accidental,
            LoadCaseType.Seismic
        };

        /// <summary>
        /// Determines whether the given type is a permanent load type
        /// </summary>
        /// <param name="type">The <see cref="LoadCaseType"/></param>
        /// <returns>True if the type is a permanent load type</returns>
        private bool IsPermanent(LoadCaseType type)
        {
            // Linear search over a seven-entry array; the three lists share no value, so a type
            // matches at most one of these checks, and a type listed in none of them returns false
            // from all three.
            return this.PermanentLoadTypes.Contains(type);
        }

        /// <summary>
        /// Determines whether the given type is a variable load type
        /// </summary>
        /// <param name="type">The <see cref="LoadCaseType"/></param>
        /// <returns>True if the type is a variable load type</returns>
        private bool IsVariable(LoadCaseType type)
        {
            // Creep, Temperature and LiveLoadReduction count as variable here, not permanent;
            // moving a type between arrays changes which check accepts it.
            return this.VariableLoadTypes.Contains(type);
        }

        /// <summary>
        /// Determines whether the given type is an accidental load type
        /// </summary>
        /// <param name="type">The <see cref="LoadCaseType"/></param>
        /// <returns>True if the type is an accidental load type</returns>
        private bool IsAccidental(LoadCaseType type)
        {
            // Seismic is grouped with Accidental, so both answer true here and false from the
            // permanent and variable checks.
            return this.AccidentalLoadTypes.Contains(type);
        }
    }
}
