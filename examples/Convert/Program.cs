/*
 * Reads an analysis model through one module's services and writes it through another's, each side
 * working in its own scope from the bootstrapper of that module's assembly. Main checks the
 * arguments, calls Import and then Export, and prints the counts. Export first runs
 * PrepareForExport on the model it was given. Either side can use bimplus: BimPlusDivision signs
 * in, then resolves or creates the project and division. It starts the in-process server into the
 * static standIn field the first time it finds no BIMPLUS_API_URL. Exit codes are 0 on success, 1
 * when anything throws and 2 when the arguments are wrong.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using BimPlusServer;
using GarveNor.IOC;
using ModelExchanger.AdvanceDesign.Conversion.Contracts;
using ModelExchanger.AdvanceDesign.Integration.Bootstrapper;
using Json.Integration.Bootstrapper;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Example;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.BimPlus.Client.Contracts;
using ModelExchanger.BimPlus.Client.Models;
using ModelExchanger.BimPlus.Conversion.Contracts;
using ModelExchanger.BimPlus.Integration.Bootstrapper;
using ModelExchanger.Excel.Conversion.Contracts;
using ModelExchanger.Excel.Integration.Bootstrapper;
using ModelExchanger.Json.Conversion.Contracts;

namespace ModelExchanger.Examples.Convert
{
    /// <summary>
    /// Does what the GUI's import/export screen does (ImportExportViewModel.Execute): imports a model with the
    /// chosen module, exports it with the other, and prints the object counts by type.
    /// Usage: Convert &lt;from: house|json|excel|advancedesign|bimplus&gt; &lt;input&gt; &lt;to: json|excel|bimplus&gt; &lt;output&gt;
    /// For bimplus the input or output is "project/division" on the server at BIMPLUS_API_URL (user BIMPLUS_USER,
    /// password BIMPLUS_PASSWORD, team BIMPLUS_TEAM); without it the stand-in server is started for the run.
    /// "Convert serve-bimplus" starts the stand-in alone and prints its address.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The one orchestrator serves every case below. Each case asks it for the bootstrapper of
        /// one module's assembly and disposes the scope it opens when that case ends. The JSON
        /// import and both bimplus cases open async scopes, and the other cases open threaded ones.
        /// </summary>
        private static readonly IBootstrapperOrchestrator Orchestrator = new BootstrapperOrchestrator();

        public static int Main(string[] args)
        {
            // This mode only applies when "serve-bimplus" is the sole argument. The sleep never
            // returns, so the server is never disposed and the code below never runs in this mode;
            // the process ends on Ctrl+C.
            if (args.Length == 1 && args[0] == "serve-bimplus")
            {
                using (var server = BimPlusServerHost.Start(Setting("BIMPLUS_USER", "user"), Setting("BIMPLUS_PASSWORD", "secret")))
                {
                    Console.WriteLine($"BIMPLUS_API_URL={server.ApiUrl} BIMPLUS_TEAM={server.TeamSlug}; Ctrl+C stops it.");
                    Thread.Sleep(Timeout.Infinite);
                }
            }

            // Any other argument count, including "serve-bimplus" with extra arguments, gives exit
            // code 2 before any file is opened.
            if (args.Length != 4)
            {
                Console.Error.WriteLine("Usage: Convert <from: house|json|excel|advancedesign|bimplus> <input> <to: json|excel|bimplus> <output>");
                return 2;
            }

            // Any exception from import, export or printing is written out in full and gives exit
            // code 1. If the exporter's write fails, File.Create has already created or emptied
            // the output file.
            try
            {
                AnalysisModel model = Import(args[0], args[1]);
                Export(args[2], model, args[3]);
                // This count is taken after export, so it includes a ModelInformation that
                // PrepareForExport added.
                Console.WriteLine($"- Objects exported: {model.Count}");
                // Types are grouped by their runtime name without the generic arity, so Item`1 and
                // Item`2 would both be counted under "Item".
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
                    // The example model is built with the JSON module's services, and the input
                    // argument is not read at all.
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
                // This is the only source that lets an invalid model through. Such a model reaches
                // PrepareForExport's validation, and a failure there surfaces as exit code 1.
                case "advancedesign":
                    using (var scope = Orchestrator.GetBootstrapper(typeof(AdvanceDesignModuleBootstrapper).Assembly).CreateThreadedScope())
                    using (var stream = File.OpenRead(input))
                        return scope.GetService<IAdvanceDesignReader>().Read(stream, AnalysisModelImportValidity.AllowInvalidModel).AnalysisModel;
                case "bimplus":
                    using (var scope = Orchestrator.GetBootstrapper(typeof(BimPlusModuleBootstrapper).Assembly).CreateAsyncScope())
                        return scope.GetService<IBimPlusImportService>().ImportAsync(BimPlusDivision(scope, input, false), CancellationToken.None).GetAwaiter().GetResult();
                default:
                    throw new ArgumentException($"Unknown source '{from}'.");
            }
        }

        private static void Export(string to, AnalysisModel model, string output)
        {
            // Only json, excel and bimplus are valid targets. Any other name throws here after the
            // import has already run.
            switch (to)
            {
                case "json":
                    using (var scope = Orchestrator.GetBootstrapper(typeof(JsonModuleBootstrapper).Assembly).CreateThreadedScope())
                    {
                        // Preparing before File.Create means a validation failure leaves any
                        // existing output file untouched.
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
                case "bimplus":
                    using (var scope = Orchestrator.GetBootstrapper(typeof(BimPlusModuleBootstrapper).Assembly).CreateAsyncScope())
                    {
                        PrepareForExport(scope, model);
                        // Passing create as true makes a project or division that is missing be
                        // created under the given name.
                        scope.GetService<IBimPlusExportService>().ExportAsync(model, BimPlusDivision(scope, output, true), CancellationToken.None).GetAwaiter().GetResult();
                    }
                    break;
                default:
                    throw new ArgumentException($"Unknown target '{to}'.");
            }
        }

        /// <summary>As every export screen does: a model information if missing, then validation.</summary>
        private static void PrepareForExport(IScopedServiceProvider scope, AnalysisModel model)
        {
            // A ModelInformation is added only when the model has none, with a new Guid each run,
            // so two exports of the same input get different ids. Validation runs after that
            // addition, so the added item is validated as well.
            var service = scope.GetService<IAnalysisModelService>();
            if (model.ModelInformation == null)
                service.AddItemToModel(model, new ModelInformation(Guid.NewGuid(), "Analytical model"));
            service.ValidateModel(model);
            model.EnforceModelValidity();
        }

        private static BimPlusServerHost standIn;

        /// <summary>
        /// Only an unset variable falls back to the default; a variable set to an empty string is
        /// used as it is.
        /// </summary>
        private static string Setting(string name, string fallback) => Environment.GetEnvironmentVariable(name) ?? fallback;

        /// <summary>As the BimPlus screens do: sign in, then pick (or, to export, create) the project and division.</summary>
        private static BimPlusApiConnectionInfo BimPlusDivision(IScopedServiceProvider scope, string projectAndDivision, bool create)
        {
            string apiUrl = Environment.GetEnvironmentVariable("BIMPLUS_API_URL");
            if (apiUrl == null)
            {
                standIn = standIn ?? BimPlusServerHost.Start(Setting("BIMPLUS_USER", "user"), Setting("BIMPLUS_PASSWORD", "secret"));
                apiUrl = standIn.ApiUrl;
            }

            var info = new BimPlusApiConnectionInfo(Setting("BIMPLUS_USER", "user"), Setting("BIMPLUS_PASSWORD", "secret"), false, apiUrl, null, Setting("BIMPLUS_TEAM", standIn?.TeamSlug ?? "stand-in-team"));
            var client = scope.GetService<IBimPlusClient>();
            var token = CancellationToken.None;
            client.AuthenticateAsync(info, token).GetAwaiter().GetResult();
            // "Site/Frame" gives project "Site" and division "Frame". Text without a slash makes
            // names[1] throw, and anything after a second slash is ignored.
            string[] names = projectAndDivision.Split('/');
            // Names must match exactly, case included, and the first project with that name is
            // used.
            var project = client.GetProjectsAsync(token).GetAwaiter().GetResult().FirstOrDefault(p => p.Name == names[0])
                          ?? (create ? client.CreateProjectAsync(names[0], token).GetAwaiter().GetResult() : throw new ArgumentException($"No project '{names[0]}'."));
            var division = client.GetDivisionsAsync(project.Id, token).GetAwaiter().GetResult().FirstOrDefault(d => d.Name == names[1])
                           ?? (create ? client.CreateDivisionAsync(project, names[1], token).GetAwaiter().GetResult() : throw new ArgumentException($"No division '{names[1]}'."));
            // The resolved ids are stored on the info that was used to sign in, so the caller gets
            // the credentials and the target together.
            info.ProjectId = project.Id;
            info.DivisionId = division.Id;
            return info;
        }

        private static string NameWithoutGenericArity(Type type)
        {
            // "List`1" becomes "List", and a name with no backtick is returned unchanged.
            int length = type.Name.IndexOf('`');
            return length == -1 ? type.Name : type.Name.Substring(0, length);
        }
    }
}
