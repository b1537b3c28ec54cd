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

        /// <summary>
        ///   Looks up a localized string similar to A notification for this source and destination already exists. Do you want to edit it?
        /// </summary>
        public static string ExistingNotification => ResourceManager.GetString("ExistingNotification", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to The notification was saved.
        /// </summary>
        public static string NotificationAddedSuccessfully => ResourceManager.GetString("NotificationAddedSuccessfully", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to The notification was deleted.
        /// </summary>
        public static string SubscriptionDeleted => ResourceManager.GetString("SubscriptionDeleted", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Text notifications are being retired: a text notification you remove may not be created again. Do you want to continue?
        /// </summary>
        public static string TextNotificationSunsetWarning => ResourceManager.GetString("TextNotificationSunsetWarning", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Employee
        /// </summary>
        public static string Employee => ResourceManager.GetString("Employee", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Select the home location
        /// </summary>
        public static string SelectHomeLocation => ResourceManager.GetString("SelectHomeLocation", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to The data was changed elsewhere while you were editing; your changes here are discarded and the data is reloaded.
        /// </summary>
        public static string UpdateWhileEditingLoseChanges => ResourceManager.GetString("UpdateWhileEditingLoseChanges", resourceCulture);
    }
}
