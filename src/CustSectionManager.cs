/*
 * Gives access to the main customization section and its partial sections, and runs queries and
 * edits over them. The MainCUIXDoc getter opens the main file on first use and then loads each
 * partial file it lists. Every member that goes through MainCUIX therefore triggers that load.
 * Queries for double-click actions, Lisp files and macro aliases walk the main section first and
 * the partials after it, so a later match in a partial can override an earlier one. Workspace
 * edits refresh the quick access toolbar's workspace list after changing the main section. Besides
 * the main section, a separate current section is kept in a static field.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace EvnoTec.ZwCAD.Customization
{
    internal static partial class CustSectionManager
    {
        private static void loadAllPartialCUIFiles(Document mainDoc, bool makeReadOnly)
        {
            if (null != mainDoc)
            {
                // Paths come back lower-cased from getPartialFiles. Only rooted paths are opened;
                // relative ones are skipped.
                foreach (String cui in getPartialFiles(mainDoc))
                {
                    if (Path.IsPathRooted(cui))
                    {
                        // Each partial that opens is registered in the main file's partial table,
                        // so PartialCUIXs can find it later.
                        Document doc = Document.OpenFileForPartial(cui, makeReadOnly);
                        if (null != doc)
                        {
                            mainDoc.CUIFile.addPartialCUIToHashtable((CustomizationSection)doc.CUIFile);
                        }
                    }
                }
            }
        }

        private static System.Collections.ArrayList getPartialFiles(Document mainDoc)
        {
            System.Collections.ArrayList cpFiles = new System.Collections.ArrayList();//candidate partial files

            if (null != mainDoc && null != mainDoc.CUIFile.PartialCuiFiles)
            {
                System.Collections.Specialized.StringEnumerator it = mainDoc.CUIFile.PartialCuiFiles.GetEnumerator();
                while (it.MoveNext())
                {
                    string sPartialFile = it.Current;
                    // Paths are stored lower-cased. The list is empty, not null, when the main
                    // document lists no partials.
                    cpFiles.Add(sPartialFile.ToLower());
                }
            }

            return cpFiles;
        }

        internal static Document MainCUIXDoc
        {
            get
            {
                // Lazy load: the first access opens the main file and then loads its partials as
                // writable files (makeReadOnly is false).
                if (null == Document.MainCuiDoc)
                {
                    Document.OpenMainCUIFile();
                    loadAllPartialCUIFiles(Document.MainCuiDoc, false);
                }

                return Document.MainCuiDoc;
            }
        }

        internal static CustomizationSection MainCUIX
        {
            get
            {
                if (null != MainCUIXDoc)
                {
                    // Returns Document.MainCuiFile, reached only after MainCUIXDoc has made sure
                    // the main file was opened.
                    return (CustomizationSection)Document.MainCuiFile;
                }

                return null;
            }
        }

        internal static CustomizationSection CurrentCUIX
        {
            get
            {
                // Unlike MainCUIX, nothing loads here; the value is whatever a caller last set, or
                // null.
                return mCurrentCustSection;
            }
            set
            {
                mCurrentCustSection = value;
            }
        }

        internal static System.Collections.ICollection PartialCUIXs
        {
            get
            {
                if (null != MainCUIX)
                {
                    // Null when no main section could be loaded.
                    return MainCUIX.getPartialCUIs();
                }

                return null;
            }
        }

        //engage this method to retrieve cuif file with specific menu group name
        internal static CustomizationSection getCustSectionByGroupName(string groupName)
        {
            if (null != groupName && null != MainCUIX)
            {
                // Names are compared case-sensitively. The main section is checked before the
                // partials, and the first partial that matches is returned.
                if (MainCUIX.MenuGroupName == groupName)
                {
                    return MainCUIX;
                }
                else if (null != PartialCUIXs)
                {
                    foreach (CustomizationSection tempCuif in PartialCUIXs)
                    {
                        if (null == tempCuif)
                        {
                            continue;
                        }

                        if (tempCuif.MenuGroupName == groupName)
                        {
                            return tempCuif;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Maps a name typed in any case to the spelling stored in the main section. For example,
        /// "drafting" returns "Drafting" if that workspace exists. When there is no match or no
        /// main section, it returns an empty string, not null.
        /// </summary>
        internal static string getCaseSensitiveWorkspaceName(string insensitiveWSName)
        {
            if (null != MainCUIX && !string.IsNullOrEmpty(insensitiveWSName))
            {
                WorkspaceCollection wsPool = MainCUIX.Workspaces;
                if (null == wsPool)
                {
                    return string.Empty;
                }

                foreach (Workspace ws in wsPool)
                {
                    if (null == ws)
                    {
                        continue;
                    }

                    if (0 == string.Compare(ws.Name, insensitiveWSName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return ws.Name;
                    }
                }
            }

            return string.Empty;
        }

        internal static bool isSameMenuGroupNameWithMainCUIX(string groupName)
        {
            if (null == MainCUIX)
            {
                return false;
            }

            if (!string.IsNullOrEmpty(MainCUIX.MenuGroupName) && !string.IsNullOrEmpty(groupName))
            {
                return 0 == string.Compare(MainCUIX.MenuGroupName, groupName, true);
            }

            return false;
        }

        internal static void createWorkspace(string wSName)
        {
            if (null != MainCUIX && !string.IsNullOrEmpty(wSName) && null != MainCUIX.Workspaces)
            {
                // If the workspace already exists under a different letter case, it is renamed to
                // the spelling the caller passed. For example, a stored "Drafting" requested as
                // "DRAFTING" becomes "DRAFTING". The refreshed list then shows the new spelling.
                if (-1 != MainCUIX.Workspaces.IndexOfWorkspaceName(wSName))//as the workspace name defined in CUIX file is case sensitive, and user can modify the WS name,just check it and reset it to been consistent with os
                {
                    string caseSensitiveWSName = getCaseSensitiveWorkspaceName(wSName);
                    if (0 != string.Compare(caseSensitiveWSName, wSName, false))
                    {
                        MainCUIX.renameWorkspace(caseSensitiveWSName, wSName);
                        EvnoTec.ZwCAD.Internal.Windows.QuickAccessToolbarService.SetWorkspaceList(MainCUIX.Workspaces.GetWorkspaceNames());
                    }
                }
                else
                {
                    // The constructor's result is discarded; the config update and list refresh
                    // below are done by name. Neither branch saves the file, unlike
                    // workspaceRename and workspaceDelete.
                    new Workspace(MainCUIX, wSName);
                    MainCUIX.UpdateWorkspaceConfig(wSName, true, true);
                    EvnoTec.ZwCAD.Internal.Windows.QuickAccessToolbarService.SetWorkspaceList(MainCUIX.Workspaces.GetWorkspaceNames());
                }
            }
        }

        internal static void workspaceRename(string sourceName, string targetName)
        {
            // Nothing happens when the two names differ only in letter case, because the
            // comparison ignores case.
            if (null != MainCUIX && !string.IsNullOrEmpty(sourceName) && !string.IsNullOrEmpty(targetName) && 0 != string.Compare(sourceName, targetName, StringComparison.CurrentCultureIgnoreCase))
            {
                if (null != MainCUIX.getWorkspace(targetName))
                {
                    // The target is deleted first so the rename does not collide with it. Any
                    // workspace that already has the target name is lost.
                    MainCUIX.deleteWorkspace(targetName);//remove the possibly existing workspace with target name
                }

                // Order: rename, then refresh the toolbar's list, then save the file.
                MainCUIX.renameWorkspace(sourceName, targetName);
                EvnoTec.ZwCAD.Internal.Windows.QuickAccessToolbarService.SetWorkspaceList(MainCUIX.Workspaces.GetWorkspaceNames());
                MainCUIX.Save();
            }
        }

        internal static void workspaceDelete(string wSName)
        {
            if (null != MainCUIX && null != MainCUIX.Workspaces && !string.IsNullOrEmpty(wSName))
            {
                // Delete, refresh the list, then save, so the file matches what the toolbar shows.
                MainCUIX.deleteWorkspace(wSName);
                EvnoTec.ZwCAD.Internal.Windows.QuickAccessToolbarService.SetWorkspaceList(MainCUIX.Workspaces.GetWorkspaceNames());
                MainCUIX.Save();
            }
        }

        internal static System.Collections.Generic.List<string> getDoubleClickActions()
        {
            // Returns null when the main section or the document list is missing. Otherwise it
            // returns a list, which may be empty.
            if (null != MainCUIX && null != MainCUIXDoc && null != Document.Documents)
            {
                System.Collections.Generic.List<CustomizationSection> custSectionList = new System.Collections.Generic.List<CustomizationSection>();
                custSectionList.Add(MainCUIX);
                if (null != PartialCUIXs)
                {
                    foreach (CustomizationSection tempCust in PartialCUIXs)
                    {
                        if (null != tempCust)
                        {
                            custSectionList.Add(tempCust);
                        }
                    }
                }

                System.Collections.Generic.List<string> pMultList = new System.Collections.Generic.List<string>();
                foreach (CustomizationSection tempCust in custSectionList)
                {
                    if (null == tempCust)
                    {
                        continue;
                    }

                    MenuGroup menuGroup = tempCust.MenuGroup;
                    if (null != menuGroup)
                    {
                        DoubleClickCollection dCArr = menuGroup.DoubleClickActions;
                        if (null != dCArr)
                        {
                            foreach (DoubleClickAction tempMAP in dCArr)
                            {
                                if ((null != tempMAP && null != tempMAP.DoubleClickCmd) && null != tempMAP.DxfName)
                                {
                                    DoubleClickCmd doubleClickCmd = tempMAP.DoubleClickCmd;
                                    if (null != doubleClickCmd && null != doubleClickCmd.MenuMacroReference)
                                    {
                                        MenuMacro mcr = doubleClickCmd.MenuMacroReference;
                                        if (null != mcr && null != mcr.macro && null != mcr.macro.Command)
                                        {
                                            // Each entry reads "DxfName,command". Duplicates
                                            // across sections are kept, with main-section entries
                                            // first.
                                            string szString = tempMAP.DxfName + "," + mcr.macro.Command;
                                            pMultList.Add(szString);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }//foreach

                return pMultList;
            }

            return null;
        }

        internal static System.Collections.Generic.List<string> getLispFilesList()
        {
            if (null != MainCUIX && null != MainCUIX.MenuGroup)
            {
                // Main-section Lisp files come first, then each partial's in collection order.
                // Empty names are dropped and duplicates are kept.
                System.Collections.Generic.List<string> lspList = new System.Collections.Generic.List<string>();

                LspFileCollection lspArr = MainCUIX.MenuGroup.LspFiles;
                if (null != lspArr)
                {
                    foreach (string tempLSP in lspArr)
                    {
                        if (!string.IsNullOrEmpty(tempLSP))
                        {
                            lspList.Add(tempLSP);
                        }
                    }
                }

                foreach (CustomizationSection tempPartial in PartialCUIXs)
                {
                    if (null != tempPartial && null != tempPartial.MenuGroup)
                    {
                        lspArr = tempPartial.MenuGroup.LspFiles;
                        if (null != lspArr)
                        {
                            foreach (string tempLSP in lspArr)
                            {
                                if (!string.IsNullOrEmpty(tempLSP))
                                {
                                    lspList.Add(tempLSP);
                                }
                            }
                        }
                    }
                }

                return lspList;
            }

            return null;
        }

        internal static void getAllMaroAlias(out System.Collections.Generic.List<string> alias,
                                             out System.Collections.Generic.List<string> names,
                                             out System.Collections.Generic.List<string> macros)
        {
            // The out lists are created before any check, so callers always get three lists, which
            // may be empty.
            alias = new System.Collections.Generic.List<string>();
            names = new System.Collections.Generic.List<string>();
            macros = new System.Collections.Generic.List<string>();

            if (null != MainCUIX && null != MainCUIXDoc && null != Document.Documents)
            {
                System.Collections.Generic.List<CustomizationSection> custSectionList = new System.Collections.Generic.List<CustomizationSection>();
                custSectionList.Add(MainCUIX);
                if (null != PartialCUIXs)
                {
                    foreach (CustomizationSection tempCust in PartialCUIXs)
                    {
                        if (null != tempCust)
                        {
                            custSectionList.Add(tempCust);
                        }
                    }
                }

                // Maps each alias to its slot in the three parallel lists. Position i in alias,
                // names and macros always describes the same macro. The key comparison is
                // case-sensitive.
                System.Collections.Generic.Dictionary<string, int> dupCheck = new System.Collections.Generic.Dictionary<string, int>();//used to check wether has duplicate alias
                int aliaIndex = 0;
                foreach (CustomizationSection tempCust in custSectionList)
                {
                    if (null != tempCust)
                    {
                        MenuGroup tempMG = tempCust.MenuGroup;
                        if (null != tempMG)
                        {
                            foreach (MacroGroup tempMacGr in tempMG.MacroGroups)
                            {
                                if (null == tempMacGr)
                                {
                                    continue;
                                }

                                foreach (MenuMacro mcr in tempMacGr.MenuMacros)
                                {
                                    if (null == mcr || null == mcr.macro)
                                    {
                                        continue;
                                    }

                                    string aliasTemp = mcr.macro.MacroAlia;
                                    if (string.IsNullOrEmpty(aliasTemp))
                                    {
                                        continue;
                                    }

                                    string commandTemp = mcr.macro.Command;
                                    if (string.IsNullOrEmpty(commandTemp))
                                    {
                                        continue;
                                    }

                                    // The display name is the CLICommand, or the macro name when
                                    // that is empty. A macro with neither is skipped.
                                    string nameTemp = mcr.macro.CLICommand;
                                    if (string.IsNullOrEmpty(nameTemp))
                                    {
                                        nameTemp = mcr.macro.Name;
                                        if (string.IsNullOrEmpty(nameTemp))
                                        {
                                            continue;
                                        }
                                    }

                                    // A repeated alias overwrites its earlier slot in place, so
                                    // list lengths do not grow. Because the main section is read
                                    // first, a partial's macro replaces the main one. For example,
                                    // "L" first stored at slot 0 is later replaced at slot 0.
                                    if (dupCheck.ContainsKey(aliasTemp))
                                    {
                                        int duplicatedIndex = dupCheck[aliasTemp];
                                        alias[duplicatedIndex] = aliasTemp;
                                        names[duplicatedIndex] = nameTemp;
                                        macros[duplicatedIndex] = commandTemp;
                                    }
                                    else
                                    {
                                        dupCheck.Add(aliasTemp, aliaIndex);
                                        alias.Add(aliasTemp);
                                        names.Add(nameTemp);
                                        macros.Add(commandTemp);
                                        aliaIndex++;
                                    }
                                }
                            }
                        }//if(null != tempMG)
                    }//if(null != tempCust)
                }//foreach(CustomizationSection tempCust in custSectionList)
            }//if(null != MainCUIX && null != MainCUIXDoc && null != Document.Documents)
        }

        internal static bool isMarcoAliaExisted(string macroAlia, string macroId, out string macroExisted)
        {
            macroExisted = null;
            MenuMacro macroTemp = null;
            // The result comes from Document. The name of the matching macro is passed out only
            // when Document returns one, and it stays null otherwise.
            bool result = Document.isMarcoAliaExisted(macroAlia, macroId, out macroTemp);
            if (null != macroTemp && null != macroTemp.macro)
            {
                macroExisted = macroTemp.macro.Name;
            }

            return result;
        }

        internal static void SaveCUIXs()
        {
            if (null != MainCUIX)
            {
                // The main section is saved first, then each partial in collection order.
                MainCUIX.Save();
                if (null != PartialCUIXs)
                {
                    foreach (CustomizationSection tempCust in PartialCUIXs)
                    {
                        tempCust.Save();
                    }
                }
            }
        }

        internal static bool unloadAllCUIX()
        {
            // Clears the current section before closing all documents, so it no longer refers to a
            // closed file. Always returns true.
            mCurrentCustSection = null;
            Document.CloseAll();
            return true;
        }

        internal static void addLooseImage(string filePath)
        {
            // Ignored when no current section is set or the path is empty.
            if (null != CurrentCUIX && !string.IsNullOrEmpty(filePath))
            {
                CurrentCUIX.addLooseImage(filePath);
            }
        }

        /// <summary>
        /// Marshals the result as a one-byte boolean for native callers.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool ExitDraggingFloatingFrame()
        {
            return EvnoTec.ZwCAD.ViewModel.DocumentSwitch.FloatingFrameDragDropManager.ExitDraggingFloatingFrame();
        }

        private static void parseNameRefValue(string sNameRefValue, out string sDclForEnable, out string sDclForCheck, out string sDisplayName)
        {
            // Null or empty input gives three null outputs.
            if (null == sNameRefValue || "" == sNameRefValue)
            {
                sDclForEnable = null;
                sDclForCheck = null;
                sDisplayName = null;
            }
            else if (0 == sNameRefValue.IndexOf("$"))
            {
                int idxEndDclFuncEn;
                int lenIdx0ToIdxEndDclFuncEn;
                int lenStrTotal;

                int idxEndDclFuncCheck;
                int lenIdx0ToIdxEndDclFuncCheck;

                int functionPartLength;

                // The "~" form is checked before "!.", so text that contains both is parsed as the
                // enable form. In both forms, the function part ends at the first ")" after the
                // marker.
                if (sNameRefValue.Contains("~"))
                {
                    idxEndDclFuncEn = sNameRefValue.IndexOf("~");
                    
                    // Example: "$(a~b)Name" has "~" at 3. The ")" is at 1 in "b)Name", so the
                    // total is 1+4+1=6. That gives "$(a~b)" and a display length of 11-2-1-3=5,
                    // which is "Name".
                    lenIdx0ToIdxEndDclFuncEn = sNameRefValue.Substring(idxEndDclFuncEn + 1, sNameRefValue.Length - (idxEndDclFuncEn + 1)).IndexOf(")");
                    lenStrTotal = lenIdx0ToIdxEndDclFuncEn + (idxEndDclFuncEn + 1) + 1;
                    sDclForEnable = sNameRefValue.Substring(0, lenStrTotal);
                    sDclForCheck = null;
                    sDisplayName = sNameRefValue.Substring(lenStrTotal, sNameRefValue.Length - 2 - lenIdx0ToIdxEndDclFuncEn - idxEndDclFuncEn);
                }
                else if (sNameRefValue.Contains("!."))
                {
                    idxEndDclFuncCheck = sNameRefValue.IndexOf("!.");
                    
                    // Example: "$(a!.b)Name" has "!." at 3. The ")" is at 1 in "b)Name", so the
                    // function part is 3+1+3=7, giving "$(a!.b)". The display length is
                    // 11-3-1-3=4, which is "Name".
                    lenIdx0ToIdxEndDclFuncCheck = sNameRefValue.Substring(idxEndDclFuncCheck + 2, sNameRefValue.Length - (idxEndDclFuncCheck + 2)).IndexOf(")");
                    sDclForEnable = null;
                    functionPartLength = idxEndDclFuncCheck + lenIdx0ToIdxEndDclFuncCheck + 3;
                    sDclForCheck = sNameRefValue.Substring(0, functionPartLength);
                    sDisplayName = sNameRefValue.Substring(functionPartLength, sNameRefValue.Length - 3 - lenIdx0ToIdxEndDclFuncCheck - idxEndDclFuncCheck);//("$(if:$(getvar,peditaccept)!.$(getvar,peditaccept)," + <this part>
                }
                else
                {
                    sDclForEnable = null;
                    sDclForCheck = null;
                    // A "$" string with neither marker is used whole as the display name.
                    sDisplayName = sNameRefValue;
                }
            }
            else
            {
                // Text that does not start with "$" is used whole as the display name.
                sDclForEnable = null;
                sDclForCheck = null;
                sDisplayName = sNameRefValue;
            }
        }

        private static ZcadClassicCUI.eClassicUiOrient toolBarOrientConvert(ToolbarOrient toolbarOrient)
        {
            ZcadClassicCUI.eClassicUiOrient classicUiOrient = ZcadClassicCUI.eClassicUiOrient.etoUnLeftAlign;

            if (ToolbarOrient.eRightAlign == toolbarOrient)
            {
                classicUiOrient = ZcadClassicCUI.eClassicUiOrient.etoUnRightAlign;
            }
            else if (ToolbarOrient.eTopAlign == toolbarOrient)
            {
                classicUiOrient = ZcadClassicCUI.eClassicUiOrient.etoUnTopAlign;
            }
            else if (ToolbarOrient.eBottomAlign == toolbarOrient)
            {
                classicUiOrient = ZcadClassicCUI.eClassicUiOrient.etoUnBottomAlign;
            }
            else if (ToolbarOrient.eFloating == toolbarOrient)
            {
                classicUiOrient = ZcadClassicCUI.eClassicUiOrient.etoUnFloating;
            }
            else
            {
                // Left align maps to etoUnLeftAlign. Any value not matched above maps to etoNone.
                classicUiOrient = (ToolbarOrient.eLeftAlign == toolbarOrient) ? ZcadClassicCUI.eClassicUiOrient.etoUnLeftAlign : ZcadClassicCUI.eClassicUiOrient.etoNone;
            }

            return classicUiOrient;
        }

        private static ZcadClassicCUI.eClassicUiControl controlTypeConvert(ControlType controlType)
        {
            // The pairs are fixed by this table. Several map to members whose names differ from
            // their source, so follow the table and not the names when adding cases. Unmatched
            // values return etoNone.
            ZcadClassicCUI.eClassicUiControl eControlType = ZcadClassicCUI.eClassicUiControl.etoNone;
            if (ControlType.eWinEdit == controlType)
            {
                eControlType = ZcadClassicCUI.eClassicUiControl.etoEdit;
            }
            else if (ControlType.eWinList == controlType)
            {
                eControlType = ZcadClassicCUI.eClassicUiControl.etoListBox;
            }
            else if (ControlType.eWinCombo == controlType)
            {
                eControlType = ZcadClassicCUI.eClassicUiControl.etoCombo;
            }
            else if (ControlType.eWinGroupBox == controlType)
            {
                eControlType = ZcadClassicCUI.eClassicUiControl.etoGroupBox;
            }
            else if (ControlType.eWinString == controlType)
            {
                eControlType = ZcadClassicCUI.eClassicUiControl.etoLabel;
            }
            else if (ControlType.eWinImage == controlType)
            {
                eControlType = ZcadClassicCUI.eClassicUiControl.etoImage;
            }
            else if (ControlType.eWinButton == controlType)
            {
                eControlType = ZcadClassicCUI.eClassicUiControl.etoButton;
            }
            else if (ControlType.eWinToggle == controlType)
            {
                eControlType = ZcadClassicCUI.eClassicUiControl.etoCheckBox;
            }
            else if (ControlType.eWin3Radio == controlType)
            {
                eControlType = ZcadClassicCUI.eClassicUiControl.etoRadioButtons;
            }
            else if (ControlType.eWinSlider == controlType)
            {
                eControlType = ZcadClassicCUI.eClassicUiControl.etoSliderBar;
            }
            else if (ControlType.eWinTreeView == controlType)
            {
                eControlType = ZcadClassicCUI.eClassicUiControl.etoTreeView;
            }
            else if (ControlType.eWinPopUPList == controlType)
            {
                eControlType = ZcadClassicCUI.eClassicUiControl.etoDateTime;
            }
            else if (ControlType.eWinCheckComboBox == controlType)
            {
                eControlType = ZcadClassicCUI.eClassicUiControl.etoDynamicLabel;
            }
            else if (ControlType.eWinMultiLineEdit == controlType)
            {
                eControlType = ZcadClassicCUI.eClassicUiControl.etoInfoButton;
            }
            else if (ControlType.eWinLinearGauge == controlType)
            {
                eControlType = ZcadClassicCUI.eClassicUiControl.etoGroup;
            }
            else if (ControlType.eWinSpinEdit == controlType)
            {
                eControlType = ZcadClassicCUI.eClassicUiControl.etoSpinner;
            }
            else if (ControlType.eWinRULER == controlType)
            {
                eControlType = ZcadClassicCUI.eClassicUiControl.etoSeperator;
            }
            else if (ControlType.eWinMatAndColor == controlType)
            {
                eControlType = ZcadClassicCUI.eClassicUiControl.etoLink;
            }
            else if (ControlType.eWinDragCombo == controlType)
            {
                eControlType = ZcadClassicCUI.eClassicUiControl.etoPlainLabel;
            }
            else if (ControlType.eWinDistance == controlType)
            {
                 eControlType = ZcadClassicCUI.eClassicUiControl.etoLsit;
            }
            else if (ControlType.eWinAngle == controlType)
            {
                eControlType = ZcadClassicCUI.eClassicUiControl.etoAngle;
            }

            return eControlType;
        }
    }
}
