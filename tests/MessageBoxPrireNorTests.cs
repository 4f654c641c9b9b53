/*
 * Drives the dialog end to end. While a MessageBoxPrireNor call is running, a Windows Forms timer
 * on the same thread finds the shown FrmMessageBox, checks it and clicks a button. Answer carries
 * that hand-off and returns what the show call returned. Buttons orders buttons left to right as
 * laid out, and Press clicks the default button.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DDay.Update.Sidekick.WindowsForms2.Tests
{
    /// <summary>
    /// One class, so that no two dialogs run at once.
    /// </summary>
    public class MessageBoxPrireNorTests
    {
        /// <summary>
        /// Runs fnShow while a timer hands the shown dialog to fnPress; a failure in fnPress
        /// closes the dialog and is rethrown.
        /// </summary>
        private static DialogResult Answer(Func<DialogResult> fnShow, Action<FrmMessageBox> fnPress)
        {
            Exception oFailure = null;
            System.Windows.Forms.Timer oTimer = new System.Windows.Forms.Timer();
            oTimer.Interval = 50;
            // The tick runs on this thread inside the dialog's message loop, so it can touch the
            // form directly; it keeps polling every 50 ms until the dialog is visible.
            oTimer.Tick += delegate
            {
                FrmMessageBox frm = Application.OpenForms.OfType<FrmMessageBox>().FirstOrDefault();
                if (frm == null || !frm.Visible)
                    return;
                // Stopping first makes fnPress run once, even if it takes longer than an interval.
                oTimer.Stop();
                try { fnPress(frm); }
                catch (Exception ex) { oFailure = ex; frm.Close(); }
            };
            oTimer.Start();
            DialogResult eResult = fnShow();
            oTimer.Dispose();
            if (oFailure != null)
                ExceptionDispatchInfo.Capture(oFailure).Throw();
            return eResult;
        }

        private static Button[] Buttons(Form frm)
        {
            // Ordering by Left gives the laid-out order regardless of the order in Controls.
            return frm.Controls.OfType<Button>().OrderBy(btn => btn.Left).ToArray();
        }

        private static void Press(Form frm)
        {
            ((Button)frm.AcceptButton).PerformClick();
        }

        [Fact]
        public void ShowWithOwner()
        {
            using (Form oOwner = new Form())
            {
                oOwner.Show();
                FrmMessageBox frmShown = null;
                // Button2 of Yes, No, Cancel is No, so pressing the default returns No.
                Assert.Equal(DialogResult.No, Answer(
                    () => MessageBoxPrireNor.Show(oOwner, "Save?", "Editor", MessageBoxButtons.YesNoCancel,
                        MessageBoxIcon.Question, MessageBoxDefaultButton.Button2),
                    frm =>
                    {
                        frmShown = frm;
                        Assert.Same(oOwner, frm.Owner);
                        Assert.Equal("Editor", frm.Text);
                        Assert.Equal("Save?", frm.Controls.OfType<Label>().Single().Text);
                        Assert.Single(frm.Controls.OfType<PictureBox>());
                        Assert.Same(Buttons(frm)[1], frm.AcceptButton);
                        Press(frm);
                    }));
                Assert.True(frmShown.IsDisposed);
            }
        }

        [Fact]
        public void ShowWithoutOwnerWrapsLongText()
        {
            // Forty copies of a 24-character sentence make 960 characters, far more than one
            // 400-pixel line holds.
            string sText = String.Concat(Enumerable.Repeat("A long text that wraps. ", 40));
            Assert.Equal(DialogResult.OK, Answer(
                () => MessageBoxPrireNor.Show(sText),
                frm =>
                {
                    Label lbl = frm.Controls.OfType<Label>().Single();
                    Assert.Equal("", frm.Text);
                    Assert.Empty(frm.Controls.OfType<PictureBox>());
                    Assert.True(frm.TopMost);
                    // Being more than three lines high yet within the client width shows that the
                    // text wrapped rather than widening the form.
                    Assert.True(lbl.Height > 3 * lbl.Font.Height && lbl.Right <= frm.ClientSize.Width);
                    Assert.Equal("OK", Buttons(frm).Single().Text);
                    Press(frm);
                }));
        }

        [Fact]
        public void ShowInParentThread()
        {
            // A null owner is rejected with a plain Exception carrying exactly this message.
            Assert.Equal("Form cannot found in owner process", Assert.Throws<Exception>(
                () => MessageBoxPrireNor.ShowInParentThread(null, "x")).Message);

            DialogResult eResult = DialogResult.None;
            Form oOwner = new Form();
            // The owner runs its message loop on the test thread; once it is shown, a worker
            // thread asks for the dialog, which must appear on the owner's thread.
            oOwner.Shown += delegate
            {
                new Thread(() =>
                {
                    eResult = MessageBoxPrireNor.ShowInParentThread(oOwner, "Retry?", "", MessageBoxButtons.RetryCancel);
                    // Closing the owner through BeginInvoke ends Application.Run; it is queued
                    // after eResult is set, so the value is ready when Run returns.
                    oOwner.BeginInvoke(new MethodInvoker(oOwner.Close));
                }).Start();
            };
            Answer(
                () => { Application.Run(oOwner); return eResult; },
                frm =>
                {
                    Assert.Same(oOwner, frm.Owner);
                    // The timer runs on the owner's thread, so InvokeRequired being false shows
                    // the dialog was created there rather than on the worker.
                    Assert.False(frm.InvokeRequired);
                    Buttons(frm)[1].PerformClick();
                });
            Assert.Equal(DialogResult.Cancel, eResult);
        }

        [Fact]
        public void ButtonSetsShowTheirButtonsInOrderAndReturnTheirResults()
        {
            foreach (MessageBoxButtons eButtons in Enum.GetValues(typeof(MessageBoxButtons)))
            {
                string sShown = null;
                DialogResult eResult = Answer(
                    () => MessageBoxPrireNor.Show("", "", eButtons),
                    frm =>
                    {
                        sShown = String.Concat(Buttons(frm).Select(btn => btn.Text));
                        Buttons(frm).Last().PerformClick();
                    });
                // Concatenated captions equal the enum name, for example YesNoCancel from Yes, No
                // and Cancel; clicking the last button returns its result, here Cancel, which ends
                // the name.
                Assert.Equal(eButtons.ToString(), sShown);
                Assert.EndsWith(eResult.ToString(), sShown);
            }
        }

        [Fact]
        public void DefaultButtonFallsBackToFirstAndCancelIsCancelButton()
        {
            // Button3 of Yes, No, Cancel is Cancel, so the default, focused and Escape buttons are
            // the same.
            Assert.Equal(DialogResult.Cancel, Answer(
                () => MessageBoxPrireNor.Show("", "", MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.None, MessageBoxDefaultButton.Button3),
                frm =>
                {
                    Assert.Same(frm.AcceptButton, frm.ActiveControl);
                    Assert.Same(frm.AcceptButton, frm.CancelButton);
                    Press(frm);
                }));
            // With two buttons Button3 gives index 2, which is out of range, so Yes becomes the
            // default; with no Cancel result there is no Escape button.
            Assert.Equal(DialogResult.Yes, Answer(
                () => MessageBoxPrireNor.Show("", "", MessageBoxButtons.YesNo,
                    MessageBoxIcon.None, MessageBoxDefaultButton.Button3),
                frm =>
                {
                    Assert.Null(frm.CancelButton);
                    Press(frm);
                }));
        }

        [Fact]
        public void Options()
        {
            // No desktop-only flag is passed, so the dialog is not topmost, while RightAlign and
            // RtlReading show up as TopRight text and right-to-left layout.
            Answer(
                () => MessageBoxPrireNor.Show(null, "", "", MessageBoxButtons.OK, MessageBoxIcon.None,
                    MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading),
                frm =>
                {
                    Assert.Equal(ContentAlignment.TopRight, frm.Controls.OfType<Label>().Single().TextAlign);
                    Assert.Equal(RightToLeft.Yes, frm.RightToLeft);
                    Assert.False(frm.TopMost);
                    Press(frm);
                });
        }
    }
}
