/*
 * Tests reading the classic menu trees and the macro list out of the CUIX files that CuixTest
 * writes before each test. Read asks Module1.readMenuGroup for one kind of tree, turns it into
 * indented text with the recursive Lines walk, and then releases the tree, so each check is one
 * string comparison. The macro tests call getZcadMenuMacros twice: first with no buffer to learn
 * the count, then with an array of pointers into stack-allocated macros.
 */
using Xunit;

public unsafe class ClassicMenuTests : CuixTest
{
    // the tree as lines: name | enable | check | command | group | control, children indented
    private static string Read(ZuIp.eCuixDbReadHint hint)
    {
        // The tree is released only after Lines has copied every string into managed text, so no
        // pointer into it is used after the release.
        ZcadClassicCUI.IZcadClassicInterOpMenuItem* pRoot = Module1.readMenuGroup(null, hint);
        // The interface pointer is cast to the item struct so that its sibling and child pointers
        // can be followed.
        string tree = Lines((ZcadClassicMenuItemInterOp*)pRoot, "");
        Module1.releaseInterOpObject(null, pRoot);
        return tree;
    }

    /// <summary>
    /// Depth-first: each item's line comes before its children's lines, and the children are
    /// indented two more spaces; a null pointer ends a sibling chain, so a null root gives "". For
    /// example, ZWCAD gets no indent, Draw gets two spaces and Line gets four.
    /// </summary>
    private static string Lines(ZcadClassicMenuItemInterOp* pItem, string indent)
    {
        string lines = "";
        for (; null != pItem; pItem = pItem->pNextSibling)
        {
            // Fields an item lacks show up as nothing between bars, as in ZWCAD||||ZWCAD|etoNone.
            lines += indent + string.Join("|", Module1.toManagedString(pItem->pDisplayName), Module1.toManagedString(pItem->pDclForEnable), Module1.toManagedString(pItem->pDclForCheck),
                                                Module1.toManagedString(pItem->pMacroCommand), Module1.toManagedString(pItem->pMenuGroupName), pItem->eControlType) + "\n";
            lines += Lines(pItem->pFirstChild, indent + "  ");
        }

        return lines;
    }

    [Fact]
    public void J07_ReadsToolbarsImageMenusAcceleratorsAndMouseButtons()
    {
        // Each hint reads only its own section; the toolbar control types eWinButton and eWinCombo
        // come back as etoButton and etoCombo, while image-menu items stay etoNone.
        Assert.Equal("ZWCAD||||ZWCAD|etoNone\n" +
                     "  Draw||||ZWCAD|etoNone\n" +
                     "    Line|||^C^C_line|ZWCAD|etoButton\n" +
                     "    Layer|||^C^C_layer|ZWCAD|etoCombo\n", Read(ZuIp.eCuixDbReadHint.eReadToolbar));
        Assert.Equal("ZWCAD||||ZWCAD|etoNone\n" +
                     "  Tiles||||ZWCAD|etoNone\n" +
                     "    Line|||^C^C_line|ZWCAD|etoNone\n" +
                     "    Snap|||^B|ZWCAD|etoNone\n", Read(ZuIp.eCuixDbReadHint.eReadImageMenu));
        // Accelerators and mouse buttons become one flat child each, whose display name joins the
        // key or button group with the macro by commas, e.g. CONTROL, L, ^C^C_line.
        Assert.Equal("ZWCAD||||ZWCAD|etoNone\n" +
                     "  CONTROL,L,^C^C_line||||ZWCAD|etoNone\n", Read(ZuIp.eCuixDbReadHint.eReadAccelerator));
        Assert.Equal("ZWCAD||||ZWCAD|etoNone\n" +
                     "  BUTTONS1,^B||||ZWCAD|etoNone\n", Read(ZuIp.eCuixDbReadHint.eReadMouseButton));
    }

    [Fact]
    public void J07_PopMenusSplitDieselNestSubMenusAndKeepEachGroupName()
    {
        // The DIESEL prefix is split off NameRef: the tilemode expression goes to the enable field
        // and the snapmode expression to the check field, leaving Model and Snap as names; the
        // submenu nests Line one level deeper, and the partial's menu keeps group EXPRESS.
        Assert.Equal("ZWCAD||||ZWCAD|etoNone\n" +
                     "  View||||ZWCAD|etoNone\n" +
                     "    Model|$(if,$(getvar,tilemode),~)||^C^C_tilemode;1|ZWCAD|etoNone\n" +
                     "    Snap||$(if,$(getvar,snapmode),!.)|^B|ZWCAD|etoNone\n" +
                     "    Draw||||ZWCAD|etoNone\n" +
                     "      Line|||^C^C_line|ZWCAD|etoNone\n" +
                     "  Express||||EXPRESS|etoNone\n" +
                     "    Break|||^C^C_break|EXPRESS|etoNone\n", Read(ZuIp.eCuixDbReadHint.eReadPopMenu));
    }

    [Fact]
    public void J07_NoMainCuixNoMenuGroup()
    {
        // Clearing the variable that the constructor set leaves no main CUIX, so the result is
        // null rather than an empty tree.
        System.Environment.SetEnvironmentVariable("ZWCAD_MAIN_CUIX", null);
        Assert.True(null == Module1.readMenuGroup(null, ZuIp.eCuixDbReadHint.eReadPopMenu));
    }

    [Fact]
    public void J08_HandsOverEveryMenuMacro()
    {
        uint count;
        // With no array and length 0 the call returns false but still writes the total: four ZWCAD
        // macros plus one EXPRESS macro gives 5.
        Assert.False(Module1.getZcadMenuMacros(null, null, 0, &count));
        Assert.Equal(5u, count);

        // The function fills the macros through the pointer array, so each slot points at its own
        // stack element.
        ZuIp.ZcadMacro* macros = stackalloc ZuIp.ZcadMacro[5];
        ZuIp.ZcadMacro** pMacros = stackalloc ZuIp.ZcadMacro*[5];
        for (int i = 0; i < 5; i++)
        {
            pMacros[i] = &macros[i];
        }

        Assert.True(Module1.getZcadMenuMacros(null, pMacros, 5, &count));
        Assert.Equal(5u, count);
        // Index 0 is Line from the main group and index 4 is Break from the partial.
        Assert.Equal(new[] { "Line", "^C^C_line", "L" }, new[] { new string(macros[0].name.c_str()), new string(macros[0].command.c_str()), new string(macros[0].alias.c_str()) });
        Assert.Equal(new[] { "Break", "^C^C_break", "BR" }, new[] { new string(macros[4].name.c_str()), new string(macros[4].command.c_str()), new string(macros[4].alias.c_str()) });
    }

    [Fact]
    public void J08_ALengthTooShortFillsWhatFitsAndCountsAll()
    {
        // Three slots exist, but only 2 are announced as the length.
        ZuIp.ZcadMacro* macros = stackalloc ZuIp.ZcadMacro[3];
        ZuIp.ZcadMacro** pMacros = stackalloc ZuIp.ZcadMacro*[3];
        for (int i = 0; i < 3; i++)
        {
            pMacros[i] = &macros[i];
        }

        uint count;
        // Too short a length returns false yet still counts all 5 macros; slots 0 and 1 are
        // filled, so index 1 holds Model, the second main macro, and slot 2's name still gives
        // null.
        Assert.False(Module1.getZcadMenuMacros(null, pMacros, 2, &count));
        Assert.Equal(5u, count);
        Assert.Equal("Model", new string(macros[1].name.c_str()));
        Assert.True(null == macros[2].name.c_str());
    }
}
