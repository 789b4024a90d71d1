// Stand-in for the ZwCAD program's customization library (EvnoTec.ZwCAD.Customization): a small working replacement.
// A CUIX here is one XML file of this stand-in's own, read and written with XmlSerializer over the classes below;
// the main CUIX is the file that the CAD program's setting ZWCAD_MAIN_CUIX names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Xml.Serialization;

namespace EvnoTec.ZwCAD.Customization
{
    public class Document
    {
        internal static readonly XmlSerializer Serializer = new XmlSerializer(typeof(CustomizationSection));

        public static Document MainCuiDoc;
        public static List<Document> Documents = new List<Document>();

        public CustomizationSection CUIFile;

        public static CustomizationSection MainCuiFile
        {
            get
            {
                return null != MainCuiDoc ? MainCuiDoc.CUIFile : null;
            }
        }

        public static void OpenMainCUIFile()
        {
            MainCuiDoc = OpenFileForPartial(Environment.GetEnvironmentVariable("ZWCAD_MAIN_CUIX"), false);
        }

        public static Document OpenFileForPartial(string fileName, bool makeReadOnly)
        {
            try
            {
                using (FileStream stream = File.OpenRead(fileName))
                {
                    Document doc = new Document();
                    doc.CUIFile = (CustomizationSection)Serializer.Deserialize(stream);
                    doc.CUIFile.FileName = fileName;
                    Documents.Add(doc);
                    return doc;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static void CloseAll()
        {
            MainCuiDoc = null;
            Documents.Clear();
        }

        // true when a macro other than the one with macroId has the alias, ignoring case
        public static bool isMarcoAliaExisted(string macroAlia, string macroId, out MenuMacro macroExisted)
        {
            foreach (MenuMacro mcr in allMenuMacros())
            {
                if (!string.IsNullOrEmpty(macroAlia) && 0 == string.Compare(macroAlia, mcr.macro.MacroAlia, true) && mcr.ElementID != macroId)
                {
                    macroExisted = mcr;
                    return true;
                }
            }

            macroExisted = null;
            return false;
        }

        internal static MenuMacro findMenuMacro(string elementId)
        {
            foreach (MenuMacro mcr in allMenuMacros())
            {
                if (mcr.ElementID == elementId)
                {
                    return mcr;
                }
            }

            return null;
        }

        private static IEnumerable<MenuMacro> allMenuMacros()
        {
            foreach (Document doc in Documents)
            {
                foreach (MacroGroup group in doc.CUIFile.MenuGroup.MacroGroups)
                {
                    foreach (MenuMacro mcr in group.MenuMacros)
                    {
                        if (null != mcr.macro)
                        {
                            yield return mcr;
                        }
                    }
                }
            }
        }
    }

    public class CustomizationSection
    {
        [XmlIgnore]
        public string FileName;
        public StringCollection PartialCuiFiles = new StringCollection();
        public WorkspaceCollection Workspaces = new WorkspaceCollection();
        public MenuGroup MenuGroup = new MenuGroup();
        public List<LooseImage> LooseImages = new List<LooseImage>();
        private List<CustomizationSection> mPartialCUIs = new List<CustomizationSection>();

        public string MenuGroupName
        {
            get
            {
                return MenuGroup.Name;
            }
        }

        public void addPartialCUIToHashtable(CustomizationSection partialCUI)
        {
            mPartialCUIs.Add(partialCUI);
        }

        public ICollection getPartialCUIs()
        {
            return mPartialCUIs;
        }

        public Workspace getWorkspace(string name)
        {
            int index = Workspaces.IndexOfWorkspaceName(name);
            return -1 != index ? Workspaces[index] : null;
        }

        public void renameWorkspace(string oldName, string newName)
        {
            Workspace ws = getWorkspace(oldName);
            if (null != ws)
            {
                ws.Name = newName;
            }
        }

        public void deleteWorkspace(string name)
        {
            Workspaces.Remove(getWorkspace(name));
        }

        // the CAD program would capture its live window layout into the workspace; there is none here, so it stays as it is
        public void UpdateWorkspaceConfig(string name, bool toolbars, bool palettes)
        {
        }

        public void addLooseImage(string filePath)
        {
            LooseImages.Add(new LooseImage { Name = Path.GetFileName(filePath), Data = File.ReadAllBytes(filePath) });
        }

        public void Save()
        {
            using (FileStream stream = File.Create(FileName))
            {
                Document.Serializer.Serialize(stream, this);
            }
        }
    }

    public class WorkspaceCollection : List<Workspace>
    {
        public int IndexOfWorkspaceName(string name)
        {
            return FindIndex(ws => 0 == string.Compare(ws.Name, name, true));
        }

        public List<string> GetWorkspaceNames()
        {
            return ConvertAll(ws => ws.Name);
        }
    }

    public class Workspace
    {
        [XmlAttribute]
        public string Name;
        public List<WorkspaceToolbar> WorkspaceToolbars = new List<WorkspaceToolbar>();

        public Workspace()
        {
        }

        public Workspace(CustomizationSection parent, string name)
        {
            Name = name;
            parent.Workspaces.Add(this);
        }
    }

    public class WorkspaceToolbar
    {
        [XmlAttribute]
        public string ToolbarName;
        [XmlAttribute]
        public ToolbarOrient Orient;
        [XmlAttribute]
        public int X;
        [XmlAttribute]
        public int Y;
        [XmlAttribute]
        public int Rows;
        [XmlAttribute]
        public bool Show;
    }

    public class MenuGroup
    {
        [XmlAttribute]
        public string Name;
        public List<MacroGroup> MacroGroups = new List<MacroGroup>();
        public List<PopMenu> PopMenus = new List<PopMenu>();
        public List<Toolbar> Toolbars = new List<Toolbar>();
        public List<ImageMenu> ImageMenus = new List<ImageMenu>();
        public List<MenuAccelerator> Accelerators = new List<MenuAccelerator>();
        public List<ButtonGroup> ButtonGroups = new List<ButtonGroup>();
        public DoubleClickCollection DoubleClickActions = new DoubleClickCollection();
        public LspFileCollection LspFiles = new LspFileCollection();
    }

    public class MacroGroup
    {
        public List<MenuMacro> MenuMacros = new List<MenuMacro>();
    }

    public class MenuMacro
    {
        [XmlAttribute]
        public string ElementID;
        public Macro macro;
    }

    public class Macro
    {
        [XmlAttribute]
        public string Name;
        [XmlAttribute]
        public string Command;
        [XmlAttribute]
        public string MacroAlia;
        [XmlAttribute]
        public string CLICommand;
    }

    // an element that runs a menu macro: the macro is named by its ElementID
    public class MacroReference
    {
        [XmlAttribute]
        public string MacroID;

        public MenuMacro MenuMacroReference
        {
            get
            {
                return Document.findMenuMacro(MacroID);
            }
        }
    }

    public class DoubleClickCollection : List<DoubleClickAction>
    {
    }

    public class DoubleClickAction
    {
        [XmlAttribute]
        public string DxfName;
        public DoubleClickCmd DoubleClickCmd;
    }

    public class DoubleClickCmd : MacroReference
    {
    }

    public class LspFileCollection : List<string>
    {
    }

    public class PopMenu
    {
        [XmlAttribute]
        public string Name;
        public List<PopMenuItem> PopMenuItems = new List<PopMenuItem>();
    }

    public class PopMenuItem : MacroReference
    {
        [XmlAttribute]
        public string NameRef;
        public PopMenu SubMenu;
    }

    public class Toolbar
    {
        [XmlAttribute]
        public string Name;
        public List<ToolbarItem> ToolbarItems = new List<ToolbarItem>();
    }

    public class ToolbarItem : MacroReference
    {
        [XmlAttribute]
        public string Name;
        [XmlAttribute]
        public ControlType ControlType;
    }

    public class ImageMenu
    {
        [XmlAttribute]
        public string Name;
        public ImageMenuItemCollection ImageMenuItems = new ImageMenuItemCollection();
    }

    public class ImageMenuItemCollection : List<ImageMenuItem>
    {
    }

    public class ImageMenuItem : MacroReference
    {
        [XmlAttribute]
        public string Name;
    }

    public class MenuAccelerator : MacroReference
    {
        [XmlAttribute]
        public string AccKeys;
        [XmlAttribute]
        public string VirtualChar;
        [XmlAttribute]
        public string AccelChar;
        [XmlAttribute]
        public string AcceleratorShortcutKey;
    }

    public class ButtonGroup
    {
        [XmlAttribute]
        public string Name;
        public ButtonItemCollection ButtonItems = new ButtonItemCollection();
    }

    public class ButtonItemCollection : List<ButtonItem>
    {
    }

    public class ButtonItem : MacroReference
    {
    }

    public class LooseImage
    {
        [XmlAttribute]
        public string Name;
        public byte[] Data;
    }

    public enum ToolbarOrient
    {
        eLeftAlign,
        eRightAlign,
        eTopAlign,
        eBottomAlign,
        eFloating
    }

    public enum ControlType
    {
        eWinButton,
        eWinEdit,
        eWinList,
        eWinCombo,
        eWinGroupBox,
        eWinString,
        eWinImage,
        eWinToggle,
        eWin3Radio,
        eWinSlider,
        eWinTreeView,
        eWinPopUPList,
        eWinCheckComboBox,
        eWinMultiLineEdit,
        eWinLinearGauge,
        eWinSpinEdit,
        eWinRULER,
        eWinMatAndColor,
        eWinDragCombo,
        eWinDistance,
        eWinAngle
    }
}
