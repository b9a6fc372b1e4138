/*
 * Holds the application settings. The constructor reads the "Nuget" config section once and copies
 * its package ids and feeds into lists. The BimPlus and other Nuget properties read appSettings on
 * each access and are null when a key is absent.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using ModelExchanger.Tools.GUI.Configuration;

namespace ModelExchanger.Tools.GUI
{
	public class ApplicationSettings : IApplicationSettings
	{
		public ApplicationSettings()
		{
			// The as-cast yields null when the section is missing or of another type, and both
			// cases throw here.
			var section = ConfigurationManager.GetSection("Nuget") as NugetSection;
			if (section == null)
			{
				throw new InvalidOperationException();
			}

			this.NugetPackageIds = new List<string>();
			foreach (NugetPackage packageId in section.Packages)
			{
				this.NugetPackageIds.Add(packageId.Id);
			}

			this.NugetFeeds = new List<NugetFeed>();
			foreach (NugetFeed nugetFeed in section.Feeds)
			{
				this.NugetFeeds.Add(nugetFeed);
			}
		}

		/// <summary>
		/// Key names looked up in appSettings; each one matches the property it feeds.
		/// </summary>
		private class Keys
		{
			public const string BimPlusUsername = "BimPlusUsername";
			public const string BimPlusPassword = "BimPlusPassword";
			public const string BimPlusTeamSlug = "BimPlusTeamSlug";
			public const string BimPlusUrl = "BimPlusUrl";
			public const string BimPlusProject = "BimPlusProject";
			public const string BimPlusDivision = "BimPlusDivision";

			public const string NugetUsername = "NugetUsername";
			public const string NugetPassword = "NugetPassword";
			public const string NugetTempFolder = "NugetTempFolder";
		}

		public string BimPlusUsername => ConfigurationManager.AppSettings[Keys.BimPlusUsername];

		public string BimPlusPassword => ConfigurationManager.AppSettings[Keys.BimPlusPassword];

		public string BimPlusTeamSlug => ConfigurationManager.AppSettings[Keys.BimPlusTeamSlug];

		public string BimPlusUrl => ConfigurationManager.AppSettings[Keys.BimPlusUrl];

		public string BimPlusProject => ConfigurationManager.AppSettings[Keys.BimPlusProject];
		public string BimPlusDivision => ConfigurationManager.AppSettings[Keys.BimPlusDivision];

		/// <summary>
		/// Falls back to the Windows user name when the key is missing, empty or whitespace.
		/// </summary>
		public string NugetUsername => string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings[Keys.NugetUsername]) ? Environment.UserName : ConfigurationManager.AppSettings[Keys.NugetUsername];

		public string NugetPassword => ConfigurationManager.AppSettings[Keys.NugetPassword];

		public string NugetTempFolder => ConfigurationManager.AppSettings[Keys.NugetTempFolder];

		public List<string> NugetPackageIds { get; }

		public List<NugetFeed> NugetFeeds { get; }
	}
}
