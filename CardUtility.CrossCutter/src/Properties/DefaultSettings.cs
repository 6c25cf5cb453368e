/*
 * Exposes three string settings read from this assembly's DefaultSettings resources, through one
 * resource manager that is created on first use and shared by all three.
 */
namespace CardUtility.CrossCutter.Properties
{
    /// <summary>
    ///   A strongly-typed resource class for the default settings in DefaultSettings.resx.
    /// </summary>
    internal class DefaultSettings
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The manager is built on the first property read and reused for every later one.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("CardUtility.CrossCutter.Properties.DefaultSettings", typeof(DefaultSettings).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Each property looks its name up again on every read, and a name missing from the
        /// resources gives null.
        /// </summary>
        internal static string AgentPolicyKey => ResourceManager.GetString("AgentPolicyKey");

        internal static string AgentSoftwareKey => ResourceManager.GetString("AgentSoftwareKey");

        internal static string AgentUserKey => ResourceManager.GetString("AgentUserKey");
    }
}
