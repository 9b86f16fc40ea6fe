/*
 * Opens the Loong network and access-control setting forms and runs each test body while the modal
 * form is showing. Open registers a handler through UI.OnShown, calls ShowForms.GetForm, and
 * rethrows any failure from the body once the form has been closed and disposed. Oprt clicks Get
 * or Set and reads the outcome from the operation dialog that opens, while ClickSetRefused uses a
 * timer to catch a refusal box instead. Tests that need an answer wrap their work in
 * WithController, which runs an in-process controller only for that body.
 */
extern alias devices;

using System;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using devices::Devices;
using Xunit;

namespace Gartavo.Tests
{
    /// <summary>
    /// The Loong network and access-control settings, opened through ShowForms as the
    /// main window's menu opens them, against an in-process Loong controller on 127.0.0.1.
    /// </summary>
    public class LoongTests
    {
        /// <summary>
        /// The MAC the controller reports; the network test expects it in txtMac.
        /// </summary>
        private const string Mac = "00:11:22:33:44:55";

        // ShowForms opens the dialog modally; the body runs on it while it shows, then it is closed.
        private static void Open(string name, Action<Form> body)
        {
            Exception error = null;
            Form shown = null;
            // The handler runs while the form is shown, so GetForm below returns only after the
            // handler has closed it.
            UI.OnShown("frm" + name, f =>
            {
                shown = f;
                // A failing assertion is caught here so that the form is still closed and GetForm
                // can return.
                try { body(f); } catch (Exception ex) { error = ex; }
                f.Close();
            });
            new ShowForms().GetForm(name);
            shown.Dispose();
            // Rethrown on the calling thread with its original stack trace.
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        // Clicks [Get]/[Set]; returns the operation dialog's outcome text once it has one.
        private static string Oprt(Form form, string button)
        {
            string outcome = null;
            Form dialog = null;
            UI.OnShown("frmMJLoongOprt", f =>
            {
                dialog = f;
                Label msg = UI.Find<Label>(f, "lblMsg");
                // Waits up to 6000 ms for the label to leave its waiting text; if it never does,
                // that waiting text is what gets returned.
                UI.WaitFor(() => msg.Text != "Waiting for the controller's answer...", 6000);
                outcome = msg.Text;
                f.Close();
            });
            UI.Find<Button>(form, button).PerformClick();
            dialog.Dispose();
            return outcome;
        }

        private static void WithController(Action body)
        {
            LoongController controller = new LoongController("127.0.0.1", Mac);
            controller.Start();
            // The controller is stopped even when the body fails.
            try { UI.Run(body); } finally { controller.Stop(); }
        }

        private static string Box(Form form, string name)
        {
            return UI.Find<TextBox>(form, name).Text;
        }

        [Fact]
        public void NetworkGetShowsControllerValuesAndSetChangesThem()
        {
            WithController(() =>
            {
                Open("MJLoongNetworkSetting", form =>
                {
                    Assert.Equal("Done.", Oprt(form, "btnGetParams"));
                    // Values the controller reports, in the order of the six boxes listed.
                    Assert.Equal(new[] { "127.0.0.4", "36123", "255.255.255.0", "127.0.0.254", "36124", Mac },
                        new[] { "txtIP", "txtTCPPort", "txtSubmask", "txtGateway", "txtUDPPort", "txtMac" }.Select(n => Box(form, n)).ToArray());
                    UI.Find<TextBox>(form, "txtIP").Text = "127.0.0.40";
                    UI.Find<TextBox>(form, "txtGateway").Text = "127.0.0.1";
                    Assert.Equal("Done.", Oprt(form, "btnSetParams"));
                });
                Open("MJLoongNetworkSetting", form =>
                {
                    // A newly opened form starts from its default address, not from the values
                    // read before.
                    Assert.Equal("192.168.1.88", Box(form, "txtIP"));
                    Assert.Equal("Done.", Oprt(form, "btnGetParams"));
                    // Reading again after the set shows the controller took the new address and
                    // gateway and kept the mask.
                    Assert.Equal("127.0.0.40", Box(form, "txtIP"));
                    Assert.Equal("127.0.0.1", Box(form, "txtGateway"));
                    Assert.Equal("255.255.255.0", Box(form, "txtSubmask"));
                });
            });
        }

        [Theory]
        [InlineData("txtIP", "192.168.1.300", "The IP address is not valid.")]
        [InlineData("txtSubmask", "255.255.255.x", "The subnet mask is not valid.")]
        [InlineData("txtGateway", "192.168.1.1.1", "The gateway is not valid.")]
        public void NetworkSetWithBadAddressShowsErrorFocusesBoxAndSendsNothing(string box, string bad, string error)
        {
            UI.Run(() => Open("MJLoongNetworkSetting", form =>
            {
                TextBox text = UI.Find<TextBox>(form, box);
                text.Text = bad;
                // Focus is moved away first, so the check below proves the form put focus back on
                // the bad box.
                UI.Find<TextBox>(form, "txtMac").Focus();
                Assert.Equal(error, ClickSetRefused(form));
                Assert.True(text.Focused, box + " is not focused");
                // The whole bad text is selected.
                Assert.Equal(bad.Length, text.SelectionLength);
                // The shared NetworkSetting entry for the address is still empty after the refused
                // set.
                Assert.Equal("", frmMJLoongBase.NetworkSetting["IP"]);
            }));
        }

        // Clicks [Set] expecting a refusal: returns the message box text, closing the box, and
        // fails if the operation dialog opened. Unlike UI.OnShown the watch ends with the click,
        // so a box or dialog that should not have come cannot be caught by a later test.
        private static string ClickSetRefused(Form form)
        {
            string message = null;
            bool opened = false;
            // A Windows Forms timer ticks on the UI thread even while a message box's modal loop
            // runs, so it can find and close the box; disposing it after the click ends the watch.
            using (Timer watch = new Timer { Interval = 50 })
            {
                watch.Tick += delegate
                {
                    // The message box is recognised by its form class name, and its text is read
                    // from its msgbox_text field.
                    Form shown = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && (f is frmMJLoongOprt || f.GetType().Name == "MessageBoxForm"));
                    if (shown is frmMJLoongOprt) opened = true;
                    else if (shown != null) message = UI.Field<string>(shown, "msgbox_text");
                    if (shown != null) shown.Close();
                };
                watch.Start();
                // Returns once any box this click showed has been closed by the timer.
                UI.Find<Button>(form, "btnSetParams").PerformClick();
            }
            Assert.False(opened, "the operation dialog opened");
            return message;
        }

        [Theory]
        [InlineData("txtTCPPort")]
        [InlineData("txtUDPPort")]
        public void PortAbove65535IsClamped(string box)
        {
            UI.Run(() => Open("MJLoongNetworkSetting", form =>
            {
                TextBox text = UI.Find<TextBox>(form, box);
                text.Text = "70000";
                // The clamp happens as the text changes: 70000 reads back as 65535, the largest
                // port.
                Assert.Equal("65535", text.Text);
            }));
        }

        [Fact]
        public void AccessControlGetShowsControllerValuesAndSetChangesThem()
        {
            WithController(() =>
            {
                Open("MJLoongAccessControlSetting", form =>
                {
                    Assert.Equal("Done.", Oprt(form, "btnGetParams"));
                    // Values reported by the controller: a 5-second open delay and the first
                    // verify mode.
                    Assert.Equal("5", Box(form, "txtOpenDelay"));
                    Assert.Equal(0, UI.Find<ComboBox>(form, "cboVerifyMode").SelectedIndex);
                    UI.Find<TextBox>(form, "txtOpenDelay").Text = "12";
                    UI.Find<ComboBox>(form, "cboVerifyMode").SelectedIndex = 1;
                    Assert.Equal("Done.", Oprt(form, "btnSetParams"));
                });
                // A new form reads back from the controller the values set above.
                Open("MJLoongAccessControlSetting", form =>
                {
                    Assert.Equal("Done.", Oprt(form, "btnGetParams"));
                    Assert.Equal("12", Box(form, "txtOpenDelay"));
                    Assert.Equal(1, UI.Find<ComboBox>(form, "cboVerifyMode").SelectedIndex);
                });
            });
        }

        [Fact]
        public void AccessControlSetWithBadDelayShowsErrorAndSendsNothing()
        {
            UI.Run(() => Open("MJLoongAccessControlSetting", form =>
            {
                // 256 is one above the largest allowed delay of 255.
                UI.Find<TextBox>(form, "txtOpenDelay").Text = "256";
                Assert.Equal("The open delay must be a whole number of seconds from 1 to 255.", ClickSetRefused(form));
            }));
        }

        [Fact]
        public void OperationWithoutControllerShowsNoAnswer()
        {
            // No controller is started, so the Get gets no answer and the form keeps its defaults.
            UI.Run(() => Open("MJLoongNetworkSetting", form =>
            {
                Assert.Equal("The controller did not answer.", Oprt(form, "btnGetParams"));
                Assert.Equal("192.168.1.88", Box(form, "txtIP"));
            }));
        }
    }
}
