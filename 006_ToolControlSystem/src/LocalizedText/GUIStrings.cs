using System.Globalization;
using System.Resources;

namespace ToolControlSystem.LocalizedText
{
    /// <summary>
    /// The resource access of GUIStrings (texts in GUIStrings.resx), and the keys that
    /// GUIStrings.Designer.cs does not hold.
    /// </summary>
    public partial class GUIStrings
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal GUIStrings()
        {
        }

        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan is null)
                {
                    resourceMan = new ResourceManager("ToolControlSystem.LocalizedText.GUIStrings", typeof(GUIStrings).Assembly);
                }
                return resourceMan;
            }
        }

        public static CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        /// <summary>
        ///   Looks up a localized string similar to Please contact your system administrator.
        /// </summary>
        public static string ContactSystemAdministrator => ResourceManager.GetString("ContactSystemAdministrator", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to The demo license for this program has expired.
        /// </summary>
        public static string DemoExpired => ResourceManager.GetString("DemoExpired", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to This program is not licensed.
        /// </summary>
        public static string Unlicensed => ResourceManager.GetString("Unlicensed", resourceCulture);
    }
}
