/*
 * Returns the registered sheet writer for a worksheet type, matching on the writer's concrete
 * class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using ModelExchanger.Excel.DataAccess.Contracts;
using ModelExchanger.Excel.DataAccess.Models.Infrastructure;

namespace ModelExchanger.Excel.DataAccess.Implementation.Writers
{
	/// <inheritdoc />
	public class ExcelWorksheetWriterRepository : IExcelWorksheetWriterRepository
	{
		/// <summary>
		/// Searched again on every Get call; the lookup is not cached.
		/// </summary>
		private readonly IEnumerable<IExcelWorksheetWriter> writers;

		#region Constructors

		/// <summary>
		/// Initializes a new instance of <see cref="ExcelWorksheetWriterRepository"/>.
		/// </summary>
		/// <param name="writers">All available <see cref="IExcelWorksheetWriter"/>.</param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="writers"/>
		/// is <c>null</c>.
		/// </exception>
		public ExcelWorksheetWriterRepository(IEnumerable<IExcelWorksheetWriter> writers)
		{
			this.writers = Guard.IsNotNull(writers, nameof(writers));
		}

		#endregion

		#region Public

		/// <inheritdoc />
		public IExcelWorksheetWriter Get(ExcelWorksheetType type)
		{
			switch (type)
			{
				case ExcelWorksheetType.Worksheet:
					// Single throws InvalidOperationException when no writer of the class is
					// registered or more than one is, so each writer class must appear exactly
					// once.
					return writers.Single(writer => writer is ExcelWorksheetWriter);
				case ExcelWorksheetType.InformationWorksheet:
					return writers.Single(writer => writer is ExcelInformationWorksheetWriter);
				case ExcelWorksheetType.MultipleTablesWorksheet:
					return writers.Single(writer => writer is ExcelWorksheetMultipleTablesWriter);
				default:
					// Any ExcelWorksheetType value not listed above has no writer and is rejected
					// here.
					throw new ArgumentOutOfRangeException(nameof(type), type, null);
			}
		}

		#endregion
	}
}
