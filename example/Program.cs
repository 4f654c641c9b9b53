using System;
using System.Windows.Forms;
using DDay.Update.Sidekick.WindowsForms2;

namespace Example
{
    static class Program
    {
        /// <summary>
        /// Arguments: text, caption, and the names of a MessageBoxButtons, a MessageBoxIcon and a
        /// MessageBoxDefaultButton. Writes the button pressed to standard output.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            DialogResult eResult = MessageBoxPrireNor.Show(args[0], args[1],
                (MessageBoxButtons)Enum.Parse(typeof(MessageBoxButtons), args[2]),
                (MessageBoxIcon)Enum.Parse(typeof(MessageBoxIcon), args[3]),
                (MessageBoxDefaultButton)Enum.Parse(typeof(MessageBoxDefaultButton), args[4]));
            Console.WriteLine(eResult);
        }
    }
}
