/*
 * Decides at startup whether this GUI type may run, and tells the user when its license is
 * missing, expired or close to expiring. Check reads the license once and, if the result is not
 * fully good and did not already come from the service, asks the service again with a new getter.
 * It then picks at most one message from the days left and from the licensed and demo flags.
 * Without a message it runs the callback directly; otherwise an overlay runs the callback, or the
 * shutdown callback when the app must exit.
 */
using System;
using GuiShared;
using GuiShared.FileManagement;
using ToolControlGUI.Shared;
using ToolControlSystem;
using ToolControlSystem.Interfaces;
using ToolControlSystem.LocalizedText;

namespace ToolControlGUI.Licensing
{
    public static class LicenseCheck
    {
        /// <summary>
        /// Days before expiry from which a warning is shown; 30 days left still warns, 31 days left
        /// does not.
        /// </summary>
        private const int DAYS_OF_WARNING = 30;

        /// <summary>
        /// shutdownCallback defaults to null, so a caller that leaves it out gets no shutdown
        /// action when the license blocks the app.
        /// </summary>
        public static void Check(IDisplayManagerInfo info, Action callback, Action shutdownCallback = null)
        {
            LicenseInfo licenseInfo = null;

            LicenseGetter licenseGetter = new LicenseGetter(info, info.GuiType);
            // A failed first read is only logged; licenseInfo stays null and the checks below
            // treat that as unlicensed.
            try
            {
                licenseInfo = licenseGetter.LicenseInfo;
            }
            catch (Exception ex)
            {
                Common.Log.Write(Common.Log.Type.ERROR, $"First License Get {ex}");
            }

            try
            {
                // The service is asked again only when the local result is null, unlicensed or
                // within the warning window, and only if the first getter did not already download
                // it.
                if (!IsAllGood(licenseInfo, info.GuiType) && !licenseGetter.DownloadedFromService)
                {
                    var serviceLicense = new LicenseGetter(info, info.GuiType).ForceGetFromService();
                    // A null answer from the service keeps whatever the first read returned.
                    if (serviceLicense is not null)
                    {
                        licenseInfo = serviceLicense;
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.Write(Common.Log.Type.ERROR, $"Force Service License Get {ex}");
            }

            var message = (string)null;
            var exit = false;
            // Null when no license could be read at all, which the next branch counts as
            // unlicensed.
            var expireDays = licenseInfo?.DaysUntilExpiration(DateTime.Now);

            // Only this branch sets exit, so an expired license still lets the app continue after
            // its message, while a missing or unlicensed one routes to the shutdown callback.
            if (expireDays is null || !IsGuiTypeLicensed(licenseInfo, info.GuiType))
            {
                if (IsGuiTypeExpiredDemo(licenseInfo, info.GuiType))
                {
                    message = GUIStrings.DemoExpired;
                }
                else
                {
                    message = GUIStrings.Unlicensed;
                }
                exit = true;
            }
            else if (expireDays < 0)
            {
                message = GUIStrings.LicenseExpired;
            }
            else if (expireDays <= DAYS_OF_WARNING)
            {
                // Zero days left lands here, not in the expired branch; for example 12 days left
                // shows the warning filled in with 12.
                message = String.Format(GUIStrings.LicenseExpirationWarning, expireDays) ?? "";
            }

            if (message is null)
            {
                callback?.Invoke();
            }
            else
            {
                // The contact text is appended to every message, and the overlay runs the chosen
                // callback.
                new GuiShared.ViewModels.MessageOverlayVM(message + " " + GUIStrings.ContactSystemAdministrator, info, exit ? shutdownCallback : callback).Launch();
            }
        }

        private static bool IsAllGood(LicenseInfo licenseInfo, GuiTypes guiType)
        {
            // True only when a license exists, covers this GUI type and has more than 30 days
            // left.
            return licenseInfo is not null && IsGuiTypeLicensed(licenseInfo, guiType) && (licenseInfo.DaysUntilExpiration(DateTime.Now) > DAYS_OF_WARNING);
        }

        /// <summary>
        /// Returns if True if the given GuiType is licensed in licenseInfo 
        /// </summary>
        public static bool IsGuiTypeLicensed(LicenseInfo licenseInfo, GuiTypes guiType)
        {
            if (licenseInfo is null) { return false; }

            // Admin and report types need no license flag. Any GuiTypes value not listed throws;
            // in Check, the call inside IsAllGood is caught and logged, but the call in the
            // message branch is not.
            switch (guiType)
            {
                case GuiTypes.Service:
                    return licenseInfo.AllowServiceInstallation;
                case GuiTypes.Admin:
                case GuiTypes.AdminClient:
                case GuiTypes.Reports:
                case GuiTypes.Report:
                case GuiTypes.ReportClient:
                case GuiTypes.ReportsClient:
                    return true;
                case GuiTypes.Instance:
                    return licenseInfo.AllowToolCribInstance;
                default:
                    throw new NotImplementedException(guiType.ToString());
            }
        }

        /// <summary>
        /// Returns True if the GuiType being examined is a demonstration and the demo has expired
        /// </summary>
        public static bool IsGuiTypeExpiredDemo(LicenseInfo licenseInfo, GuiTypes guiType)
        {
            if (licenseInfo is null) { return false; }

            // Only the service and instance types carry demo flags; the admin and report types are
            // never an expired demo.
            switch (guiType)
            {
                case GuiTypes.Service:
                    return licenseInfo.IsServiceDemoExpired;
                case GuiTypes.Admin:
                case GuiTypes.AdminClient:
                case GuiTypes.Reports:
                case GuiTypes.Report:
                case GuiTypes.ReportClient:
                case GuiTypes.ReportsClient:
                    return false;
                case GuiTypes.Instance:
                    return licenseInfo.IsToolCribInstanceDemoExpired;
                default:
                    throw new NotImplementedException(guiType.ToString());
            }
        }

    }
}
