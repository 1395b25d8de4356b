/*
 * Exposes COM-visible entry points that take an array of names from a native host and return
 * AttEditResEntry arrays, each pairing a new full name with the name's position in the input
 * array. EditAtts and PickAttsZip open WPF dialogs through EditDialogs, RenameNoUI applies the
 * saved replace definition without any UI, and ZipFiles packs files into a new archive. Each
 * method returns Success when it finishes, or the exception text when it fails, and on failure
 * resets its out values to null, zero or empty.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using Belrilio.UI;

namespace Belrilio.Interop;

[ComVisible(true)]
[Guid("bdea89d0-b46e-4fe3-bbf9-1f8d40c9ac63")]
[ClassInterface(ClassInterfaceType.None)]
public class Edcs : InteropBase
{
    public string Init() => Success;

    // Edits attribute entries. Shows a dialog to perform name changes, returns new name + orig index
    public string EditAtts(string[] names, int namesCount, IntPtr hwndParent, out AttEditResEntry[]? res, out int resCount)
    {
        try
        {
            // resCount becomes 0 when the dialog helper returns null.
            return HandleEditAtts(hwndParent, names, out res, out resCount);
        }
        catch (Exception ex)
        {
            res = null;
            resCount = 0;
            return ex.ToString();
        }
    }
    // Performs a rename operation with the saved replace definition, without UI
    public string RenameNoUI(string[] names, int namesCount, out AttEditResEntry[]? res, out int resCount, ref string userMessage)
    {
        try
        {
            resCount = 0;
            res = null;
            // A missing definition or an empty FindWhat stops the rename before anything is
            // compiled; userMessage carries text for the host and the return value is not Success.
            var repDef = ReplaceDefStorage.LoadReplaceDef();
            if (repDef == null || string.IsNullOrEmpty(repDef.FindWhat))
            {
                userMessage = "The fkn-replace-def.json file is missing or is empty. Can't rename!";
                return "No rename def - bye!";
            }
            // A null rule set means compilation failed, and compileError then holds the reason.
            var (compiledRules, compileError) = ReplaceDefFactory.CreateReplacer(repDef);

            if (compiledRules == null)
            {
                userMessage = "Error in fkn-replace-def.json regex, can't compile: " + compileError;
                return "Compile rename def error - bye!";
            }

            // Each row splits the name at its last dot, so the rule rewrites only the base name
            // and the extension is added back; "a.b.txt" is renamed as "a.b" and ".txt" is
            // re-appended.
            var rows = names.Select((name, ind) => new EditAttsRowModel(name, ind)).ToArray();
            Array.ForEach(rows, row => row.Name = compiledRules.Apply(row.Name));
            res = rows.Select(row => new AttEditResEntry {CNameNew = row.FullNameNew, CInd = row.OrigInd}).ToArray();
            resCount = res.Length;
            return Success;
        }
        catch (Exception ex)
        {
            res = null;
            resCount = 0;
            return ex.ToString();
        }
    }
    public string PickAttsZip(string[] names, int namesCount, IntPtr hwndParent, out AttEditResEntry[]? res, out int resCount, out string zipName) // Returns a zip name as an output value. Triggers an actual dialog
    {
        try
        {
            return HandlePickAtts(hwndParent, names, out res, out resCount, out zipName);
        }
        catch (Exception ex)
        {
            res = null;
            resCount = 0;
            zipName = string.Empty;
            return ex.ToString();
        }
    }
    public string ZipFiles(string[] files, int filesCount, string zipPath) // Performs the actual zip pack operation.
    {
        try
        {
            // Create mode makes a new archive file and throws if one already exists; that error
            // comes back as the returned text.
            using var zipArch = ZipFile.Open(zipPath, ZipArchiveMode.Create);

            foreach (var file in files)
            {
                // Entries take only the file name, so folders are flattened, and two files with
                // the same name from different folders become two entries with one name.
                zipArch.CreateEntryFromFile(file, Path.GetFileName(file));
            }

            // Disposing the archive when the method returns is what writes the finished zip.
            return Success;
        }
        catch (Exception ex)
        {
            return ex.ToString();
        }
    }
    
    // Helper methods

    private static string HandleEditAtts(IntPtr hwndParent, string[] names, out AttEditResEntry[]? res, out int resCount)
    {
        res = EditDialogs.ShowEditAttsDialog(hwndParent, names);
        resCount = res?.Length ?? 0;
        return Success;
    }

    private static string HandlePickAtts(IntPtr hwndParent, string[] names, out AttEditResEntry[]? res, out int resCount, out string? zipName)
    {
        (res, zipName) = EditDialogs.ShowZipAttsDialog(hwndParent, names);
        resCount = res?.Length ?? 0;
        return Success;
    }
}
