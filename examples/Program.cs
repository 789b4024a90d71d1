// Plays the ZwCAD program's part: loads the module with a main CUIX and calls Module1 as the CAD program would,
// printing what each call answers. Usage: ZwClassicCUIHost.exe <main CUIX>
using System;
using System.Collections.Generic;
using System.IO;

unsafe class Program
{
    static int Main(string[] args)
    {
        // Set before the load entry; GetFullPath resolves a relative argument against the current
        // directory.
        Environment.SetEnvironmentVariable("ZWCAD_MAIN_CUIX", Path.GetFullPath(args[0]));
        Console.WriteLine("zcrxDelegatedLoadEntry: " + Module1.zcrxDelegatedLoadEntry());
        // A null manager is only reported; the calls below still receive it.
        ZcadCuiManager* pContext = (ZcadCuiManager*)Module1.zuipGetCuiManager();
        Console.WriteLine("zuipGetCuiManager: " + (null != pContext ? "a CUI manager" : "none"));

        // This answer alone decides whether the reads and SaveCUIXs run; the three release calls
        // at the end run either way.
        bool bMainCUIXExist = Module1.isMainCUIXExist(pContext);
        Console.WriteLine("isMainCUIXExist: " + bMainCUIXExist + (bMainCUIXExist ? "" : ": there is no main CUIX at " + args[0]));
        if (bMainCUIXExist)
        {
            std.list<std.wstring> wsNames = new std.list<std.wstring>();
            // Names are appended and their count returned; as the list starts empty, indexes 0 to
            // wsCount - 1 are exactly those names.
            uint wsCount = Module1.getWorkspaceNames(pContext, &wsNames);
            Console.WriteLine("getWorkspaceNames: " + wsCount);
            for (uint i = 0; i < wsCount; i++)
            {
                Console.WriteLine("  " + new string(wsNames[i].c_str()));
            }

            Module1.setCurrentCustomWorkspace(pContext);
            List<string> toolbars = new List<string>();
            // Each value of the read hint enum gets one tree, built by readMenuGroup and freed in
            // the same pass.
            foreach (ZuIp.eCuixDbReadHint hint in Enum.GetValues(typeof(ZuIp.eCuixDbReadHint)))
            {
                Console.WriteLine("readMenuGroup " + hint + ":");
                ZcadClassicCUI.IZcadClassicInterOpMenuItem* pRoot = Module1.readMenuGroup(pContext, hint);
                PrintItems((ZcadClassicMenuItemInterOp*)pRoot, "  ");
                // Runs only on the toolbar pass, when the root's direct children are the toolbars
                // of every section; names are copied to managed strings before the tree is freed.
                for (ZcadClassicMenuItemInterOp* pToolbar = ((ZcadClassicMenuItemInterOp*)pRoot)->pFirstChild; ZuIp.eCuixDbReadHint.eReadToolbar == hint && null != pToolbar; pToolbar = pToolbar->pNextSibling)
                {
                    toolbars.Add(Module1.toManagedString(pToolbar->pDisplayName));
                }

                Module1.releaseInterOpObject(pContext, pRoot);
            }

            foreach (string toolbar in toolbars)
            {
                ZcadClassicCUI.IZcadClassicMenuItem item = new ZcadClassicCUI.IZcadClassicMenuItem();
                // fixed pins both strings so the char pointers stay valid while the module reads
                // them; placement is read for the first workspace only.
                fixed (char* pWorkspace = new string(wsNames[0].c_str()), pToolbar = toolbar)
                {
                    item.pWorkspaceName = pWorkspace;
                    item.pToolbarName = pToolbar;
                    // With no matching workspace or toolbar the item keeps its zeroed fields, and
                    // those are printed.
                    Module1.readWSToolbarPlacementInfo(pContext, &item);
                }

                Console.WriteLine("readWSToolbarPlacementInfo " + toolbar + ": " + item.orient + " at " + item.x + "," + item.y + ", rows " + item.rows + ", shown " + item.shown);
            }

            uint macroCount;
            // With no buffer and length 0 this only stores the total in macroCount, which sizes
            // the buffers for the second call.
            Module1.getZcadMenuMacros(pContext, null, 0, &macroCount);
            ZuIp.ZcadMacro* macros = stackalloc ZuIp.ZcadMacro[(int)macroCount];
            // The module writes through pMacros[i], so each entry points at its own ZcadMacro.
            ZuIp.ZcadMacro** pMacros = stackalloc ZuIp.ZcadMacro*[(int)macroCount];
            for (uint i = 0; i < macroCount; i++)
            {
                pMacros[i] = &macros[i];
            }

            // True when the total fits the given length; macroCount is overwritten with that
            // total.
            Console.WriteLine("getZcadMenuMacros: " + Module1.getZcadMenuMacros(pContext, pMacros, macroCount, &macroCount) + ", " + macroCount);
            for (uint i = 0; i < macroCount; i++)
            {
                Console.WriteLine("  " + new string(macros[i].name.c_str()) + ": " + new string(macros[i].command.c_str()) + ", alias " + new string(macros[i].alias.c_str()));
            }

            Module1.SaveCUIXs(pContext);
            Console.WriteLine("SaveCUIXs: done");
        }

        Module1.unloadAllCUIX(pContext);
        Module1.zuipReleaseCuiManager();
        Module1.zcrxDelegatedUnloadEntry();
        Console.WriteLine("unloadAllCUIX, zuipReleaseCuiManager, zcrxDelegatedUnloadEntry: done");
        return 0;
    }

    // each item: name, then what it has of enable and check DIESEL, command, menu group and control; children below
    static void PrintItems(ZcadClassicMenuItemInterOp* pItem, string indent)
    {
        // Siblings by this loop, children by recursion, so recursion depth equals the tree's
        // nesting depth.
        for (; null != pItem; pItem = pItem->pNextSibling)
        {
            string line = indent + Module1.toManagedString(pItem->pDisplayName);
            // Absent values are null pointers, since the module stores a null string as a zero
            // pointer.
            line += null != pItem->pDclForEnable ? "  enable " + Module1.toManagedString(pItem->pDclForEnable) : "";
            line += null != pItem->pDclForCheck ? "  check " + Module1.toManagedString(pItem->pDclForCheck) : "";
            line += null != pItem->pMacroCommand ? "  command " + Module1.toManagedString(pItem->pMacroCommand) : "";
            Console.WriteLine(line + "  [" + Module1.toManagedString(pItem->pMenuGroupName) + ", " + pItem->eControlType + "]");
            PrintItems(pItem->pFirstChild, indent + "  ");
        }
    }
}
