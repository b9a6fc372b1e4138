/*
 * Builds StructuralMaterial test models from preset values that any With method can replace.
 * CreateModel passes Id, Name, type and quality to the constructor and sets the remaining fields
 * through an object initializer, so the values present when CreateModel runs are the ones the
 * model receives.
 */
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Libraries;
using UnitsNet;
using UnitsNet.Units;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.Libraries
{
	public sealed class StructuralMaterialBuilder : BuilderBase<StructuralMaterial, StructuralMaterialBuilder>
	{
		protected override string NamePrefix => "MAT";

		/// <summary>
		/// Preset values used when no With method overrides them; type, subType, designProperties
		/// and structuralName have no preset and keep their default or null.
		/// </summary>
		private string quality = "C20/25";
		private Density unitMass = Density.FromKilogramsPerCubicMeter(2500);
		private Pressure eModulus = Pressure.FromMegapascals(1000000);
		private Pressure gModulus = Pressure.FromMegapascals(1000000000);
		private double poissonCoefficient = 4;

		private CoefficientOfThermalExpansion thermalExpansion =

			CoefficientOfThermalExpansion.FromInverseKelvin(5);

		private MaterialType type;
		private string subType;
		private string designProperties;
		private string structuralName;

		protected override StructuralMaterial CreateModel()
		{
			return new StructuralMaterial(Id, Name, type, quality)
			{
				UnitMass = unitMass,
				EModulus = eModulus,
				GModulus = gModulus,
				PoissonCoefficient = poissonCoefficient,
				ThermalExpansion = thermalExpansion,
				Subtype = subType,
				DesignProperties = designProperties,
				StructuralName = structuralName
			};
		}

		public StructuralMaterialBuilder WithStructuralName(string structuralNameValue)
		{
			structuralName = structuralNameValue;
			return this;
		}

		/// <summary>
		/// Assigns both fields together, so calling it without subTypeValue resets a subtype set by
		/// an earlier call back to null.
		/// </summary>
		public StructuralMaterialBuilder WithType(MaterialType typeValue, string subTypeValue = null)
		{
			type = typeValue;
			subType = subTypeValue;

			return this;
		}

		public StructuralMaterialBuilder WithQuality(string qualityValue)
		{
			quality = qualityValue;
			return this;
		}

		public StructuralMaterialBuilder WithUnitMass(Density unitMassValue)
		{
			unitMass = unitMassValue;
			return this;
		}

		public StructuralMaterialBuilder WithEModulus(Pressure eModulusValue)
		{
			eModulus = eModulusValue;
			return this;
		}

		public StructuralMaterialBuilder WithGModulus(Pressure gModulusValue)
		{
			gModulus = gModulusValue;
			return this;
		}

		public StructuralMaterialBuilder WithPoissonCoefficient(double coefficientValue)
		{
			poissonCoefficient = coefficientValue;
			return this;
		}

		public StructuralMaterialBuilder WithThermalExpansion(CoefficientOfThermalExpansion expansion)
		{
			thermalExpansion = expansion;
			return this;
		}

		public StructuralMaterialBuilder WithDesignProperties(string value)
		{
			designProperties = value;
			return this;
		}
	}
}
