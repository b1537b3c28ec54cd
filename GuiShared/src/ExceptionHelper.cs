using System;
using System.Linq;
using GuiShared.ViewModels;
using ToolControlSystem;
using ToolControlSystem.Enums;

namespace GuiShared
{
    public static class ExceptionHelper
    {
        /// <summary>
        /// Runs action and shows what it throws: a validation failure its errors, a ToolControlException
        /// its condition, anything else its message tagged with location, after logging it.
        /// </summary>
        public static void ExceptionDisplayHandler(ConditionLocations location, IDisplayManagerBase info, Action action)
        {
            try
            {
                action();
            }
            catch (ToolControlValidationException ex)
            {
                new MessageOverlayVM(string.Join(Environment.NewLine, ex.Errors.Select(e => e.ToString())), info).Launch();
            }
            catch (ToolControlException ex)
            {
                new MessageOverlayVM(ex.Condition.ToString(), info).Launch();
            }
            catch (Exception ex)
            {
                Common.Log.Write(ex);
                new MessageOverlayVM($"{location}: {ex.Message}", info).Launch();
            }
        }
    }
}
