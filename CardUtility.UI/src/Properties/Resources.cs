/*
 * Exposes the assembly's embedded resources as typed static properties: a documentation string and
 * two bitmaps. Each is looked up by name through one ResourceManager, which is created on first
 * access and kept in a static field.
 */
namespace CardUtility.Properties
{
    /// <summary>
    ///   A strongly-typed resource class for the documentation text and pictures in Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("CardUtility.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string Documentation => ResourceManager.GetString("Documentation");

        /// <summary>
        /// GetObject returns null when no resource has this name, and casting null to Bitmap yields
        /// null rather than throwing.
        /// </summary>
        internal static global::System.Drawing.Bitmap NSHE => (global::System.Drawing.Bitmap)ResourceManager.GetObject("NSHE");

        internal static global::System.Drawing.Bitmap ReferenceTable => (global::System.Drawing.Bitmap)ResourceManager.GetObject("ReferenceTable");
    }
}
