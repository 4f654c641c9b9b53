/*
 * Lays out a dialog in the constructor: an optional system icon at the top left, a label sized to
 * its word-wrapped text, and a right-aligned button row below. The client size is derived from
 * those pieces. GetIcon and GetResults map the icon and button enums to an icon and an ordered
 * list of results, and each button closes the form with its own result. The options flags choose
 * reading direction, text alignment and topmost display.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DDay.Update.Sidekick.WindowsForms2
{
    /// <summary>
    /// The dialog behind every MessageBoxPrireNor overload, laid out in code: icon and wrapped
    /// text above a row of buttons, each closing the form with its own DialogResult.
    /// </summary>
    public class FrmMessageBox : Form
    {
        /// <summary>
        /// Pixel sizes for the layout; the margin also separates the icon from the text and the
        /// text from the button row.
        /// </summary>
        private const int iMargin = 12;
        private const int iMaxTextWidth = 400;
        private const int iButtonWidth = 75;
        private const int iButtonHeight = 23;
        private const int iButtonGap = 6;

        public FrmMessageBox(IWin32Window oOwner, string sText, string sCaption,
            MessageBoxButtons eButtons, MessageBoxIcon eIcon,
            MessageBoxDefaultButton eDefault, MessageBoxOptions eOptions)
        {
            Text = sCaption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = (oOwner == null)
                ? FormStartPosition.CenterScreen
                : FormStartPosition.CenterParent;
            RightToLeft = ((eOptions & MessageBoxOptions.RtlReading) != 0)
                ? RightToLeft.Yes
                : RightToLeft.No;
            TopMost = (eOptions & (MessageBoxOptions.DefaultDesktopOnly
                                   | MessageBoxOptions.ServiceNotification)) != 0;

            int iTextLeft = iMargin;
            Icon oIcon = GetIcon(eIcon);
            if (oIcon != null)
            {
                PictureBox pic = new PictureBox();
                pic.Image = oIcon.ToBitmap();
                pic.SizeMode = PictureBoxSizeMode.AutoSize;
                pic.Location = new Point(iMargin, iMargin);
                Controls.Add(pic);
                // Text starts after the icon plus one margin; for a 32-pixel-wide icon it sits at
                // 12 + 32 + 12 = 56.
                iTextLeft += pic.Width + iMargin;
            }

            // The label is sized to the wrapped text, so a long text is shown whole.
            Label lbl = new Label();
            lbl.Text = sText;
            lbl.Location = new Point(iTextLeft, iMargin);
            // A zero height with WordBreak lets the measured height grow with the number of
            // wrapped lines while the width stays within 400 pixels.
            lbl.Size = TextRenderer.MeasureText(sText, Font,
                new Size(iMaxTextWidth, 0), TextFormatFlags.WordBreak);
            lbl.TextAlign = ((eOptions & MessageBoxOptions.RightAlign) != 0)
                ? ContentAlignment.TopRight
                : ContentAlignment.TopLeft;
            Controls.Add(lbl);

            // The buttons stand in a row at the right below the text and icon.
            DialogResult[] aResults = GetResults(eButtons);
            Button[] aButtons = new Button[aResults.Length];
            // The row starts below whichever is lower, the text or a 32-pixel icon band: a label
            // bottom of 25 gives max(25, 44) + 12 = 56.
            int iTop = Math.Max(lbl.Bottom, iMargin + 32) + iMargin;
            // Three buttons give 3 * 81 - 6 = 237 pixels, since the gap after the last button is
            // taken off.
            int iRowWidth = aResults.Length * (iButtonWidth + iButtonGap) - iButtonGap;
            int iWidth = Math.Max(lbl.Right + iMargin, iRowWidth + 2 * iMargin);
            for (int i = 0; i < aResults.Length; i++)
            {
                aButtons[i] = new Button();
                aButtons[i].Text = aResults[i].ToString();
                aButtons[i].DialogResult = aResults[i];
                aButtons[i].Size = new Size(iButtonWidth, iButtonHeight);
                // Buttons are right-aligned: with a width of 261 and three buttons they sit at x =
                // 12, 93 and 174, the last ending one margin from the right edge.
                aButtons[i].Location = new Point(
                    iWidth - iMargin - iRowWidth + i * (iButtonWidth + iButtonGap), iTop);
                aButtons[i].TabIndex = i;
                Controls.Add(aButtons[i]);
                // Only a Cancel result becomes the Escape button; sets without one leave
                // CancelButton null.
                if (aResults[i] == DialogResult.Cancel)
                    CancelButton = aButtons[i];
            }
            ClientSize = new Size(iWidth, iTop + iButtonHeight + iMargin);

            // Button1..Button3 are 0, 0x100 and 0x200; a default past the last button falls back
            // to the first.
            int iDefault = (int)eDefault >> 8;
            if (iDefault >= aButtons.Length)
                iDefault = 0;
            // AcceptButton makes Enter press this button and ActiveControl gives it the focus, so
            // both point to the same default.
            AcceptButton = aButtons[iDefault];
            ActiveControl = aButtons[iDefault];
        }

        private static Icon GetIcon(MessageBoxIcon eIcon)
        {
            // Error and Stop share Hand's value, Warning Exclamation's, Information Asterisk's.
            switch (eIcon)
            {
                case MessageBoxIcon.Hand: return SystemIcons.Hand;
                case MessageBoxIcon.Question: return SystemIcons.Question;
                case MessageBoxIcon.Exclamation: return SystemIcons.Exclamation;
                case MessageBoxIcon.Asterisk: return SystemIcons.Asterisk;
                // None and any other value give no icon, so no picture box is added and the text
                // starts at the margin.
                default: return null;
            }
        }

        private static DialogResult[] GetResults(MessageBoxButtons eButtons)
        {
            switch (eButtons)
            {
                case MessageBoxButtons.OKCancel:
                    return new DialogResult[] { DialogResult.OK, DialogResult.Cancel };
                case MessageBoxButtons.AbortRetryIgnore:
                    return new DialogResult[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
                case MessageBoxButtons.YesNoCancel:
                    return new DialogResult[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                case MessageBoxButtons.YesNo:
                    return new DialogResult[] { DialogResult.Yes, DialogResult.No };
                case MessageBoxButtons.RetryCancel:
                    return new DialogResult[] { DialogResult.Retry, DialogResult.Cancel };
                // OK and any value not listed above produce a single OK button.
                default:
                    return new DialogResult[] { DialogResult.OK };
            }
        }
    }
}
