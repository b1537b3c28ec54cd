using System;
using System.Collections.Generic;
using System.Linq;
using ToolControlSystem.Enums;

namespace ToolControlSystem
{
    /// <summary>
    /// A failure the program reports to the user through its ConditionInfo.
    /// </summary>
    public class ToolControlException : Exception
    {
        public ConditionInfo Condition { get; }

        public ToolControlException(ConditionInfo condition)
            : base(condition.ToString())
        {
            Condition = condition;
        }
    }

    /// <summary>
    /// Input that failed validation; Errors lists each failure.
    /// </summary>
    public class ToolControlValidationException : ToolControlException
    {
        public List<ValidationError> Errors { get; }

        public ToolControlValidationException(ConditionLocations location, List<ValidationError> errors)
            : base(new ConditionInfo(ConditionCodes.ValidationFailed, location, string.Join("; ", errors)))
        {
            Errors = errors;
        }
    }

    /// <summary>
    /// One failed rule: which field, and how it failed.
    /// </summary>
    public class ValidationError
    {
        public FieldTypes Field { get; }
        public ValidationErrorTypes ErrorType { get; }

        public ValidationError(FieldTypes field, ValidationErrorTypes errorType)
        {
            Field = field;
            ErrorType = errorType;
        }

        public override string ToString() => $"{Field}: {ErrorType}";
    }
}
