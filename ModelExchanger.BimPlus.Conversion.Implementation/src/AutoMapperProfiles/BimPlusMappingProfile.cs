/*
 * Sets up two-way AutoMapper conversions between analysis-model objects and BimPlus data-access
 * objects. The base-interface maps include all derived types, so each concrete pair inherits the
 * ignored members and dictionary step. Subsoil values come from Subsoil-prefixed BimPlus
 * properties, and coordinate maps hand off to the concrete point or coordinate type.
 */
using AutoMapper;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.BimPlus.DataAccess.Models;
using ModelExchanger.BimPlus.DataAccess.Models.Interfaces;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using ModelExchanger.BimPlus.DataAccess.Models.Subtypes;
using ModelExchanger.Shared.Models.Interfaces;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
	public class BimPlusMappingProfile : Profile
	{
		public BimPlusMappingProfile()
		{
			#region AnalysisModel

			// These BimPlus-only members have no analysis-side source and are ignored;
			// TopologyName is then set from the source's runtime type name with generics removed.
			CreateMap<IAnalysisObject, IBimPlusObject>()
				.IncludeAllDerived()
				.ForMember(m => m.BimPlusId, opt => opt.Ignore())
				.ForMember(m => m.State, opt => opt.Ignore())
				.ForMember(m => m.TopologyName, opt => opt.Ignore())
				.ForMember(m => m.Children, opt => opt.Ignore())
				.AddDestinationItemToDictionary()
				.AfterMap((source, destination) =>
				{
					// A null destination has nothing to set, so the name step is skipped.
					if (destination == null)
					{
						return;
					}

					destination.TopologyName = source.GetType().GetTypeNameWithoutGenerics();
				});

			CreateMap<IBimPlusObject, IAnalysisObject>()
				.IncludeAllDerived()
				.AddDestinationItemToDictionary();

			// C2X and C2Y are plain numbers read as meganewtons per meter and wrapped in
			// ForcePerLength; the others copy straight across.
			CreateMap<IBimPlusHasSubsoil, Subsoil>()
				.ForMember(x => x.Name, opt => opt.MapFrom(x => x.SubsoilName))
				.ForMember(x => x.Description, opt => opt.MapFrom(x => x.SubsoilDescription))

				.ForMember(x => x.C1X, opt => opt.MapFrom(x => x.SubsoilC1X))
				.ForMember(x => x.C1Y, opt => opt.MapFrom(x => x.SubsoilC1Y))
				.ForMember(x => x.C1Z, opt => opt.MapFrom(x => x.SubsoilC1Z))
				.ForMember(x => x.Stiffness, opt => opt.MapFrom(x => x.SubsoilStiffness))

				.ForMember(x => x.C2X, opt => opt.MapFrom(x => UnitsNet.ForcePerLength.FromMeganewtonsPerMeter(x.SubsoilC2X)))
				.ForMember(x => x.C2Y, opt => opt.MapFrom(x => UnitsNet.ForcePerLength.FromMeganewtonsPerMeter(x.SubsoilC2Y)));

			// Include picks the concrete pair from the source's runtime type.
			CreateMap<ICoordinate, IBimPlusCoordinate>()
				.Include<StructuralPointConnection, BimPlusStructuralPointConnection>()
				.Include<Coordinate, BimPlusCoordinate>();

			CreateMap<IBimPlusCoordinate, ICoordinate>()
				.Include<BimPlusStructuralPointConnection, StructuralPointConnection>()
				.Include<BimPlusCoordinate, Coordinate>();
			#endregion
		}
	}
}
