/*
 * Shows touch-screen PIN prompts for an employee and returns results through callbacks, not return
 * values. Both prompts go through PinCodeEntryLaunch, which opens a password keyboard overlay with
 * only an OK key and passes the entered string or null to its callback. A new PIN is trimmed and
 * validated, then given to the caller as a WcfEmployeePin. A confirmation hashes the entry with
 * the stored salt and compares it with the stored hash, reporting true or false.
 */
using System;
using ToolControlGUI.Shared;
using ToolControlGUI.Shared.Reports;
using ToolControlSystem;
using ToolControlSystem.Enums;
using ToolControlSystem.LocalizedText;
using ToolControlSystem.Wcf;

namespace ToolControlGUI.Employees
{
    public static class WcfEmployeePinHelper
    {
        public static void PromptForNewPinCode(IDisplayManagerInfo info, WcfEmployee employee, ConditionLocations conditionLocation, Action<WcfEmployeePin> callback)
        {
            // Passes 0 as the inactivity timeout, the same default used by
            // PromptForPinConfirmation.
            PinCodeEntryLaunch(info, GUIStrings.EnterNewPinCode, 0, (response) =>
            {
                // A validation failure thrown inside is handled by the display handler at
                // conditionLocation, and then the callback is not called.
                GuiShared.ExceptionHelper.ExceptionDisplayHandler(conditionLocation, info, () =>
                {
                    // A null response ends the prompt silently; the callback is never invoked.
                    if (response != null)
                    {
                        response = response.Trim();
                        // With no employee the PIN is validated and built for id -1.
                        var employeeId = employee?.Id ?? -1;
                        var errors = Database.Validators.WcfEmployeePinValidator.ValidateEnteredPin(response, employeeId);
                        if (errors?.Count > 0)
                        {
                            throw new ToolControlValidationException(conditionLocation, errors);
                        }
                        var pin = new WcfEmployeePin(employeeId, response);
                        callback(pin);
                    }
                });
            });
        }

        public static void PromptForPinConfirmation(this WcfEmployeePin employeePin, IDisplayManagerInfo info, Action<bool> callback, int inactivityTimeoutSeconds = 0, string additionalPromptInfo = null)
        {
            // Play the pin code request sound.
            string prompt = GUIStrings.EnterPinCode;
            // E.g. additional info "Badge" turns the prompt into the base prompt followed by "
            // (Badge)".
            if (!String.IsNullOrEmpty(additionalPromptInfo))
            {
                prompt = prompt + " (" + additionalPromptInfo + ")";
            }
            info.EventManager.GetEvent<GuiShared.Events.SoundRequestEvent>().Publish(new GuiShared.SoundInfo(SoundFiles.EmployeeEnterPinCodePrompt));
            PinCodeEntryLaunch(info, prompt, inactivityTimeoutSeconds, (pin) =>
            {
                // The log treats null as a cancel or a timeout, and the caller gets false.
                if (pin is null)
                {
                    Common.Log.Write("User cancelled or prompt timed out");
                    callback(false);
                    return;
                }
                if (!CheckPin(pin))
                {
                    // On a wrong PIN the caller gets false only after the message overlay is
                    // dismissed or times out.
                    new GuiShared.ViewModels.MessageOverlayVM(GUIStrings.IncorrectPinCode, info, () =>
                    {
                        callback(false);
                    }, inactivityTimeoutSeconds).Launch();
                    return;
                }
                callback(true);
                return;
            });
            // The entry is hashed as typed, without the trim used when a new PIN is set.
            bool CheckPin(string pinToCheck) => employeePin.Hash.Equals(SaltedHasher.GetHash(pinToCheck, employeePin.Salt));
        }

        private static void PinCodeEntryLaunch(IDisplayManagerInfo info, string userPrompt, int inactivityTimeoutSeconds, Action<string> callback)
        {
            // The keyboard returns its text to callback.
            new TouchScreenKeyboardOverlayPwBoxVM(info, userPrompt, callback, keySets: GuiShared.ViewModels.TouchScreenKeyboardKeySets.OkOnly, inactivityTimeoutSec: inactivityTimeoutSeconds).Launch();
        }
    }
}
