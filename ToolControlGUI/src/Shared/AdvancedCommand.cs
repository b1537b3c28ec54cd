using System;
using Common;
using GuiShared;
using ToolControlOperations;
using ToolControlSystem;
using ToolControlSystem.Enums;

namespace ToolControlGUI.Shared
{
    public enum HandlerType
    {
        Default,
        IsCriticalError
    }

    /// <summary>
    /// Makes the handlers that commands run their work through.
    /// </summary>
    public class ErrorHandlerFactory
    {
        private readonly IDisplayManagerBase mInfo;

        public ErrorHandlerFactory(IDisplayManagerBase info)
        {
            mInfo = info;
        }

        /// <summary>
        /// A handler that runs the work and shows what it throws, tagged with location. A critical
        /// handler also logs the program's own conditions, which are otherwise only shown.
        /// </summary>
        public Action<Action> GetHandler(ConditionLocations location, HandlerType handlerType)
        {
            if (handlerType != HandlerType.IsCriticalError)
            {
                return action => ExceptionHelper.ExceptionDisplayHandler(location, mInfo, action);
            }
            return action => ExceptionHelper.ExceptionDisplayHandler(location, mInfo, () =>
            {
                try
                {
                    action();
                }
                catch (ToolControlException ex)
                {
                    Log.Write(ex);
                    throw;
                }
            });
        }
    }

    /// <summary>
    /// A SimpleCommand whose work runs through the error handler for its location.
    /// </summary>
    public class AdvancedCommand : SimpleCommand
    {
        private readonly Action<Action> mHandler;

        public AdvancedCommand(ErrorHandlerFactory errorHandlerFactory, ConditionLocations location, HandlerType handlerType = HandlerType.Default)
        {
            mHandler = errorHandlerFactory.GetHandler(location, handlerType);
        }

        public override void Execute() => Execute(null);

        public override void Execute(object parameter) => mHandler(() => base.Execute(parameter));
    }
}
