/*
 * Turns customization objects into flat data for other code: it walks an image menu's items,
 * formats keyboard accelerators and mouse button groups as comma-joined strings in caller-supplied
 * lists, and parses a '+'-joined accelerator text into a menu accelerator's shortcut key. Each
 * method checks its inputs for null and skips null entries instead of failing. The accelerator and
 * button helpers fill lists that the caller owns and return whether they did any work. The field
 * at the end holds the section that the CurrentCUIX property reads and writes.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Permissions;

namespace EvnoTec.ZwCAD.Customization
{
    internal static partial class CustSectionManager
    {
        private static unsafe void readImageMenuSubElements(ImageMenu imageMenu, char* pMenuGroupName, ZcadClassicMenuItemInterOp* pChildMenuItem)
        {
            // Does nothing for a null menu or item collection. Every non-null item goes to
            // readImageMenuItem with the same group name and child item pointers, in collection
            // order.
            if (null != imageMenu)
            {
                ImageMenuItemCollection imageMenuItemArr = imageMenu.ImageMenuItems;
                if (null != imageMenuItemArr)
                {
                    int count = imageMenuItemArr.Count;
                    for (int i = 0; i < count; i++)
                    {
                        ImageMenuItem subImageMenuItem = imageMenuItemArr[i];
                        if (null != subImageMenuItem)
                        {
                            readImageMenuItem(subImageMenuItem, pMenuGroupName, pChildMenuItem);
                        }
                    }//for (int i = 0; i < count; i++)
                }//if (null != imageMenu.ImageMenuItems)
            }//if (null != imageMenu)
        }

        private static bool analyseAccelerator(System.Collections.ICollection accelerators, ref System.Collections.Generic.List<string> listAccel)
        {
            // The MainCUIX check also triggers the lazy load of the main and partial files on
            // first use. When it or either argument is null, nothing is added and false is
            // returned.
            if (null != MainCUIX && null != accelerators && null != listAccel)
            {
                foreach (MenuAccelerator tempAccelerator in accelerators)
                {
                    if (null != tempAccelerator && null != tempAccelerator.MenuMacroReference && null != tempAccelerator.MenuMacroReference.macro)
                    {
                        // An empty key set is written as NONE, so every entry starts with a
                        // non-empty first field.
                        string accKeys = tempAccelerator.AccKeys;
                        if (string.IsNullOrEmpty(accKeys))
                        {
                            accKeys = "NONE";
                        }

                        string accelChar;
                        // VirtualChar takes priority over AccelChar whenever it is non-empty.
                        if (!string.IsNullOrEmpty(tempAccelerator.VirtualChar))
                        {
                            accelChar = tempAccelerator.VirtualChar;
                        }
                        else
                        {
                            accelChar = tempAccelerator.AccelChar;
                        }
                        
                        string sMacroCommand = tempAccelerator.MenuMacroReference.macro.Command;
                        string sKeyboardAccelerator = null;
                        const string gap = ",";
                        // Example: AccKeys "CONTROL", no VirtualChar, AccelChar "S" and command
                        // "CMD" give "CONTROL,S,CMD".
                        if (!string.IsNullOrEmpty(accelChar))
                        {
                            sKeyboardAccelerator = accKeys + gap + accelChar + gap + sMacroCommand;

                        }

                        // Runs even when there is no key character, so the list gets a null entry
                        // and still holds one entry per accelerator that has a macro.
                        listAccel.Add(sKeyboardAccelerator);
                    }
                }//foreach (Accelerator tempAccelerator in accelerators)

                // True even when no accelerator produced an entry.
                return true;
            }

            return false;
        }

        private static bool addGroupToList(string sGroupName, ButtonGroup buttonGroup, ref System.Collections.Generic.List<string> mousebuttonlist)
        {
            if (null != sGroupName && null != buttonGroup)
            {
                ButtonItemCollection buttonItemArr = buttonGroup.ButtonItems;
                // A group with no items returns false, the same as null input.
                if (null != buttonItemArr && buttonItemArr.Count > 0)
                {
                    foreach (ButtonItem buttonItem in buttonGroup.ButtonItems)
                    {
                        if (null == buttonItem)
                        {
                            continue;
                        }

                        MenuMacro tempMenuMacro = buttonItem.MenuMacroReference;
                        if (null != tempMenuMacro && null != tempMenuMacro.macro)
                        {
                            string sMacroCommand = tempMenuMacro.macro.Command;
                            // Items whose macro has no command are skipped, so each entry reads
                            // "group,command" with both parts set.
                            if (null == sMacroCommand)
                            {
                                continue;
                            }

                            const string gap = ",";
                            string sMousbutton = sGroupName + gap + sMacroCommand;

                            mousebuttonlist.Add(sMousbutton);
                        }
                    }//foreach (ButtonItem btnTemp in buttonGroup.ButtonItems)

                    return true;
                }//if (null != buttonItemArr && buttonItemArr.Count > 0)
            }

            return false;
        }

        private static bool parseAccelFVirt(MenuAccelerator menuAccelerator, string strAccelFVirt)
        {
            // An empty text leaves the accelerator's shortcut key unchanged.
            if (string.IsNullOrEmpty(strAccelFVirt))
            {
                return false;
            }
            else
            {
                string[] aSplitString = strAccelFVirt.Split('+');
                if (null != aSplitString && aSplitString.Length >= 1)
                {
                    string shrtCutKeyModTemp = string.Empty;//modifier
                    string shrtCutKeyPrimTemp = string.Empty;//primary
                    for (int i = 0; i < aSplitString.Length; i++)
                    {
                        string aE = aSplitString[i];
                        if (!string.IsNullOrEmpty(aE))
                        {
                            // Modifier names are matched case-insensitively and written in fixed
                            // upper case. Tokens that are neither a modifier nor quoted are
                            // ignored.
                            if (0 == string.Compare(aE, "CONTROL", true))
                            {
                                shrtCutKeyModTemp += "+" + "CTRL";
                            }
                            else if (0 == string.Compare(aE, "SHIFT", true))
                            {
                                shrtCutKeyModTemp += "+" + "SHIFT";
                            }
                            else if (0 == string.Compare(aE, "ALT", true))
                            {
                                shrtCutKeyModTemp += "+" + "ALT";
                            }
                            else if ("\"" == aE.Substring(0,1))
                            {
                                // The primary key is the token with its quotes stripped. If
                                // several tokens are quoted, the last one wins.
                                shrtCutKeyPrimTemp = aE.TrimStart('"');
                                shrtCutKeyPrimTemp = shrtCutKeyPrimTemp.TrimEnd('"');
                            }

                            continue;
                        }//if (!string.IsNullOrEmpty(aE))
                    }//for (int i = 0; i < aSplitString.Length; i++)

                    // Example: "Control+Shift+\"K\"" builds "+CTRL+SHIFT" and "K". Trimming leaves
                    // "CTRL+SHIFT", so the key becomes "CTRL+SHIFT+K".
                    shrtCutKeyModTemp = shrtCutKeyModTemp.TrimStart('+');
                    shrtCutKeyModTemp = shrtCutKeyModTemp.TrimEnd('+');

                    if (string.IsNullOrEmpty(shrtCutKeyModTemp))//if shrtCutKeyModTemp is empty
                    {
                        // With no modifiers the key is just the primary key, which may be empty.
                        menuAccelerator.AcceleratorShortcutKey = shrtCutKeyPrimTemp;
                    }
                    else
                    {
                        menuAccelerator.AcceleratorShortcutKey = shrtCutKeyModTemp + "+" + shrtCutKeyPrimTemp;
                    }

                    return true;
                }//if splitstring is available
            }//if strAccelFVirt is not empty

            return false;
        }

        /// <summary>
        /// Set only through the CurrentCUIX setter and cleared by unloadAllCUIX. It is separate
        /// from the main section and starts as null.
        /// </summary>
        private static CustomizationSection mCurrentCustSection = null;
    }
}
