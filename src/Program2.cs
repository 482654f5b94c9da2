/*
 * Entry point that forwards the command-line arguments to Program.Main.
 */
using System;
using System.Windows.Forms;
using System.Resources;

internal static class Program2
{
    [STAThread]
    private static void Main(string[] args)
    {
        Program.Main(args);
    }
}
