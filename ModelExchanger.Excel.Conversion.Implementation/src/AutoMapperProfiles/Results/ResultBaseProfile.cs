/*
 * Rebuilds analysis objects from a flat list of Excel result rows. Rows with the same Id are
 * grouped, and the type of each group's first row decides the conversion. Displacements are mapped
 * from that first row alone. Internal forces and deformations are rebuilt from every row of the
 * matching type in the group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.Results.ZeroD;
using ModelExchanger.Excel.DataAccess.Models;
using ModelExchanger.Excel.DataAccess.Models.Results;

namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.Results
{
  /// <inheritdoc />
  public sealed class ResultBaseProfile : Profile
  {
    /// <inheritdoc />
    public ResultBaseProfile()
    {
      CreateMap<IEnumerable<ExcelResultBase>, IEnumerable<IAnalysisObject>>().ConvertUsing((source, destination, context) =>
      {
        // The query is deferred, so grouping and conversion run only when the result is
        // enumerated. A group whose first row has no handled type becomes null and is dropped by
        // the Where.
        return source.GroupBy(resultBase => resultBase.Id)
          .Select<IGrouping<Guid, ExcelResultBase>, IAnalysisObject>(group =>
          {
            ExcelResultBase resultBase = group.First();
            switch (resultBase)
            {
              case ExcelDisplacementInNodes0D displacement:
                return context.Mapper.Map<DisplacementInNodes0D>(displacement);
              case ExcelInternalForces1D internalForces:
              {
                return InternalForces1DProfile.Build(group.Key, internalForces.MemberName, internalForces.Case, group.OfType<ExcelInternalForces1D>());
              }
              case ExcelDeformation1D deformation:
              {
                return DeformationOneDProfile.BuildForAdm(group.Key, deformation.MemberName, deformation.Case, group.OfType<ExcelDeformation1D>());
              }
              default:
                return null;
            }
          }).Where(analysisObj => analysisObj != null);
      });
    }
  }
}
