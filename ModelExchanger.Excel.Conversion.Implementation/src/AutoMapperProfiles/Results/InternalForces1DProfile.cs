/*
 * Converts one-dimensional internal force results to and from flat Excel rows. Outward, a result
 * with many sections is reduced to at most three rows: the first, middle and last section. Each
 * row is labelled with its place and the member name. Inward, every row becomes one section of a
 * rebuilt result, in row order. The static Build is also called by the results profile after it
 * groups rows by id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Enums.Results;
using ModelExchanger.AnalysisDataModel.Results.OneD;
using ModelExchanger.AnalysisDataModel.Results.OneD.Magnitudes;
using ModelExchanger.Excel.DataAccess.Models.Results;
using ModelExchanger.Shared.Models.Results;
using UnitsNet.Units;

namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.Results
{
  /// <inheritdoc />
  public sealed class InternalForces1DProfile : Profile
  {
    /// <inheritdoc />
    public InternalForces1DProfile()
    {
      // Needs at least one section, because First throws on an empty collection. One section
      // yields one row, two sections yield first and last, and three or more yield first, middle
      // and last.
      CreateMap<InternalForces1D, ResultsEnumerable<ExcelInternalForces1D>>().ConvertUsing(
        (source, destination, context) =>
        {
          // Set the first one as the result base itself.
          Section firstSection = source.Sections.First();

          // And the last one to the last section.
          Section lastSection = null;
          if (source.Sections.Count > 1)
          {
            lastSection = source.Sections.Last();
          }

          Section middleSection = null;
          if (source.Sections.Count > 2)
          {
            // Integer division picks the middle: 5 sections give index 2, the true centre, and 4
            // sections also give index 2, which is the third of four.
            middleSection = source.Sections.ElementAt(source.Sections.Count / 2);
          }

          // Rows are added in the order first, middle, last, and the reverse map keeps that order
          // as the order of the sections.
          var resultList = new List<ExcelInternalForces1D> {Build(source, firstSection, "First section")};

          if (middleSection != null)
          {
            resultList.Add(Build(source, middleSection, "Middle section"));
          }

          if (lastSection != null)
          {
            resultList.Add(Build(source, lastSection, "Last section"));
          }

          var enumerable = new ResultsEnumerable<ExcelInternalForces1D>(resultList)
          {
            Id = source.Id,
            Name = source.Name
          };

          return enumerable;
        });
      CreateMap<ResultsEnumerable<ExcelInternalForces1D>, InternalForces1D>().ConvertUsing((source, destination, context) =>
      {
        // Id, member name and case come from the first row only, and First throws when there are
        // no rows.
        ExcelInternalForces1D firstResult = source.Results.First();

        return Build(firstResult.Id, firstResult.MemberName, firstResult.Case, source.Results);
      });
    }

    private ExcelInternalForces1D Build(InternalForces1D source, Section section, string name)
    {
      // If the magnitude is not an InternalForcesMagnitude1D, the cast yields null and every force
      // value and Extreme stays null in the row.
      var internalForces = section.Magnitude as InternalForcesMagnitude1D;
      var excelInternalForces1D = new ExcelInternalForces1D
      {
        Id = source.Id,
        Name = name + " on " + source.MemberName,
        MemberName = source.MemberName,
        Case = source.LoadTypeName,
        Position = section.X,
        N = internalForces?.N,
        Vy = internalForces?.Vy,
        Vz = internalForces?.Vz,
        Mx = internalForces?.Mx,
        My = internalForces?.My,
        Mz = internalForces?.Mz,
        Extreme = internalForces?.Extreme,

      };
      return excelInternalForces1D;
    }

    /// <summary>
    ///   Builds the <paramref name="forces" /> into an <see cref="InternalForces1D" />.
    /// </summary>
    /// <param name="id">The id of the member.</param>
    /// <param name="memberName">The name of the member.</param>
    /// <param name="loadCase">The name of the load case.</param>
    /// <param name="forces">The forces to build an <see cref="InternalForces1D" /> from.</param>
    /// <returns>The constructed <see cref="InternalForces1D" />.</returns>
    public static InternalForces1D Build(Guid id, string memberName, string loadCase, IEnumerable<ExcelInternalForces1D> forces)
    {
      // Load group, coordinate system and the other leading arguments are fixed values, not read
      // from the rows. A missing force value falls back to its type's default, and a missing
      // Extreme falls back to "Not specified". ToList materialises the sections once.
      var result = new InternalForces1D(memberName, loadCase, LoadGroup.NotSet, CoordinateSystem.Local, default, CurveLCSType.Default, default,
        default, default, forces.Select(force =>
        {
          var magnitude = new InternalForcesMagnitude1D(
            force.N ?? default,
            force.Vy ?? default,
            force.Vz ?? default,
            force.Mx ?? default,
            force.My ?? default,
            force.Mz ?? default) {Extreme = force.Extreme ?? "Not specified"};
          return new Section(force.Position ?? default, magnitude);
        }).ToList().AsReadOnly()) {Id = id};
      return result;
    }
  }
}
