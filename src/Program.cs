/*
 * Starts the Windows Forms message loop on a new SnakeCSharpWindow.
 */
using System;
using System.Windows.Forms;
 
namespace SnakeCSharp
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new SnakeCSharpWindow());
        }
    }
}
