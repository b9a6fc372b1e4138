/*
 * Starts the WPF application: it configures log4net, moves any files staged in an Updates folder
 * into the working directory, and gives library files with old names a "ModelExchanger." prefix.
 * It then hands control to MvvmCross startup, which uses AppSetup. The resolve handler maps
 * requested assembly names to those prefixed file names in the working directory.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using log4net.Config;
using MvvmCross.Core;
using MvvmCross.Platforms.Wpf.Views;

namespace ModelExchanger.Tools.GUI
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : MvxApplication
	{
		protected override void OnStartup(StartupEventArgs e)
		{
			XmlConfigurator.Configure();

			// Update handling runs only when the folder exists, so a normal start skips straight
			// to base.OnStartup.
			if (Directory.Exists("Updates"))
			{
				var updateFiles = Directory.GetFiles("Updates");

				var oldFiles = new System.Collections.Generic.List<string>();
				var addMEFiles = dllNames.Concat(oldDllNames).ToArray();
				foreach (var addMEFile in addMEFiles)
				{
					oldFiles.AddRange(Directory.GetFiles(Environment.CurrentDirectory, addMEFile, SearchOption.TopDirectoryOnly));
				}

				foreach (var file in oldFiles)
				{
					if (updateFiles.Contains(file))
					{
						File.Delete(file);
					}
				}

				foreach (var file in updateFiles)
				{
					var fi = new FileInfo(file);
					// The copy overwrites any existing file of the same name, and the staged copy
					// is deleted afterwards.
					File.Copy(file, Environment.CurrentDirectory + "\\" + fi.Name, true);
					File.Delete(file);
				}

				// Without the recursive flag this succeeds only if the folder is empty; the loop
				// above removes only its top-level files.
				Directory.Delete("Updates");

				// Rename Old DLLs
				foreach (var dllName in oldDllNames)
				{
					// Old library names gain a prefix, e.g. Excel.Core.dll becomes
					// ModelExchanger.Excel.Core.dll, matching the file name the resolver builds; when
					// that file already exists, the old one is deleted instead.
					var dlls = Directory.GetFiles(Environment.CurrentDirectory, dllName);
					if (dlls.Any())
					{
						foreach (var dll in dlls)
						{
							var fi = new FileInfo(dll);
							var target = fi.Directory.FullName + "\\ModelExchanger." + fi.Name;
							if (File.Exists(target))
								fi.Delete();
							else
								fi.MoveTo(target);
						}
					}
				}

			}

			base.OnStartup(e);
		}

		/// <summary>
		/// These are GetFiles search patterns, matched in the working directory only.
		/// </summary>
		private string[] dllNames = { "ModelExchanger.*dll", "GarveNor.*dll" };
		private string[] oldDllNames = { "AnalysisDataModel.*dll", "BimPlus.*dll", "Excel.*dll" };

		/// <summary>
		/// For example, "Excel.Core, Version=..." contains the hint "Excel", so it loads
		/// ModelExchanger.Excel.Core.dll. A name already starting with "ModelExchanger." keeps its
		/// simple name. Any other name goes to Assembly.Load.
		/// </summary>
		private Assembly CurrentDomainOnAssemblyResolve(object sender, ResolveEventArgs args)
		{
			var hints = new[] { "AnalysisDataModel", "Excel", "BimPlus", "Json" };
			var containsME = args.Name.StartsWith("ModelExchanger.");

			var replace = false;
			if (!containsME)
			{
				containsME = hints.Any(x => args.Name.Contains(x));
				replace = containsME;
			}

			if (containsME)
			{
				try
				{
					// A name without a comma makes IndexOf return -1, so Substring throws; the
					// catch logs it and null is returned.
					var fileName = (replace ? "ModelExchanger." : "") + args.Name.Substring(0, args.Name.IndexOf(",")) + ".dll";
					var assembly = System.Reflection.Assembly.LoadFrom(Environment.CurrentDirectory + "\\" + fileName);
					return assembly;
				}
				catch (Exception e)
				{
					Console.WriteLine(e);
				}
				return null;
			}
			else
				return System.Reflection.Assembly.Load(args.Name);
		}

		protected override void RegisterSetup()
		{
			this.RegisterSetupType<AppSetup>();
		}
	}
}
