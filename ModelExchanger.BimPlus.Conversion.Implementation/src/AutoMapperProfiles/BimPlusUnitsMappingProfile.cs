using AutoMapper;
using UnitsNet;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
    /// <summary>
    /// The platform keeps quantities as plain numbers; the analysis model keeps them as UnitsNet
    /// values. Members that the other profiles map by name alone (coordinates, positions, load
    /// values, stiffnesses, material constants) go through these maps, in the units the explicit
    /// maps use for the same values: metres, degrees, kN, kN·m, kN·m/m, kN/m², MN/m and MN·m/rad
    /// for stiffnesses, MN/m³ for subsoil, kg/m³, 1/K and °C. Nullable values follow, null stays
    /// null.
    /// </summary>
    public sealed class BimPlusUnitsMappingProfile : Profile
    {
        public BimPlusUnitsMappingProfile()
        {
            CreateMap<Length, double>().ConvertUsing(x => x.Meters);
            CreateMap<double, Length>().ConvertUsing(x => Length.FromMeters(x));
            CreateMap<Angle, double>().ConvertUsing(x => x.Degrees);
            CreateMap<double, Angle>().ConvertUsing(x => Angle.FromDegrees(x));
            CreateMap<Area, double>().ConvertUsing(x => x.SquareMillimeters);
            CreateMap<double, Area>().ConvertUsing(x => Area.FromSquareMillimeters(x));
            CreateMap<Force, double>().ConvertUsing(x => x.Kilonewtons);
            CreateMap<double, Force>().ConvertUsing(x => Force.FromKilonewtons(x));
            CreateMap<Torque, double>().ConvertUsing(x => x.KilonewtonMeters);
            CreateMap<double, Torque>().ConvertUsing(x => Torque.FromKilonewtonMeters(x));
            CreateMap<TorquePerLength, double>().ConvertUsing(x => x.KilonewtonMetersPerMeter);
            CreateMap<double, TorquePerLength>().ConvertUsing(x => TorquePerLength.FromKilonewtonMetersPerMeter(x));
            CreateMap<Pressure, double>().ConvertUsing(x => x.KilonewtonsPerSquareMeter);
            CreateMap<double, Pressure>().ConvertUsing(x => Pressure.FromKilonewtonsPerSquareMeter(x));
            // Line load values are mapped explicitly in kN/m; by name only stiffnesses are left.
            CreateMap<ForcePerLength, double>().ConvertUsing(x => x.MeganewtonsPerMeter);
            CreateMap<double, ForcePerLength>().ConvertUsing(x => ForcePerLength.FromMeganewtonsPerMeter(x));
            CreateMap<RotationalStiffness, double>().ConvertUsing(x => x.MeganewtonMetersPerRadian);
            CreateMap<double, RotationalStiffness>().ConvertUsing(x => RotationalStiffness.FromMeganewtonMetersPerRadian(x));
            CreateMap<RotationalStiffnessPerLength, double>().ConvertUsing(x => x.MeganewtonMetersPerRadianPerMeter);
            CreateMap<double, RotationalStiffnessPerLength>().ConvertUsing(x => RotationalStiffnessPerLength.FromMeganewtonMetersPerRadianPerMeter(x));
            CreateMap<SpecificWeight, double>().ConvertUsing(x => x.MeganewtonsPerCubicMeter);
            CreateMap<double, SpecificWeight>().ConvertUsing(x => SpecificWeight.FromMeganewtonsPerCubicMeter(x));
            CreateMap<Density, double>().ConvertUsing(x => x.KilogramsPerCubicMeter);
            CreateMap<double, Density>().ConvertUsing(x => Density.FromKilogramsPerCubicMeter(x));
            CreateMap<CoefficientOfThermalExpansion, double>().ConvertUsing(x => x.PerKelvin);
            CreateMap<double, CoefficientOfThermalExpansion>().ConvertUsing(x => CoefficientOfThermalExpansion.FromPerKelvin(x));
            CreateMap<Temperature, double>().ConvertUsing(x => x.DegreesCelsius);
            CreateMap<double, Temperature>().ConvertUsing(x => Temperature.FromDegreesCelsius(x));
        }
    }
}
