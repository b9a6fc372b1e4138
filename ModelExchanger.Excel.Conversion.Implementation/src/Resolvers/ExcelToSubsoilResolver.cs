using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using ModelExchanger.AnalysisDataModel.Subtypes;
using SAF.DataAccess.Models.Interfaces;

namespace ModelExchanger.Excel.Conversion.Implementation.Resolvers
{
	/// <summary>
	/// Interface implementation capable of converting a subsoil
	/// in Excel format to a subsoil in analysis data model format.
	/// </summary>
	public sealed class ExcelToSubsoilResolver : IExcelToSubsoilResolver, IValueResolver<IExcelHasSubsoil, object, Subsoil>
	{
		/// <summary>
		/// The cache lives as long as this resolver instance and is shared across every Resolve
		/// call until ClearCache is called.
		/// </summary>
		private readonly HashSet<Subsoil> subsoils = new HashSet<Subsoil> ( );

		/// <inheritdoc />
		public Subsoil Resolve ( IExcelHasSubsoil source , object destination , Subsoil destMember , ResolutionContext context )
		{
			var parsed = context.Mapper.Map<Subsoil> ( source );

			// Ignore setting null subsoil names
			if ( parsed.Name is null )
				return null;

			// Check if cached.
			Subsoil subsoil = subsoils.SingleOrDefault ( subsoil => subsoil.Equals ( parsed ) );
			// Only the first subsoil equal to a given one is stored, and later equal subsoils
			// return that first instance so references are shared. SingleOrDefault relies on the
			// set never holding two equal entries.
			if ( subsoil is null )
				subsoils.Add ( parsed );

			return subsoil ?? parsed;
		}

		/// <inheritdoc />
		public int Count => subsoils.Count;

		/// <inheritdoc />
		public void ClearCache ( ) { subsoils.Clear ( ); }

		/// <inheritdoc />
		public IReadOnlyList<Subsoil> Subsoils => subsoils.ToArray ( );
	}
}
