/*
 * Turns the customization sections into the native data the CAD program asks for: workspace names,
 * a tree of menu items for one kind of menu, a toolbar's placement in a workspace, and the list of
 * menu macros. Menu and macro reads visit the main CUIX and then each partial CUIX, skipping
 * sections without a menu group. Each menu tree lives in unmanaged memory, one block per item and
 * one per string, and stays valid until the caller passes its root to releaseInterOpObject. The
 * macro list is written into caller-owned objects and reports the full count, so a caller can ask
 * for the size first.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace EvnoTec.ZwCAD.Customization
{
    internal static partial class CustSectionManager
    {
        /// <summary>
        /// Appends to the caller's list without clearing it and returns only how many names this
        /// call added; null workspaces are skipped, and only the main CUIX is read.
        /// </summary>
        internal static unsafe uint getWorkspaceNames(std.list<std.wstring>* sWSNames)
        {
            uint count = 0u;
            if (null != MainCUIX && null != MainCUIX.Workspaces)
            {
                foreach (Workspace ws in MainCUIX.Workspaces)
                {
                    if (null != ws)
                    {
                        sWSNames->push_back(new std.wstring(ws.Name));
                        count++;
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// Returns null without a main CUIX; otherwise a root named after the main menu group,
        /// whose children depend on the hint: one node per pop menu, toolbar or image menu with its
        /// items below it, or flat entries for accelerators and mouse buttons. The caller owns the
        /// tree.
        /// </summary>
        internal static unsafe ZcadClassicCUI.IZcadClassicInterOpMenuItem* readMenuGroup(ZuIp.eCuixDbReadHint hint)
        {
            if (null == MainCUIX)
            {
                return null;
            }

            // The root has no parent, so nothing links it; it is returned even when no section
            // adds a child.
            ZcadClassicMenuItemInterOp* pRoot = addInterOpMenuItem(null, MainCUIX.MenuGroupName, null, null, null, MainCUIX.MenuGroupName, ZcadClassicCUI.eClassicUiControl.etoNone);

            foreach (CustomizationSection tempCust in getCustSectionList())
            {
                if (null == tempCust || null == tempCust.MenuGroup)
                {
                    continue;
                }

                MenuGroup menuGroup = tempCust.MenuGroup;
                string sMenuGroupName = tempCust.MenuGroupName;
                // Made anew for each section, so one section's strings are never added under
                // another's menu group name.
                List<string> sItems = new List<string>();//accelerators and mouse buttons: one item per string
                switch (hint)
                {
                    case ZuIp.eCuixDbReadHint.eReadPopMenu:
                        foreach (PopMenu popMenu in menuGroup.PopMenus)
                        {
                            readPopMenuItems(popMenu, addInterOpMenuItem(pRoot, popMenu.Name, null, null, null, sMenuGroupName, ZcadClassicCUI.eClassicUiControl.etoNone));
                        }
                        break;
                    case ZuIp.eCuixDbReadHint.eReadToolbar:
                        foreach (Toolbar toolbar in menuGroup.Toolbars)
                        {
                            ZcadClassicMenuItemInterOp* pToolbar = addInterOpMenuItem(pRoot, toolbar.Name, null, null, null, sMenuGroupName, ZcadClassicCUI.eClassicUiControl.etoNone);
                            foreach (ToolbarItem toolbarItem in toolbar.ToolbarItems)
                            {
                                addInterOpMenuItem(pToolbar, toolbarItem.Name, null, null, toolbarItem.MenuMacroReference, sMenuGroupName, controlTypeConvert(toolbarItem.ControlType));
                            }
                        }
                        break;
                    case ZuIp.eCuixDbReadHint.eReadImageMenu:
                        // One native copy of the group name serves the whole image menu loop and
                        // is freed right after it; readImageMenuItem makes its own copy before
                        // adding an item.
                        char* pMenuGroupName = (char*)Marshal.StringToHGlobalUni(sMenuGroupName).ToPointer();
                        foreach (ImageMenu imageMenu in menuGroup.ImageMenus)
                        {
                            readImageMenuSubElements(imageMenu, pMenuGroupName, addInterOpMenuItem(pRoot, imageMenu.Name, null, null, null, sMenuGroupName, ZcadClassicCUI.eClassicUiControl.etoNone));
                        }
                        Marshal.FreeHGlobal(new IntPtr(pMenuGroupName));
                        break;
                    case ZuIp.eCuixDbReadHint.eReadAccelerator:
                        analyseAccelerator(menuGroup.Accelerators, ref sItems);
                        break;
                    case ZuIp.eCuixDbReadHint.eReadMouseButton:
                        foreach (ButtonGroup buttonGroup in menuGroup.ButtonGroups)
                        {
                            addGroupToList(buttonGroup.Name, buttonGroup, ref sItems);
                        }
                        break;
                }

                // Stays empty for pop menu, toolbar and image menu reads; otherwise each string
                // becomes a direct child of the root, tagged with this section's group name.
                foreach (string sItem in sItems)
                {
                    addInterOpMenuItem(pRoot, sItem, null, null, null, sMenuGroupName, ZcadClassicCUI.eClassicUiControl.etoNone);
                }

                //a pop menu's items, a sub-menu's items nested below their item
                void readPopMenuItems(PopMenu popMenu, ZcadClassicMenuItemInterOp* pParent)
                {
                    foreach (PopMenuItem popMenuItem in popMenu.PopMenuItems)
                    {
                        string sDclForEnable;
                        string sDclForCheck;
                        string sDisplayName;
                        // Fills the enable and check DIESEL strings and the shown name from
                        // NameRef.
                        parseNameRefValue(popMenuItem.NameRef, out sDclForEnable, out sDclForCheck, out sDisplayName);
                        ZcadClassicMenuItemInterOp* pItem = addInterOpMenuItem(pParent, sDisplayName, sDclForEnable, sDclForCheck, popMenuItem.MenuMacroReference, sMenuGroupName, ZcadClassicCUI.eClassicUiControl.etoNone);
                        if (null != popMenuItem.SubMenu)
                        {
                            readPopMenuItems(popMenuItem.SubMenu, pItem);
                        }
                    }
                }
            }

            return (ZcadClassicCUI.IZcadClassicInterOpMenuItem*)pRoot;
        }

        //the main CUIX, then each partial CUIX
        private static System.Collections.ArrayList getCustSectionList()
        {
            // The main CUIX comes first, so its items precede those of any partial CUIX; a null
            // PartialCUIXs leaves just the main one.
            System.Collections.ArrayList custSectionList = new System.Collections.ArrayList();
            custSectionList.Add(MainCUIX);
            if (null != PartialCUIXs)
            {
                custSectionList.AddRange(PartialCUIXs);
            }

            return custSectionList;
        }

        private static unsafe void readImageMenuItem(ImageMenuItem imageMenuItem, char* pMenuGroupName, ZcadClassicMenuItemInterOp* pParent)
        {
            addInterOpMenuItem(pParent, imageMenuItem.Name, null, null, imageMenuItem.MenuMacroReference, Module1.toManagedString(pMenuGroupName), ZcadClassicCUI.eClassicUiControl.etoNone);
        }

        //a new item with its strings in native memory, added as the last child of pParent
        private static unsafe ZcadClassicMenuItemInterOp* addInterOpMenuItem(ZcadClassicMenuItemInterOp* pParent, string sDisplayName, string sDclForEnable, string sDclForCheck, MenuMacro menuMacro, string sMenuGroupName, ZcadClassicCUI.eClassicUiControl eControlType)
        {
            // AllocHGlobal doesn't zero memory, so every field is set below; releaseInterOpObject
            // frees each string pointer it finds.
            ZcadClassicMenuItemInterOp* pItem = (ZcadClassicMenuItemInterOp*)Marshal.AllocHGlobal(sizeof(ZcadClassicMenuItemInterOp)).ToPointer();
            pItem->pDisplayName = (char*)Marshal.StringToHGlobalUni(sDisplayName).ToPointer();
            // A null string yields a zero pointer, so an absent value reads as null to the caller
            // and FreeHGlobal ignores it on release.
            pItem->pDclForEnable = (char*)Marshal.StringToHGlobalUni(sDclForEnable).ToPointer();
            pItem->pDclForCheck = (char*)Marshal.StringToHGlobalUni(sDclForCheck).ToPointer();
            pItem->pMacroCommand = (char*)Marshal.StringToHGlobalUni(null != menuMacro && null != menuMacro.macro ? menuMacro.macro.Command : null).ToPointer();
            pItem->pMenuGroupName = (char*)Marshal.StringToHGlobalUni(sMenuGroupName).ToPointer();
            pItem->eControlType = eControlType;
            pItem->pFirstChild = null;
            pItem->pNextSibling = null;

            if (null != pParent)
            {
                // Walks to the last next pointer so children keep source order. With children A
                // and B, ppLast moves from the first-child slot to A's next, then to B's next,
                // which is null and receives the new item.
                ZcadClassicMenuItemInterOp** ppLast = &pParent->pFirstChild;
                while (null != *ppLast)
                {
                    ppLast = &(*ppLast)->pNextSibling;
                }

                *ppLast = pItem;
            }

            return pItem;
        }

        /// <summary>
        /// Frees a sibling chain with all descendants: children first by recursion, then the item's
        /// five strings and the item itself; null does nothing.
        /// </summary>
        internal static unsafe void releaseInterOpObject(ZcadClassicCUI.IZcadClassicInterOpMenuItem* pInterOpObj)
        {
            ZcadClassicMenuItemInterOp* pItem = (ZcadClassicMenuItemInterOp*)pInterOpObj;
            while (null != pItem)
            {
                releaseInterOpObject((ZcadClassicCUI.IZcadClassicInterOpMenuItem*)pItem->pFirstChild);
                // Read before the item's block is freed.
                ZcadClassicMenuItemInterOp* pNext = pItem->pNextSibling;
                Marshal.FreeHGlobal(new IntPtr(pItem->pDisplayName));
                Marshal.FreeHGlobal(new IntPtr(pItem->pDclForEnable));
                Marshal.FreeHGlobal(new IntPtr(pItem->pDclForCheck));
                Marshal.FreeHGlobal(new IntPtr(pItem->pMacroCommand));
                Marshal.FreeHGlobal(new IntPtr(pItem->pMenuGroupName));
                Marshal.FreeHGlobal(new IntPtr(pItem));
                pItem = pNext;
            }
        }

        /// <summary>
        /// Copies the placement of the first toolbar entry named pToolbarName in the named
        /// workspace of CurrentCUIX; with no match the item is left untouched and nothing reports
        /// it.
        /// </summary>
        internal static unsafe void readWSToolbarPlacementInfo(ZcadClassicCUI.IZcadClassicMenuItem* pToolbarItem)
        {
            if (null != CurrentCUIX && null != pToolbarItem)
            {
                Workspace ws = CurrentCUIX.getWorkspace(Module1.toManagedString(pToolbarItem->pWorkspaceName));
                if (null != ws)
                {
                    string sToolbarName = Module1.toManagedString(pToolbarItem->pToolbarName);
                    foreach (WorkspaceToolbar wsToolbar in ws.WorkspaceToolbars)
                    {
                        if (null != wsToolbar && wsToolbar.ToolbarName == sToolbarName)
                        {
                            pToolbarItem->orient = toolBarOrientConvert(wsToolbar.Orient);
                            pToolbarItem->x = wsToolbar.X;
                            pToolbarItem->y = wsToolbar.Y;
                            pToolbarItem->rows = wsToolbar.Rows;
                            pToolbarItem->shown = wsToolbar.Show;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Marshalled as one byte, the size of a native C++ bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool getZcadMenuMacros(ZuIp.ZcadMacro** pMacros, uint iLengthIn, uint* iMacroCount)
        {
            // Counts every macro of every section but writes only the first iLengthIn. With 5
            // macros and a length of 3, slots 0 to 2 are filled, *iMacroCount becomes 5 and the
            // result is false; with length 0 nothing is written and pMacros may be null.
            uint count = 0u;
            if (null != MainCUIX)
            {
                foreach (CustomizationSection tempCust in getCustSectionList())
                {
                    if (null == tempCust || null == tempCust.MenuGroup)
                    {
                        continue;
                    }

                    foreach (MacroGroup tempMacGr in tempCust.MenuGroup.MacroGroups)
                    {
                        foreach (MenuMacro mcr in tempMacGr.MenuMacros)
                        {
                            if (null == mcr || null == mcr.macro)
                            {
                                continue;
                            }

                            if (count < iLengthIn)
                            {
                                // Each entry must point at a ZcadMacro the caller allocated; its
                                // three strings are replaced.
                                ZuIp.ZcadMacro* pMacro = pMacros[count];
                                pMacro->name = new std.wstring(mcr.macro.Name);
                                pMacro->command = new std.wstring(mcr.macro.Command);
                                pMacro->alias = new std.wstring(mcr.macro.MacroAlia);
                            }

                            count++;
                        }
                    }
                }
            }

            *iMacroCount = count;
            return count <= iLengthIn;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool DraggingFloatingFrame(ZcApDocWindow* pDocWindow, HWND__* hWnd)
        {
            // Both pointers are only passed on as IntPtr values; the drag-drop manager gives the
            // result.
            return EvnoTec.ZwCAD.ViewModel.DocumentSwitch.FloatingFrameDragDropManager.DraggingFloatingFrame(new IntPtr(pDocWindow), new IntPtr(hWnd));
        }

        internal static unsafe void CreateFileTabsInFloatingFrame(CFrameWnd* pFloatingFrame)
        {
            // Only the frame's window handle is passed; a null frame does nothing.
            if (null != pFloatingFrame)
            {
                EvnoTec.ZwCAD.ViewModel.DocumentSwitch.DocumentSwitchServices.CreateFileTabsInFloatingFrame(new IntPtr(pFloatingFrame->m_hWnd));
            }
        }
    }
}
