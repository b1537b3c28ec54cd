/*
 * Checks the license rules and the log text of two mass-edit requests. LicenseCheck.Check runs
 * against a started display manager and reports through its current overlay and two callbacks.
 * IsGuiTypeLicensed and IsGuiTypeExpiredDemo are each probed with a null license, an empty one and
 * one with every flag set, per GUI type. The request tests change the caller's list after
 * construction to show that each request keeps its own list.
 */
using System;
using System.Collections.Generic;
using GuiShared.ViewModels;
using ToolControlGUI;
using ToolControlGUI.Licensing;
using ToolControlGUI.MasterTools;
using ToolControlGUI.Tools.MassEdit;
using ToolControlSystem;
using ToolControlSystem.LocalizedText;
using Xunit;

namespace ToolControl.Tests
{
    public class LicenseCheckTests
    {
        [Fact]
        public void TheStandInRefusesSoTheStartShowsUnlicensedAndOnlyShutsDown()
        {
            // Disposing the program at the end of the test deletes its temporary database folder.
            using var program = new TestProgram();
            DisplayManager info = program.Start();
            int started = 0, shutdowns = 0;

            // Each lambda only counts its calls, so the pair checked at the end shows which
            // callback ran and how often.
            LicenseCheck.Check(info, () => started++, () => shutdowns++);

            var message = Assert.IsType<MessageOverlayVM>(info.CurrentOverlay);
            // The message joins the two localized strings with a single space.
            Assert.Equal(GUIStrings.Unlicensed + " " + GUIStrings.ContactSystemAdministrator, message.Message);
            // This also pins the localized text to the English wording in the culture the tests
            // run under.
            Assert.Contains("contact your system administrator", message.Message);
            message.Ok();
            // Ok is pressed twice, yet the counts expect exactly one shutdown, so a second press
            // must not run the callback again.
            message.Ok();
            Assert.Null(info.CurrentOverlay);
            Assert.Equal((0, 1), (started, shutdowns));
        }

        [Fact]
        public void GuiTypesAreLicensedByTheirOwnFlag()
        {
            // A default LicenseInfo has both allow flags false, as the assertions on it show.
            var none = new LicenseInfo();
            var all = new LicenseInfo { AllowServiceInstallation = true, AllowToolCribInstance = true };

            // A null license licenses no type, while Reports is licensed even by the empty
            // license.
            Assert.False(LicenseCheck.IsGuiTypeLicensed(null, GuiTypes.Admin));
            Assert.Equal((false, true), (LicenseCheck.IsGuiTypeLicensed(none, GuiTypes.Service), LicenseCheck.IsGuiTypeLicensed(all, GuiTypes.Service)));
            Assert.True(LicenseCheck.IsGuiTypeLicensed(none, GuiTypes.Reports));
            Assert.Equal((false, true), (LicenseCheck.IsGuiTypeLicensed(none, GuiTypes.Instance), LicenseCheck.IsGuiTypeLicensed(all, GuiTypes.Instance)));
            // A value outside the handled GUI types throws rather than returning false.
            Assert.Throws<NotImplementedException>(() => LicenseCheck.IsGuiTypeLicensed(none, (GuiTypes)99));
        }

        [Fact]
        public void OnlyServiceAndInstanceDemosExpire()
        {
            // The dates are one day before and five days after local now, so the outcome does not
            // depend on when the test runs.
            var expiredDemos = new LicenseInfo { ExpirationDate = DateTime.Now.AddDays(-1), IsServiceDemo = true, IsToolCribInstanceDemo = true };
            var runningDemos = new LicenseInfo { ExpirationDate = DateTime.Now.AddDays(5), IsServiceDemo = true, IsToolCribInstanceDemo = true };

            Assert.False(LicenseCheck.IsGuiTypeExpiredDemo(null, GuiTypes.Service));
            Assert.Equal((true, false), (LicenseCheck.IsGuiTypeExpiredDemo(expiredDemos, GuiTypes.Service), LicenseCheck.IsGuiTypeExpiredDemo(runningDemos, GuiTypes.Service)));
            // AdminClient gives false even with both demo flags set and the date already past.
            Assert.False(LicenseCheck.IsGuiTypeExpiredDemo(expiredDemos, GuiTypes.AdminClient));
            Assert.Equal((true, false), (LicenseCheck.IsGuiTypeExpiredDemo(expiredDemos, GuiTypes.Instance), LicenseCheck.IsGuiTypeExpiredDemo(runningDemos, GuiTypes.Instance)));
            Assert.Throws<NotImplementedException>(() => LicenseCheck.IsGuiTypeExpiredDemo(expiredDemos, (GuiTypes)99));
        }
    }

    public class MassEditRequestTests
    {
        [Fact]
        public void ToolChangeRequestCopiesTheListAndCountsNullAsZero()
        {
            var targets = new List<ToolChangeUpdateMassEditTarget> { new ToolChangeUpdateMassEditTarget(1, 2, 3) };
            var request = new ToolChangeUpdateMassEditRequest(targets);
            // This target is added after construction, and the count of 1 below shows the request
            // copied the list.
            targets.Add(new ToolChangeUpdateMassEditTarget(4, 5, 6));

            Assert.Equal("EditTargets: count 1; ", request.LogInfo());
            // A null list is logged as count 0 rather than failing.
            request.EditTargets = null;
            Assert.Equal("EditTargets: count 0; ", request.LogInfo());
        }

        [Fact]
        public void MasterToolRequestCopiesTheListAndCountsNullAsZero()
        {
            var targets = new List<MasterToolFieldMassEditTarget> { new MasterToolFieldMassEditTarget(1, 2, 3) };
            var request = new MasterToolChangeUpdateMassEditRequest(targets);
            // Clearing the caller's list checks the copy from the other side: the request still
            // counts one target.
            targets.Clear();

            Assert.Equal("EditTargets: count 1; ", request.LogInfo());
            request.EditTargets = null;
            Assert.Equal("EditTargets: count 0; ", request.LogInfo());
        }
    }
}
