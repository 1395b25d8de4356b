/*
 * Runs one Edcs entry point from the command line. The first argument picks the call and the rest
 * become its names. Init must return Success before any call is made, and the call's status and
 * any result rows are then printed.
 */
using System;
using System.Linq;
using Belrilio.Interop;

namespace Belrilio.Host;

/// <summary>
/// Does the native host's part: creates Edcs, calls Init, then one entry point, and prints what it gave.
/// </summary>
internal static class Program
{
    private const string Usage = "usage: Host edit|rename|pick NAME... | zip ZIPPATH FILE...";

    [STAThread]
    private static int Main(string[] args)
    {
        if (args.Length == 0)
        {
            Console.Error.WriteLine(Usage);
            // Exit code 2 means a usage error, 1 a failed status and 0 success.
            return 2;
        }

        var edcs = new Edcs();
        var status = edcs.Init();
        if (status != InteropBase.Success)
        {
            Console.WriteLine($"Init: {status}");
            return 1;
        }

        // items drops the command word. For zip, items[0] is the archive path and the rest are the
        // files.
        var items = args.Skip(1).ToArray();
        AttEditResEntry[]? res = null;
        switch (args[0])
        {
            case "edit":
                // IntPtr.Zero goes where the parent window handle belongs, since this console host
                // has no window.
                status = edcs.EditAtts(items, items.Length, IntPtr.Zero, out res, out _);
                break;
            case "rename":
                var userMessage = string.Empty;
                status = edcs.RenameNoUI(items, items.Length, out res, out _, ref userMessage);
                Console.WriteLine($"userMessage: {userMessage}");
                break;
            case "pick":
                status = edcs.PickAttsZip(items, items.Length, IntPtr.Zero, out res, out _, out var zipName);
                Console.WriteLine($"zipName: {zipName}");
                break;
            case "zip" when items.Length > 0:
                var files = items.Skip(1).ToArray();
                status = edcs.ZipFiles(files, files.Length, items[0]);
                break;
            default:
                // Also reached by "zip" without a ZIPPATH, which is no unknown command.
                Console.Error.WriteLine(Usage);
                return 2;
        }

        // Success is the empty string, so it is printed by name instead of as blank text.
        Console.WriteLine($"status: {(status == InteropBase.Success ? "Success" : status)}");
        // res stays null for zip and for calls that give no rows, so an empty collection stands
        // in.
        foreach (var row in res ?? [])
        {
            Console.WriteLine($"{row.CInd}\t{row.CNameNew}");
        }
        return status == InteropBase.Success ? 0 : 1;
    }
}
