/*
 * Entry point that runs the magnifier form on an STA message loop.
 */
using System;
using System.Windows.Forms;

namespace Magnifier
{
    public partial class frmMagnifier
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new frmMagnifier());
        }
    }
}
