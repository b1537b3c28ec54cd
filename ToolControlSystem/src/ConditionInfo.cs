/*
 * Holds one condition that cannot change after construction. ToString joins location, code and
 * details, so a validation failure reads like "MainEditorVMSave: ValidationFailed Events:
 * Required", and ToolControlException uses that text as its message.
 */
using ToolControlSystem.Enums;

namespace ToolControlSystem
{
    /// <summary>
    /// What went wrong (Code), where (Location), and the details.
    /// </summary>
    public class ConditionInfo
    {
        public ConditionCodes Code { get; }
        public ConditionLocations Location { get; }
        public string Details { get; }

        public ConditionInfo(ConditionCodes code, ConditionLocations location, string details)
        {
            Code = code;
            Location = location;
            Details = details;
        }

        public override string ToString() => $"{Location}: {Code} {Details}";
    }
}
