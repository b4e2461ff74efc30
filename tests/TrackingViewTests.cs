// The contract tracking view, opened through the module's menu registration.
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Jalbeno.Contract.Forms;
using Jalbeno.Contract.Forms.Tracking;
using Jalbeno.Core.Commands;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;
using NUnit.Framework;

namespace TS_Contract.Forms.Tests
{
    public class TrackingViewTests : ModuleTestBase
    {
        private static ContractTrackingView OpenFromMenu()
        {
            // Runs the same command the menu entry runs, and DoEvents lets the new form appear;
            // SingleOrDefault returns null when no open form holds the view.
            Dependency.Resolve<ICommandService>().ExecuteCommand("jalbeno.dispo.showContractTrackingView");
            Application.DoEvents();
            return Application.OpenForms.Cast<Form>().SelectMany(f => Find<ContractTrackingView>(f)).SingleOrDefault();
        }

        [Test]
        public void UnderTheRefusingLicenceTheViewShowsNoTrackingAndIsDisabled()
        {
            var view = OpenFromMenu();

            // The expected text is read from the module's resources, so the test does not depend
            // on the UI language.
            var noTracking = new ResourceManager("Jalbeno.Contract.Forms.Properties.Resources", typeof(ContractModule).Assembly).GetString("ContractTrackingView_NoTrackingText");
            // The test expects the host's licence to refuse tracking, which disables the view and
            // puts that text into the lookup's null text.
            Assert.That(view.Enabled, Is.False);
            Assert.That(Field<DevExpress.XtraEditors.LookUpEdit>(view, "cboContractTrackingFlowsheet").Properties.NullText, Is.EqualTo(noTracking));
        }

        [Test]
        public void TheSecurityPolicyKeepsUsersWithoutContractRightsOut()
        {
            // A "guest" user without contract rights is expected to get no view from the command.
            ts_evt.Security.User = new ts_DataUser { UserName = "guest" };

            Assert.That(OpenFromMenu(), Is.Null);
        }
    }
}
