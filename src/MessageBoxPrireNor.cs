/*
 * Shows a custom modal message-box form, FrmMessageBox, in place of the standard message box.
 * Every overload fills in defaults and passes its arguments on to one of two seven-argument
 * methods. The defaults are an empty caption, an OK button, no icon, the first button as default,
 * and DefaultDesktopOnly. The Show chain ends in the method that creates, shows and disposes the
 * form. The ShowInParentThread chain picks a Form and uses Invoke to run that same Show on the
 * form's thread, blocking until the dialog closes.
 */
using System;
using System.Windows.Forms;

namespace DDay.Update.Sidekick.WindowsForms2
{
    /// <summary>
    /// Has no fields and only static members, so no instance is ever needed and no state is shared
    /// between calls.
    /// </summary>
    public struct MessageBoxPrireNor
    {
        /// <summary>
        /// Owner-taking overloads differ only in how many trailing arguments they default; each one
        /// passes its owner through unchanged to the seven-argument Show.
        /// </summary>
        public static DialogResult Show(IWin32Window oOwner, string sText)
        {
            return Show(oOwner, sText, String.Empty,
                        MessageBoxButtons.OK, MessageBoxIcon.None,
                        MessageBoxDefaultButton.Button1,
                        MessageBoxOptions.DefaultDesktopOnly);
        }
        public static DialogResult Show(IWin32Window oOwner, string sText, string sCaption)
        {
            return Show(oOwner, sText, sCaption,
                        MessageBoxButtons.OK, MessageBoxIcon.None,
                        MessageBoxDefaultButton.Button1,
                        MessageBoxOptions.DefaultDesktopOnly);
        }
        public static DialogResult Show(IWin32Window oOwner,
            string sText, string sCaption, MessageBoxButtons eButtons)
        {
            return Show(oOwner, sText, sCaption, eButtons, MessageBoxIcon.None,
                         MessageBoxDefaultButton.Button1,
                         MessageBoxOptions.DefaultDesktopOnly);
        }
        public static DialogResult Show(IWin32Window oOwner,
            string sText, string sCaption,
            MessageBoxButtons eButtons, MessageBoxIcon eIcon)
        {
            return Show(oOwner, sText, sCaption,
                        eButtons, eIcon, MessageBoxDefaultButton.Button1,
                        MessageBoxOptions.DefaultDesktopOnly);
        }
        public static DialogResult Show(IWin32Window oOwner,
            string sText, string sCaption,
            MessageBoxButtons eButtons, MessageBoxIcon eIcon,
            MessageBoxDefaultButton eDefault)
        {
            return Show(
                oOwner, sText, sCaption, eButtons, eIcon, eDefault,
                MessageBoxOptions.DefaultDesktopOnly);
        }
        public static DialogResult Show(IWin32Window oOwner,
            string sText, string sCaption,
            MessageBoxButtons eButtons, MessageBoxIcon eIcon,
            MessageBoxDefaultButton eDefault, MessageBoxOptions eOptions)
        {
            // The form receives every argument, including the options, so how buttons, icon,
            // default button and options take effect depends entirely on FrmMessageBox.
            // ShowDialog only hides the form when it closes, so it is disposed here.
            using (FrmMessageBox frm = new FrmMessageBox(
                oOwner, sText, sCaption, eButtons, eIcon, eDefault, eOptions))
            {
                // A null owner takes the parameterless ShowDialog branch, so null is never passed
                // to ShowDialog(IWin32Window); otherwise the form is shown modally over oOwner.
                return (oOwner == null)
                    ? frm.ShowDialog()
                    : frm.ShowDialog(oOwner);
            }
        }

        /// <summary>
        /// Ownerless overloads pass null as the owner, so they always reach the parameterless
        /// ShowDialog branch above.
        /// </summary>
        public static DialogResult Show(string sText)
        {
            return Show(null, sText, String.Empty,
                        MessageBoxButtons.OK, MessageBoxIcon.None,
                        MessageBoxDefaultButton.Button1,
                        MessageBoxOptions.DefaultDesktopOnly);
        }
        public static DialogResult Show(string sText, string sCaption)
        {
            return Show(null, sText, sCaption,
                        MessageBoxButtons.OK, MessageBoxIcon.None,
                        MessageBoxDefaultButton.Button1,
                        MessageBoxOptions.DefaultDesktopOnly);
        }
        public static DialogResult Show(
            string sText, string sCaption, MessageBoxButtons eButtons)
        {
            return Show(null, sText, sCaption, eButtons, MessageBoxIcon.None,
                         MessageBoxDefaultButton.Button1,
                         MessageBoxOptions.DefaultDesktopOnly);
        }
        public static DialogResult Show(
            string sText, string sCaption,
            MessageBoxButtons eButtons, MessageBoxIcon eIcon)
        {
            return Show(null, sText, sCaption, eButtons,
                        eIcon, MessageBoxDefaultButton.Button1,
                        MessageBoxOptions.DefaultDesktopOnly);
        }
        public static DialogResult Show(
            string sText, string sCaption,
            MessageBoxButtons eButtons, MessageBoxIcon eIcon,
            MessageBoxDefaultButton eDefault)
        {
            return Show(null, sText, sCaption, eButtons, eIcon, eDefault,
                        MessageBoxOptions.DefaultDesktopOnly);
        }
        public static DialogResult Show(
            string sText, string sCaption,
            MessageBoxButtons eButtons, MessageBoxIcon eIcon,
            MessageBoxDefaultButton eDefault, MessageBoxOptions eOptions)
        {
            // Only one seven-argument Show exists besides this one, so the leading null binds to
            // its IWin32Window parameter.
            return Show(null, sText, sCaption, eButtons, eIcon, eDefault, eOptions);
        }
        
        /// <summary>
        /// Uses the same defaults as the Show overloads, but the call is moved onto a form's UI
        /// thread before the dialog is shown.
        /// </summary>
        public static DialogResult ShowInParentThread(IWin32Window oOwner,
            string sText)
		{
			return ShowInParentThread(oOwner, sText, String.Empty, 
									  MessageBoxButtons.OK, MessageBoxIcon.None, 
									  MessageBoxDefaultButton.Button1,
									  MessageBoxOptions.DefaultDesktopOnly);
		}
        public static DialogResult ShowInParentThread(IWin32Window oOwner,
            string sText, string sCaption)
		{
			return ShowInParentThread(oOwner, sText, sCaption, 
									  MessageBoxButtons.OK, MessageBoxIcon.None, 
									  MessageBoxDefaultButton.Button1,
									  MessageBoxOptions.DefaultDesktopOnly);
		}
		public static DialogResult ShowInParentThread(IWin32Window oOwner,
			string sText, string sCaption, MessageBoxButtons eButtons)
		{
			return ShowInParentThread(oOwner, sText, sCaption, eButtons, MessageBoxIcon.None, 
									  MessageBoxDefaultButton.Button1,
									  MessageBoxOptions.DefaultDesktopOnly);
		}
		public static DialogResult ShowInParentThread(IWin32Window oOwner,
			string sText, string sCaption,
			MessageBoxButtons eButtons, MessageBoxIcon eIcon)
		{
			return ShowInParentThread(oOwner, sText, sCaption, eButtons, eIcon, 
									  MessageBoxDefaultButton.Button1,
									  MessageBoxOptions.DefaultDesktopOnly);
		}
		public static DialogResult ShowInParentThread(IWin32Window oOwner,
			string sText, string sCaption,
			MessageBoxButtons eButtons, MessageBoxIcon eIcon,
			MessageBoxDefaultButton eDefault)
		{
			return ShowInParentThread(oOwner, sText, sCaption, eButtons, eIcon, eDefault, 
									  MessageBoxOptions.DefaultDesktopOnly);
		}
		public static DialogResult ShowInParentThread(IWin32Window oOwner,
			string sText, string sCaption,
			MessageBoxButtons eButtons, MessageBoxIcon eIcon,
			MessageBoxDefaultButton eDefault, MessageBoxOptions eOptions)
		{
			// Only a Form owner is used as given; null or any other IWin32Window falls back to
			// Form.ActiveForm, the application's active form, which can itself be null. For
			// example, a non-Form window wrapper is ignored in favour of whatever form is active.
			Form formOwner = oOwner is Form ? (Form)oOwner : Form.ActiveForm;
			// Control.Invoke runs Show on the thread that owns formOwner's handle and waits for
			// the dialog to close. The arguments travel as an object array and the boxed
			// DialogResult is cast back. formOwner also becomes the dialog's owner, so the dialog
			// opens modal to it. When no form is found, the call fails with a plain Exception
			// instead of showing anything.
			if (formOwner != null)
				return (DialogResult)formOwner.Invoke(new ShowDelegate(Show), formOwner, sText, sCaption, eButtons, eIcon, eDefault, eOptions);
			else
				throw new Exception("Form cannot found in owner process");
		}
		
		/// <summary>
		/// The signature matches the seven-argument owner Show exactly, which lets the method group
		/// bind to it in ShowInParentThread; changing either signature breaks that binding.
		/// </summary>
		private delegate DialogResult ShowDelegate(IWin32Window oOwner, string sText, string sCaption, MessageBoxButtons eButtons, MessageBoxIcon eIcon, MessageBoxDefaultButton eDefault, MessageBoxOptions eOptions);
    }
}
