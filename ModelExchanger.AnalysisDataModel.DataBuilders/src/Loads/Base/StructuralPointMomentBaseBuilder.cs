/*
 * Generic base for builders of point moments. Derived builders supply the concrete model through
 * CreateModelObject, after which CreateModel writes direction, load type and coordinate system
 * onto it, so those three values always come from this builder. Load case and value are held in
 * protected fields for derived builders.
 */
using GarveNor;
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using UnitsNet;
using UnitsNet.Units;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.Loads.Base
{
	public abstract class StructuralPointMomentBaseBuilder<TStructuralPointMoment, TBuilder> : BuilderBase<TStructuralPointMoment, TBuilder>
		where TStructuralPointMoment : StructuralPointLoadBase<Torque, MomentDirection>
		where TBuilder : StructuralPointMomentBaseBuilder<TStructuralPointMoment, TBuilder>, new()
	{
		protected override string NamePrefix => "M";

		protected sealed override TStructuralPointMoment CreateModel()
		{
			// Direction, type and coordinate system are assigned after the derived object exists,
			// overriding any values it set.
			var model = CreateModelObject();

			model.Direction = _direction;
			model.Type = _type;
			model.CoordinateSystem = _coordinateSystem;

			return model;
		}

		protected abstract TStructuralPointMoment CreateModelObject();

		protected StructuralLoadCase LoadCase = StructuralLoadCaseBuilder.Create();

		//Backing store
		private MomentDirection _direction = MomentDirection.Z;
		private FlexibleEnum<ActionLoadType> _type = new FlexibleEnum<ActionLoadType>(ActionLoadType.Standard);
		private CoordinateSystem _coordinateSystem = CoordinateSystem.Local;

		protected Torque Value = Torque.FromKilonewtonMeters(7.5);

		public TBuilder WithLoadCase(StructuralLoadCase item)
		{
			LoadCase = item;
			return This();
		}

		public TBuilder WithValue(Torque value)
		{
			Value = value;
			return This();
		}

		public TBuilder WithDirection(MomentDirection direction)
		{
			_direction = direction;
			return This();
		}

		public TBuilder WithType(ActionLoadType type)
		{
			// Both WithType overloads replace _type with a new FlexibleEnum, so the last call wins
			// whichever form it used.
			_type = new FlexibleEnum<ActionLoadType>(type);
			return This();
		}

		public TBuilder WithType(string type)
		{
			_type = new FlexibleEnum<ActionLoadType>(type);
			return This();
		}

		public TBuilder WithCoordinateSystem(CoordinateSystem value)
		{
			_coordinateSystem = value;
			return This();
		}

		private TBuilder This()
		{
			// The constraint makes TBuilder derive from this type, which lets each fluent method
			// hand back the derived builder type.
			return (TBuilder)this;
		}
	}
}
