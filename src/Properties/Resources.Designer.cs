using System.Resources;

namespace HashCalculator.Properties
{
    /// <summary>
    /// A strongly-typed resource class for looking up the strings in Resources.resx.
    /// It is kept by hand, because the WPF markup pass does not see a class that the build
    /// generates from the resx.
    /// </summary>
    internal class Resources
    {
        #region Resource Lookup

        /// <summary>
        /// Looks the strings up in the resources embedded from Resources.resx.
        /// </summary>
        private static readonly ResourceManager resourceMan =
            new ResourceManager("HashCalculator.Properties.Resources", typeof(Resources).Assembly);

        #endregion

        #region Strings

        /// <summary>
        /// Gets the text of the link to the website.
        /// </summary>
        internal static string WebsiteDescription
        {
            get { return resourceMan.GetString("WebsiteDescription"); }
        }

        /// <summary>
        /// Gets the address of the website.
        /// </summary>
        internal static string WebsiteURL
        {
            get { return resourceMan.GetString("WebsiteURL"); }
        }

        /// <summary>
        /// Gets the version shown by Details.
        /// </summary>
        internal static string Version
        {
            get { return resourceMan.GetString("Version"); }
        }

        /// <summary>
        /// Gets the copyright line shown by Details.
        /// </summary>
        internal static string Copyright
        {
            get { return resourceMan.GetString("Copyright"); }
        }

        #endregion
    }
}
