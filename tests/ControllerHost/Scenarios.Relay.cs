/*
 * Drives the tools-menu relay, light and threshold dialogs of the main window after an advanced
 * login, setting their controls as a user would and reading the touched registers back from the
 * simulated controller. Relay and LightAndThreshold first start answering message boxes, then run
 * RelayMenus, which logs in. Each dialog is handled by a callback registered with WhenOpen before
 * the menu handler is called, so it is waiting when the form opens; the callback closes the form
 * itself.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using KT8RelaySwitch;
using Nova.LCT.Message.Client;

namespace Embedded.Tests
{
    /// <summary>
    /// The KT8 relay dialogs (KT8RelaySwitch) opened from the tools menu after the advanced login:
    /// the sending cards' relay (RelayForm), the light switch (LightForm) and the thresholds
    /// (ThresholdtForm).
    /// </summary>
    public static partial class ControllerHost
    {
        /// <summary>The relay register of a sending card (RelayForm, LightForm).</summary>
        private const uint RelayAddr = 0x0220013A;

        /// <summary>Logs in as advanced user and shows which relay items the tools menu offers.</summary>
        private static void RelayMenus()
        {
            // Availability before the login, to compare with the three items shown once it has
            // run.
            Show("relay item before login", ((ToolStripItem)Field("SenderRelayToolStripMenuItem")).Available);
            // The answer is set up before the click, with the password taken from the main
            // window's own field.
            LoginWhenAsked((string)Field("ADVANCED_USER_PW"));
            Call("ToolStripMenuItem_AdvanceLogin_Click", null, EventArgs.Empty);
            foreach (string item in new[] { "SenderRelayToolStripMenuItem", "LightToolStripMenuItem", "ThresholdToolStripMenuItem" })
                Show(item, ((ToolStripItem)Field(item)).Available);
        }

        private static void Relay(string[] args)
        {
            // Started before the login so that any message box raised by it or by the dialogs is
            // answered.
            AnswerMessages();
            RelayMenus();
            WhenOpen<RelayForm>(form =>
            {
                var cards = Find<ListBox>(form, "listBox_screenlist");
                Show("relay ports", string.Join(",", Find<ComboBox>(form, "comboBox_SerilPort").Items.Cast<object>()));
                Show("relay cards", string.Join(",", cards.Items.Cast<object>()));
                // Selecting each card in turn makes the form show that card's relay state in
                // label3.
                for (int i = 0; i < cards.Items.Count; i++)
                {
                    cards.SelectedIndex = i;
                    Show("relay state", Find<Label>(form, "label3").Text);
                }
                // Card 0 is started and card 1 stopped, so the two read-backs below can differ.
                cards.SelectedIndex = 0;
                Find<Button>(form, "crystalButton_StartOne").PerformClick();
                Show("relay set", Find<Label>(form, "label3").Text);
                cards.SelectedIndex = 1;
                Find<Button>(form, "crystalButton_StopOne").PerformClick();
                Show("relay set", Find<Label>(form, "label3").Text);
                form.Close();
            });
            Call("SenderRelayToolStripMenuItem_Click", null, EventArgs.Empty);
            // One byte at RelayAddr on COM6, read twice with the third argument 0 and then 1.
            Show("relay register", ReadBack("COM6", 0, 0, 0, 0, RelayAddr, 1));
            Show("relay register", ReadBack("COM6", 0, 1, 0, 0, RelayAddr, 1));
            // a new window reads the relays again; then the server goes away
            WhenOpen<RelayForm>(form =>
            {
                var cards = Find<ListBox>(form, "listBox_screenlist");
                for (int i = 0; i < cards.Items.Count; i++)
                {
                    cards.SelectedIndex = i;
                    Show("relay state again", Find<Label>(form, "label3").Text);
                }
                ((LCTServerMessageProxy)Field("_proxy")).UnRegister();
                ClickAndWait(form, "crystalButton_StartOne");
                form.Close();
            });
            Call("SenderRelayToolStripMenuItem_Click", null, EventArgs.Empty);
        }

        private static void LightAndThreshold(string[] args)
        {
            AnswerMessages();
            RelayMenus();
            // The light dialog opens twice: once pressing start, once stop, with the register read
            // back after each.
            foreach (string button in new[] { "crystalButton_StartOne", "crystalButton_StopOne" })
            {
                WhenOpen<LightForm>(form =>
                {
                    Show("light ports", string.Join(",", Find<ComboBox>(form, "comboBox_SerilPort").Items.Cast<object>()));
                    Show("light state", Find<Label>(form, "label_stateinfo").Text);
                    Find<Button>(form, button).PerformClick();
                    Show("light set", Find<Label>(form, "label_stateinfo").Text);
                    form.Close();
                });
                Call("LightToolStripMenuItem_Click", null, EventArgs.Empty);
                Show("light register", ReadBack("COM8", 0, 0, 0, 0, RelayAddr, 1));
            }

            WhenOpen<ThresholdtForm>(form =>
            {
                Show("threshold port", Find<ComboBox>(form, "comboBox_SerilPort").Text);
                Find<NumericUpDown>(form, "numericUpDown_connect").Value = 1;
                Find<NumericUpDown>(form, "numericUpDown1").Value = 300;
                Find<NumericUpDown>(form, "numericUpDown2").Value = 500;
                Find<NumericUpDown>(form, "numericUpDown3").Value = 1000;
                // Sends 300, 500 and 1000 for receiving card 1; the fields are then zeroed, so the
                // values shown after the read can only come from the card.
                ClickAndWait(form, "crystalButton_send");
                foreach (string value in new[] { "numericUpDown1", "numericUpDown2", "numericUpDown3" })
                    Find<NumericUpDown>(form, value).Value = 0;
                ClickAndWait(form, "crystalButton_read");
                Show("thresholds", string.Join(" ", new[] { "numericUpDown1", "numericUpDown2", "numericUpDown3" }.Select(v => Find<NumericUpDown>(form, v).Value)));
                // a receiving card that does not exist
                Find<NumericUpDown>(form, "numericUpDown_connect").Value = 5;
                // Card 5 is the one that does not exist, so this read gets no answer.
                ClickAndWait(form, "crystalButton_read");
                form.Close();
            });
            Call("ThresholdToolStripMenuItem_Click", null, EventArgs.Empty);
            // Six bytes from this register on COM3 after the threshold dialog has closed.
            Show("threshold register", ReadBack("COM3", 1, 0, 0, 1, 0x020000A5, 6));
        }
    }
}
