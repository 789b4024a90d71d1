/*
 * Shared base for the tests. The constructor recreates the temp directory, writes main.cuix with
 * its PARTIAL placeholder replaced by the partial file's full path, writes partial.cuix, points
 * ZWCAD_MAIN_CUIX at the main file and unloads the module's CUIX state. The assembly attribute
 * runs the tests one at a time, since they all share this directory, the environment variable and
 * the module's static state. The helpers read state back through the module: WorkspaceNames
 * through getWorkspaceNames, and Reopened after another unload.
 */
using System;
using System.IO;
using EvnoTec.ZwCAD.Customization;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a clean module and freshly written CUIX files: a main one (group ZWCAD) and a partial one (EXPRESS).
public abstract unsafe class CuixTest
{
    /// <summary>
    /// One fixed folder under the temp path; the constructor overwrites both files for every test.
    /// </summary>
    protected static readonly string Dir = Path.Combine(Path.GetTempPath(), "zwclassiccui-tests");
    protected static readonly string MainPath = Path.Combine(Dir, "main.cuix");
    protected static readonly string PartialPath = Path.Combine(Dir, "partial.cuix");

    /// <summary>
    /// Two workspaces, of which only Drafting places toolbar Draw at 10,20 with 2 rows; four
    /// macros, of which only ID_Line has an alias and a CLICommand; one menu of each kind, all
    /// pointing at macros by MacroID. PARTIAL is replaced in the constructor, so the partial is
    /// found by its full path.
    /// </summary>
    protected const string MainXml = @"<CustomizationSection>
  <PartialCuiFiles><string>PARTIAL</string></PartialCuiFiles>
  <Workspaces>
    <Workspace Name='Drafting'>
      <WorkspaceToolbars><WorkspaceToolbar ToolbarName='Draw' Orient='eFloating' X='10' Y='20' Rows='2' Show='true' /></WorkspaceToolbars>
    </Workspace>
    <Workspace Name='Classic' />
  </Workspaces>
  <MenuGroup Name='ZWCAD'>
    <MacroGroups><MacroGroup><MenuMacros>
      <MenuMacro ElementID='ID_Line'><macro Name='Line' Command='^C^C_line' MacroAlia='L' CLICommand='LINE' /></MenuMacro>
      <MenuMacro ElementID='ID_Model'><macro Name='Model' Command='^C^C_tilemode;1' /></MenuMacro>
      <MenuMacro ElementID='ID_Snap'><macro Name='Snap' Command='^B' /></MenuMacro>
      <MenuMacro ElementID='ID_Layer'><macro Name='Layer' Command='^C^C_layer' /></MenuMacro>
    </MenuMacros></MacroGroup></MacroGroups>
    <PopMenus><PopMenu Name='View'><PopMenuItems>
      <PopMenuItem NameRef='$(if,$(getvar,tilemode),~)Model' MacroID='ID_Model' />
      <PopMenuItem NameRef='$(if,$(getvar,snapmode),!.)Snap' MacroID='ID_Snap' />
      <PopMenuItem NameRef='Draw'><SubMenu><PopMenuItems><PopMenuItem NameRef='Line' MacroID='ID_Line' /></PopMenuItems></SubMenu></PopMenuItem>
    </PopMenuItems></PopMenu></PopMenus>
    <Toolbars><Toolbar Name='Draw'><ToolbarItems>
      <ToolbarItem Name='Line' MacroID='ID_Line' ControlType='eWinButton' />
      <ToolbarItem Name='Layer' MacroID='ID_Layer' ControlType='eWinCombo' />
    </ToolbarItems></Toolbar></Toolbars>
    <ImageMenus><ImageMenu Name='Tiles'><ImageMenuItems>
      <ImageMenuItem Name='Line' MacroID='ID_Line' /><ImageMenuItem Name='Snap' MacroID='ID_Snap' />
    </ImageMenuItems></ImageMenu></ImageMenus>
    <Accelerators><MenuAccelerator AccKeys='CONTROL' AccelChar='L' MacroID='ID_Line' /></Accelerators>
    <ButtonGroups><ButtonGroup Name='BUTTONS1'><ButtonItems><ButtonItem MacroID='ID_Snap' /></ButtonItems></ButtonGroup></ButtonGroups>
    <DoubleClickActions><DoubleClickAction DxfName='LINE'><DoubleClickCmd MacroID='ID_Line' /></DoubleClickAction></DoubleClickActions>
    <LspFiles><string>main.lsp</string></LspFiles>
  </MenuGroup>
</CustomizationSection>";

    /// <summary>
    /// Group EXPRESS with a single macro whose alias is BR, one pop menu and one lisp file; tests
    /// expect its entries after the main group's.
    /// </summary>
    protected const string PartialXml = @"<CustomizationSection><MenuGroup Name='EXPRESS'>
  <MacroGroups><MacroGroup><MenuMacros>
    <MenuMacro ElementID='ID_Break'><macro Name='Break' Command='^C^C_break' MacroAlia='BR' /></MenuMacro>
  </MenuMacros></MacroGroup></MacroGroups>
  <PopMenus><PopMenu Name='Express'><PopMenuItems><PopMenuItem NameRef='Break' MacroID='ID_Break' /></PopMenuItems></PopMenu></PopMenus>
  <LspFiles><string>express.lsp</string></LspFiles>
</MenuGroup></CustomizationSection>";

    protected CuixTest()
    {
        Directory.CreateDirectory(Dir);
        // The partial file path is put in place of the PARTIAL placeholder before the file is
        // written.
        File.WriteAllText(MainPath, MainXml.Replace("PARTIAL", PartialPath));
        File.WriteAllText(PartialPath, PartialXml);
        Environment.SetEnvironmentVariable("ZWCAD_MAIN_CUIX", MainPath);
        // The unload comes after the files and the variable are in place, so whatever the module
        // loads next comes from these fresh files and not from a previous test.
        Module1.unloadAllCUIX(null);
    }

    // what the CAD program sees after the module is unloaded and opens the files again
    protected static CustomizationSection Reopened()
    {
        // Unloading before the MainCUIX getter means the returned section is loaded again instead
        // of being the instance the test just edited.
        Module1.unloadAllCUIX(null);
        return CustSectionManager.MainCUIX;
    }

    protected static string[] WorkspaceNames()
    {
        std.list<std.wstring> names = new std.list<std.wstring>();
        // getWorkspaceNames fills the list and returns its count, which sizes the array; a count
        // of 0 (no main CUIX) gives an empty array.
        string[] result = new string[Module1.getWorkspaceNames(null, &names)];
        for (uint i = 0; i < result.Length; i++)
        {
            result[i] = new string(names[i].c_str());
        }

        return result;
    }
}
