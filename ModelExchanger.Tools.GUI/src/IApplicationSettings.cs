using System.Collections.Generic;
using ModelExchanger.Tools.GUI.Configuration;

namespace ModelExchanger.Tools.GUI
{
    /// <summary>
    /// This interface is your application settings for loading or saving at application start/end.
    /// Add your custom properties here and make them public.
    /// </summary>
    public interface IApplicationSettings
    {
        string BimPlusUsername { get; }
        
        string BimPlusPassword { get; }

        string BimPlusTeamSlug { get; }

        string BimPlusUrl { get; }

        string BimPlusProject { get; }

        string BimPlusDivision { get; }

        /// <summary>
        /// Sent with every feed request together with NugetPassword.
        /// </summary>
        string NugetUsername { get; }

        string NugetPassword { get; }

        /// <summary>
        /// Download cache folder passed to NuGet when fetching packages.
        /// </summary>
        string NugetTempFolder { get; }

        /// <summary>
        /// Ids of packages whose dependencies are installed automatically; dependencies not listed
        /// here are skipped.
        /// </summary>
        List<string> NugetPackageIds { get; }

        List<NugetFeed> NugetFeeds { get; }
    }
}
