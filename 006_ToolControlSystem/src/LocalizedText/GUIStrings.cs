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
    }
}
