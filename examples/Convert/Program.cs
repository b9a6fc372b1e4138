using System;
using System.IO;
using System.Linq;
using GarveNor.IOC;
using ModelExchanger.AdvanceDesign.Conversion.Contracts;
using ModelExchanger.AdvanceDesign.Integration.Bootstrapper;
using Json.Integration.Bootstrapper;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Example;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.Excel.Conversion.Contracts;
using ModelExchanger.Excel.Integration.Bootstrapper;
using ModelExchanger.Json.Conversion.Contracts;

namespace ModelExchanger.Examples.Convert
{
    /// <summary>
    /// Does what the GUI's import/export screen does (ImportExportViewModel.Execute): imports a model with the
    /// chosen module, exports it with the other, and prints the object counts by type.
    /// Usage: Convert &lt;from: house|json|excel|advancedesign&gt; &lt;input&gt; &lt;to: json|excel&gt; &lt;output&gt;
    /// </summary>
    public static class Program
    {
        private static readonly IBootstrapperOrchestrator Orchestrator = new BootstrapperOrchestrator();

        public static int Main(string[] args)
        {
            if (args.Length != 4)
            {
                Console.Error.WriteLine("Usage: Convert <from: house|json|excel|advancedesign> <input> <to: json|excel> <output>");
                return 2;
            }

            try
            {
                AnalysisModel model = Import(args[0], args[1]);
                Export(args[2], model, args[3]);
                Console.WriteLine($"- Objects exported: {model.Count}");
                foreach (var group in model.GroupBy(x => NameWithoutGenericArity(x.GetType())))
                    Console.WriteLine($"-- {group.Key}: {group.Count()}");
                return 0;
            }
            catch (Exception exception)
            {
                Console.Error.WriteLine(exception);
                return 1;
            }
        }

        private static AnalysisModel Import(string from, string input)
        {
            switch (from)
            {
                case "house":
                    using (var scope = Orchestrator.GetBootstrapper(typeof(JsonModuleBootstrapper).Assembly).CreateThreadedScope())
                    {
                        AnalysisModel house = new House().Construct(scope.GetService<IAnalysisModelService>());
                        house.EnforceModelValidity();
                        return house;
                    }
                case "json":
                    using (var scope = Orchestrator.GetBootstrapper(typeof(JsonModuleBootstrapper).Assembly).CreateAsyncScope())
                    using (var stream = File.OpenRead(input))
                        return scope.GetService<IJsonImportService>().Import(stream);
                case "excel":
                    // The workbooks this program writes number surface edges from 0.
                    using (var scope = Orchestrator.GetBootstrapper(typeof(ExcelModuleBootstrapper).Assembly).CreateThreadedScope())
                    using (var stream = File.OpenRead(input))
                        return scope.GetService<IExcelReader>().Read(stream, new ExcelImportControl { Validity = AnalysisModelImportValidity.ThrowExceptionForInvalidModel, AreRelConnectsSurfaceEdgeEdgeIndexesZeroBased = true }).AnalysisModel;
                case "advancedesign":
                    using (var scope = Orchestrator.GetBootstrapper(typeof(AdvanceDesignModuleBootstrapper).Assembly).CreateThreadedScope())
                    using (var stream = File.OpenRead(input))
                        return scope.GetService<IAdvanceDesignReader>().Read(stream, AnalysisModelImportValidity.AllowInvalidModel).AnalysisModel;
                default:
                    throw new ArgumentException($"Unknown source '{from}'.");
            }
        }

        private static void Export(string to, AnalysisModel model, string output)
        {
            switch (to)
            {
                case "json":
                    using (var scope = Orchestrator.GetBootstrapper(typeof(JsonModuleBootstrapper).Assembly).CreateThreadedScope())
                    {
                        PrepareForExport(scope, model);
                        using (var stream = File.Create(output))
                            scope.GetService<IJsonExportService>().Export(model, stream);
                    }
                    break;
                case "excel":
                    using (var scope = Orchestrator.GetBootstrapper(typeof(ExcelModuleBootstrapper).Assembly).CreateThreadedScope())
                    {
                        PrepareForExport(scope, model);
                        using (var stream = File.Create(output))
                            scope.GetService<IExcelWriter>().Write(stream, model, new Version(2, 0, 0));
                    }
                    break;
                default:
                    throw new ArgumentException($"Unknown target '{to}'.");
            }
        }

        /// <summary>As every export screen does: a model information if missing, then validation.</summary>
        private static void PrepareForExport(IScopedServiceProvider scope, AnalysisModel model)
        {
            var service = scope.GetService<IAnalysisModelService>();
            if (model.ModelInformation == null)
                service.AddItemToModel(model, new ModelInformation(Guid.NewGuid(), "Analytical model"));
            service.ValidateModel(model);
            model.EnforceModelValidity();
        }

        private static string NameWithoutGenericArity(Type type)
        {
            int length = type.Name.IndexOf('`');
            return length == -1 ? type.Name : type.Name.Substring(0, length);
        }
    }
}
