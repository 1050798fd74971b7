/*
 * Prints the tool object's open-dialog result, its remembered folder, and its save-dialog result,
 * each using the first command-line argument.
 */
using System;
using GalreMex;

class Example
{
    /// <summary>
    /// The dialogs these calls show need a single-threaded apartment.
    /// </summary>
    [STAThread]
    static void Main(string[] args)
    {
        using (MeteorToolsObject tools = new MeteorToolsObject())
        {
            Console.WriteLine(tools.GetFileNameWithPathToOpen(args[0], new[] { "Text files|*.txt", "All files|*.*" }));
            Console.WriteLine(tools.LastKnownDirectory());
            Console.WriteLine(tools.GetFileNameWithPathToSave(args[0], new[] { "Text files|*.txt" }));
        }
    }
}
