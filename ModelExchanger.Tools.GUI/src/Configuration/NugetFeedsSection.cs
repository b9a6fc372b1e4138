using System.Configuration;

namespace ModelExchanger.Tools.GUI.Configuration
{
    /// <summary>
    /// The element for working with an single element
    /// </summary>
    public abstract class BaseElement : ConfigurationElement
    {
        /// <summary>
        /// Gets or sets unique id for the configuration section
        /// </summary>
        [ConfigurationProperty("id", IsRequired=true, IsKey=true)]        
        public string Id
        {
            get => (string)this["id"];
            set => this["id"] = value;
        }
    }

    /// <summary>
    /// The element for working with an single nuget feed
    /// </summary>
    public class NugetFeed : BaseElement
    {
        /// <summary>
        /// Gets or sets the url address for this Nuget feed
        /// </summary>
        [ConfigurationProperty("url", IsRequired=true)]        
        public string Url
        {
            get => (string)this["url"];
            set => this["url"] = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the data should loaded hidden
        /// </summary>
        [ConfigurationProperty("hidden", IsRequired = false, DefaultValue = false)]
        public bool Hidden
        {
            get => (bool)this["hidden"];
            set => this["hidden"] = value;
        }
    }

    /// <summary>
    /// Holds the feeds from the feeds element of the NuGet configuration section.
    /// </summary>
    public class NugetFeedCollection : BaseCollection<NugetFeed>
    {

    }
    
    /// <summary>
    /// The element for working with an single nuget package
    /// </summary>
    public class NugetPackage : BaseElement
    {
        
    }
    
    public class NugetPackagesCollection : BaseCollection<NugetPackage>
    {

    }

    public class NugetSection : ConfigurationSection
    {
        /// <summary>
        /// Both collections are required, so a config file lacking either element fails to load the
        /// section.
        /// </summary>
        [ConfigurationProperty("packages", IsRequired = true, IsDefaultCollection = true)]
        [ConfigurationCollection(
            typeof(NugetPackage),
            AddItemName = "add",
            ClearItemsName = "clear",
            RemoveItemName = "remove"
        )] 
        public NugetPackagesCollection Packages
        {
            get
            {
                NugetPackagesCollection packages = (NugetPackagesCollection)base["packages"];

                return packages;
            }
        }
        
        [ConfigurationProperty("feeds", IsRequired = true, IsDefaultCollection = false)]
        [ConfigurationCollection(
            typeof(NugetFeed),
            AddItemName = "add",
            ClearItemsName = "clear",
            RemoveItemName = "remove"
        )] 
        public NugetFeedCollection Feeds
        {
            get
            {
                NugetFeedCollection packages = (NugetFeedCollection)base["feeds"];

                return packages;
            }
        }
    }
}
