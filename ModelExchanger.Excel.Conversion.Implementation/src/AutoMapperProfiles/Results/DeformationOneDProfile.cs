/*
 * Converts a one-dimensional deformation result to and from a collection of Excel rows through
 * AutoMapper. Toward Excel, at most three sections are sampled: first, middle and last. Each
 * sampled section becomes one row carrying the member, the load case and the section's deformation
 * values. Toward the analysis model, every row becomes one section, and the identity comes from
 * the first row.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using ModelExchanger.AnalysisDataModel.Results.OneD;
using ModelExchanger.AnalysisDataModel.Results.OneD.Magnitudes;
using ModelExchanger.Excel.DataAccess.Models.Results;
using UnitsNet;

namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.Results
{
    public sealed class DeformationOneDProfile : Profile
    {
        public DeformationOneDProfile()
        {
            CreateMap<Deformation1D, ResultsEnumerable<ExcelDeformation1D>>()
                .ConvertUsing(ConvertToExcel);

            CreateMap<ResultsEnumerable<ExcelDeformation1D>, Deformation1D>()
                .ConvertUsing(ConvertToAdm);
        }

        private ResultsEnumerable<ExcelDeformation1D> ConvertToExcel(Deformation1D source,
            ResultsEnumerable<ExcelDeformation1D> destination, ResolutionContext context)
        {
            // First() throws when Sections is empty, so a deformation needs at least one section.
            var firstSection = source.Sections.First();
            Section lastSection = null;
            Section middleSection = null;
            if (source.Sections.Count > 1)
            {
                lastSection = source.Sections.Last();
            }

            if (source.Sections.Count > 2)
            {
                // The middle index is Count / 2, so 5 sections give index 2 and 4 sections also
                // give index 2 (the third). Only counts above two take a middle row, so it never
                // repeats the first or last section.
                middleSection = source.Sections.ElementAt(source.Sections.Count / 2);
            }

            var list = new List<ExcelDeformation1D>
            {
                BuildForExcel(source, firstSection, "First section")
            };
            if (!(middleSection is null))
            {
                list.Add(BuildForExcel(source, middleSection, "Middle section"));
            }

            if (!(lastSection is null))
            {
                list.Add(BuildForExcel(source, lastSection, "Last section"));
            }

            // Rows keep the order first, middle, last, and the collection carries the source's Id
            // and Name.
            var result = new ResultsEnumerable<ExcelDeformation1D>(list)
            {
                Id = source.Id,
                Name = source.Name
            };
            return result;
        }

        private Deformation1D ConvertToAdm(ResultsEnumerable<ExcelDeformation1D> source, Deformation1D destination,
            ResolutionContext context)
        {
            // Id, member name and load case are read from the first row only, so differing values
            // on later rows are dropped; empty Results throws.
            var firstForces = source.Results.First();
            return BuildForAdm(firstForces.Id, firstForces.MemberName, firstForces.Case, source.Results);
        }

        private static ExcelDeformation1D BuildForExcel(Deformation1D source, Section section, string name)
        {
            // The "as" cast yields null when the magnitude is another type; the row still gets its
            // position, but every deformation column is then null.
            var sectionForce = section.Magnitude as DeformationMagnitude1D;

            var result = new ExcelDeformation1D
            {
                Id = source.Id,
                Name = name + " on " + source.MemberName,
                MemberName = source.MemberName,
                Case = source.LoadTypeName,
                Position = section.X,
                Fix = sectionForce?.Fix,
                Fiy = sectionForce?.Fiy,
                Fiz = sectionForce?.Fiz,
                Ux = sectionForce?.Ux,
                Uy = sectionForce?.Uy,
                Uz = sectionForce?.Uz,
                UTotal = sectionForce?.UTotal,
                Extreme = sectionForce?.Extreme
            };


            return result;
        }

        public static Deformation1D BuildForAdm(System.Guid id, string memberName, string loadCase, IEnumerable<ExcelDeformation1D> forces)
        {
            // Rows map to sections in input order without sorting. A missing position or value
            // becomes zero and a missing Extreme becomes "Not specified", so a row written with
            // null values returns with zeros.
            return new Deformation1D(memberName, loadCase, forces.Select(force => new Section(force.Position.GetValueOrDefault(Length.Zero),
                new DeformationMagnitude1D(force.Ux.GetValueOrDefault(Length.Zero),
                    force.Uy.GetValueOrDefault(Length.Zero), force.Uz.GetValueOrDefault(Length.Zero),
                    force.UTotal.GetValueOrDefault(Length.Zero), force.Fix.GetValueOrDefault(Angle.Zero),
                    force.Fiy.GetValueOrDefault(Angle.Zero), force.Fiz.GetValueOrDefault(Angle.Zero))
                {
                    Extreme = force.Extreme ?? "Not specified"
                })).ToList().AsReadOnly())
            {
                Id = id
            };
        }
    }
}
