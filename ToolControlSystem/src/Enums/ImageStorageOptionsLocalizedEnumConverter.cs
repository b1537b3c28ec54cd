/*
 * Ties ImageStorageOptions to the EnumStrings resource manager through ResourceEnumConverter, so
 * its values convert using those resource strings.
 */
#region

using Common;
using ToolControlSystem.LocalizedEnums;

#endregion

namespace ToolControlSystem.Enums {
    internal class ImageStorageOptionsLocalizedEnumConverter : ResourceEnumConverter {
        public ImageStorageOptionsLocalizedEnumConverter() : base( typeof( ImageStorageOptions ), EnumStrings.ResourceManager ) { }
    }
}
