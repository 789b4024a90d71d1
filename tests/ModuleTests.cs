/*
 * Drives the exported Module1 entry points and checks their effect through the managed services,
 * or by reopening the CUIX files. Workspace tests edit through CustSectionManager and compare
 * three views: WorkspaceNames as the module reports them, QuickAccessToolbarService.WorkspaceList,
 * and the file after Reopened. UI tests call a Module1 setter and read the matching property back.
 * Counters are captured before a call and compared after it, so counts left by earlier tests do
 * not matter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using EvnoTec.ZwCAD.Customization;
using EvnoTec.ZwCAD.Internal.IFC;
using EvnoTec.ZwCAD.Internal.Windows;
using EvnoTec.ZwCAD.Ribbon;
using EvnoTec.ZwCAD.UserControls;
using EvnoTec.ZwCAD.ViewModel.DocumentSwitch;
using Xunit;

public unsafe class ModuleTests : CuixTest
{
    [Fact]
    public void J01_LoadsAndUnloads()
    {
        // The load entry must report true; unload is called in the same test so the pair stays
        // balanced.
        Assert.True(Module1.zcrxDelegatedLoadEntry());
        Module1.zcrxDelegatedUnloadEntry();
    }

    [Fact]
    public void J02_HandsOverOneCuiManagerUntilReleased()
    {
        // A second get before a release returns the same pointer; after the release a get still
        // returns a manager, and the last release matches that get.
        ZuIp.IZcadCuiManager* pManager = Module1.zuipGetCuiManager();
        Assert.True(null != pManager);
        Assert.True(pManager == Module1.zuipGetCuiManager());
        Module1.zuipReleaseCuiManager();
        Assert.True(null != Module1.zuipGetCuiManager());
        Module1.zuipReleaseCuiManager();
    }

    [Fact]
    public void J03_OpensMainCuixWithPartialsAndFindsThemByGroupName()
    {
        Assert.True(Module1.isMainCUIXExist(null));
        // The group name is matched without regard to case; EXPRESS belongs to the partial, not to
        // the main CUIX.
        fixed (char* pName = "zwcad")
        {
            Assert.True(Module1.checkIfIsSameMenuGroupNameWithMainCUIX(null, pName));
        }
        fixed (char* pName = "EXPRESS")
        {
            Assert.False(Module1.checkIfIsSameMenuGroupNameWithMainCUIX(null, pName));
        }

        // The one partial is found through PartialCuiFiles; lookup by group name returns the main
        // section itself, the partial by its path, and null for an unknown name.
        Assert.Single(CustSectionManager.PartialCUIXs);
        Assert.Same(CustSectionManager.MainCUIX, CustSectionManager.getCustSectionByGroupName("ZWCAD"));
        Assert.Equal(PartialPath, CustSectionManager.getCustSectionByGroupName("EXPRESS").FileName);
        Assert.Null(CustSectionManager.getCustSectionByGroupName("NONE"));
    }

    [Fact]
    public void J03_MissingMainCuixIsNotThere()
    {
        // The path is changed after the constructor ran; the module then reports no main CUIX and
        // no workspaces instead of failing.
        Environment.SetEnvironmentVariable("ZWCAD_MAIN_CUIX", Path.Combine(Dir, "missing.cuix"));
        Assert.False(Module1.isMainCUIXExist(null));
        Assert.Empty(WorkspaceNames());
    }

    [Fact]
    public void J04_ListsWorkspaceNames()
    {
        // Names come back in file order.
        Assert.Equal(new[] { "Drafting", "Classic" }, WorkspaceNames());
    }

    [Fact]
    public void J05_CreatesRenamesAndDeletesWorkspaces()
    {
        // The new workspace appears at the end, both in the module's list and in the quick access
        // toolbar list, and it is on disk after SaveCUIXs.
        CustSectionManager.createWorkspace("Mine");
        Assert.Equal(new[] { "Drafting", "Classic", "Mine" }, WorkspaceNames());
        Assert.Equal(new[] { "Drafting", "Classic", "Mine" }, QuickAccessToolbarService.WorkspaceList);
        Module1.SaveCUIXs(null);
        Assert.NotNull(Reopened().getWorkspace("Mine"));

        // Rename and delete are checked on the reopened file without a SaveCUIXs in between, so
        // these calls are expected to reach the file themselves.
        CustSectionManager.workspaceRename("Mine", "Yours");
        Assert.Equal(new[] { "Drafting", "Classic", "Yours" }, Reopened().Workspaces.GetWorkspaceNames());

        CustSectionManager.workspaceDelete("Yours");
        Assert.Equal(new[] { "Drafting", "Classic" }, QuickAccessToolbarService.WorkspaceList);
        Assert.Equal(new[] { "Drafting", "Classic" }, Reopened().Workspaces.GetWorkspaceNames());
    }

    [Fact]
    public void J05_WorkspaceNamesFollowTheirLatestCaseAndRenameReplacesTheTarget()
    {
        // Creating a name that exists in another case adds nothing; the stored name takes the new
        // case, and any casing maps to it.
        CustSectionManager.createWorkspace("drafting");
        Assert.Equal(new[] { "drafting", "Classic" }, WorkspaceNames());
        Assert.Equal("drafting", CustSectionManager.getCaseSensitiveWorkspaceName("DRAFTING"));

        // Renaming onto an existing name replaces that workspace: only one is left, and it is the
        // former Classic, which has no toolbars, unlike the old Drafting with Draw.
        CustSectionManager.workspaceRename("Classic", "Drafting");
        Workspace renamed = Reopened().getWorkspace("Drafting");
        Assert.Equal(new[] { "Drafting" }, WorkspaceNames());
        Assert.Empty(renamed.WorkspaceToolbars);
    }

    [Fact]
    public void J06_CurrentWorkspaceIsTheMainCuixsAndGivesAToolbarItsPlacement()
    {
        // After the constructor's unload no CUIX is current until setCurrentCustomWorkspace picks
        // the main one.
        Assert.Null(CustSectionManager.CurrentCUIX);
        Module1.setCurrentCustomWorkspace(null);
        Assert.Same(CustSectionManager.MainCUIX, CustSectionManager.CurrentCUIX);

        ZcadClassicCUI.IZcadClassicMenuItem toolbar = new ZcadClassicCUI.IZcadClassicMenuItem();
        // DRAFTING still finds Drafting; the eFloating entry comes back as etoUnFloating, with x,
        // y and rows from the file and shown from Show='true'.
        fixed (char* pWorkspace = "DRAFTING", pToolbar = "Draw")
        {
            toolbar.pWorkspaceName = pWorkspace;
            toolbar.pToolbarName = pToolbar;
            Module1.readWSToolbarPlacementInfo(null, &toolbar);
        }

        Assert.Equal(ZcadClassicCUI.eClassicUiOrient.etoUnFloating, toolbar.orient);
        Assert.Equal(new[] { 10, 20, 2 }, new[] { toolbar.x, toolbar.y, toolbar.rows });
        Assert.True(toolbar.shown);
    }

    [Fact]
    public void J06_AToolbarTheWorkspaceDoesNotPlaceStaysAsItIs()
    {
        Module1.setCurrentCustomWorkspace(null);
        ZcadClassicCUI.IZcadClassicMenuItem toolbar = new ZcadClassicCUI.IZcadClassicMenuItem();
        // The preset 7 shows whether the call writes rows.
        toolbar.rows = 7;
        fixed (char* pWorkspace = "Classic", pToolbar = "Draw")
        {
            toolbar.pWorkspaceName = pWorkspace;
            toolbar.pToolbarName = pToolbar;
            // Classic places no toolbars, so rows keeps its 7, and orient and shown keep etoNone
            // and false.
            Module1.readWSToolbarPlacementInfo(null, &toolbar);
        }

        Assert.Equal(ZcadClassicCUI.eClassicUiOrient.etoNone, toolbar.orient);
        Assert.Equal(7, toolbar.rows);
        Assert.False(toolbar.shown);
    }

    [Fact]
    public void J09_ListsDoubleClickActionsLispFilesAndAliases()
    {
        // Each double-click action is the DXF name and the macro command joined by a comma; lisp
        // files list the main group before the partial.
        Assert.Equal(new[] { "LINE,^C^C_line" }, CustSectionManager.getDoubleClickActions());
        Assert.Equal(new[] { "main.lsp", "express.lsp" }, CustSectionManager.getLispFilesList());

        List<string> alias, names, macros;
        // The name comes from CLICommand when it is set (LINE) and otherwise from Name (Break);
        // only macros with an alias are listed.
        CustSectionManager.getAllMaroAlias(out alias, out names, out macros);
        Assert.Equal(new[] { "L", "BR" }, alias);
        Assert.Equal(new[] { "LINE", "Break" }, names);
        Assert.Equal(new[] { "^C^C_line", "^C^C_break" }, macros);
    }

    [Fact]
    public void J09_AnAliasClashesWithAnotherMacroButNotWithItsOwn()
    {
        Assert.NotNull(CustSectionManager.MainCUIX);
        string existed;
        // The alias match ignores case, so "br" finds Break's BR, while the macro's own alias does
        // not count as a clash: "L" for ID_Line gives false and a null name.
        Assert.True(CustSectionManager.isMarcoAliaExisted("br", "ID_Line", out existed));
        Assert.Equal("Break", existed);
        Assert.False(CustSectionManager.isMarcoAliaExisted("L", "ID_Line", out existed));
        Assert.Null(existed);
    }

    [Fact]
    public void J10_AddsALooseImageToTheCurrentCuix()
    {
        string image = Path.Combine(Dir, "logo.png");
        File.WriteAllBytes(image, new byte[] { 1, 2, 3 });
        // A current CUIX is set first, so addLooseImage has a section to add to.
        Module1.setCurrentCustomWorkspace(null);
        CustSectionManager.addLooseImage(image);
        Module1.SaveCUIXs(null);

        // The reopened image keeps only the file name, and its bytes are unchanged.
        LooseImage kept = Reopened().LooseImages[0];
        Assert.Equal("logo.png", kept.Name);
        Assert.Equal(new byte[] { 1, 2, 3 }, kept.Data);
    }

    [Fact]
    public void J11_SavesAllCuixsAndUnloadsThem()
    {
        // Both sections are changed in memory; SaveCUIXs writes each one, and the lisp list read
        // after the unload shows main.lsp plus more.lsp and nothing from the emptied partial.
        Module1.setCurrentCustomWorkspace(null);
        CustSectionManager.MainCUIX.MenuGroup.LspFiles.Add("more.lsp");
        CustSectionManager.getCustSectionByGroupName("EXPRESS").MenuGroup.LspFiles.Clear();
        Module1.SaveCUIXs(null);

        Module1.unloadAllCUIX(null);
        // After the unload neither a current CUIX nor a main CUI document remains.
        Assert.Null(CustSectionManager.CurrentCUIX);
        Assert.Null(Document.MainCuiDoc);
        Assert.Equal(new[] { "main.lsp", "more.lsp" }, CustSectionManager.getLispFilesList());
    }

    [Fact]
    public void J12_SizesAndShowsTheStartPageAndTheAppHeader()
    {
        Module1.setStartupPageSize(null, 800, 600);
        Module1.setStartupPageVisibility(null, true);
        StartupPageControl page = RibbonServices.ZeroDocPage;
        Assert.Equal(new[] { 800, 600 }, new[] { page.Width, page.Height });
        // Setting the size also marks the page for a new measure and arrange.
        Assert.True(page.MeasureInvalidated && page.ArrangeInvalidated && page.Visible);

        Module1.setAppHeaderSize(null, 1024, 32);
        Module1.enableAppHeaderApplicationBtn(null, true);
        Module1.enableAppHeaderMinMaxCloseBtn(null, true);
        Module1.enableAppHeaderAppSysCloseBtn(null, true);
        Module1.enableAppHeaderToolbar(null, true);
        ZcadAppHeadControl header = RibbonServices.AppHeader;
        Assert.Equal(new[] { 1024, 32 }, new[] { header.Width, header.Height });
        Assert.True(header.ApplicationBtnEnabled && header.MinMaxCloseBtnEnabled && header.AppSysCloseBtnEnabled && header.QuicktoolbarEnabled);
        // Turning the toolbar off again clears only that flag.
        Module1.enableAppHeaderToolbar(null, false);
        Assert.False(header.QuicktoolbarEnabled);
    }

    [Fact]
    public void J13_DrivesTheRibbonAndTheToolBox()
    {
        Module1.enableRibbon(null, true);
        Module1.enableToolBox(null, true);
        Assert.True(RibbonServices.RibbonEnabled && ZwToolBoxServices.ToolBoxEnabled);

        Module1.showRibbon(null, true);
        Module1.showToolBox(null, true);
        // The ribbon shown gives a palette-set window, while the tool box counts as shown yet its
        // window getter gives null.
        Assert.True(null != Module1.getRibbonPaletteSetWnd(null));
        Assert.True(ZwToolBoxServices.ToolBoxShown);
        Assert.True(null == Module1.getToolBoxPaletteSetWnd(null));
        Assert.True(Module1.isCanResumeRibbonClassicBackgroundRender(null));
        Module1.resumeRibbonClassicBackgroundRender(null);
        Assert.True(RibbonServices.BackgroundRenderResumed);

        // Counts are taken now; reloadRibbon(true) is also expected to reload the tool box once.
        int reloads = RibbonServices.ReloadCount, toolBoxReloads = ZwToolBoxServices.ReloadCount, invalidates = RibbonData.InvalidateCount, moves = RibbonServices.MovedCount;
        Module1.reloadRibbon(null, true);
        Module1.invalidateRibbonData(null);
        Module1.RibbonPaletteSet_Moved(null);
        Assert.Equal(new[] { reloads + 1, toolBoxReloads + 1, invalidates + 1, moves + 1 }, new[] { RibbonServices.ReloadCount, ZwToolBoxServices.ReloadCount, RibbonData.InvalidateCount, RibbonServices.MovedCount });

        // Hiding both clears the ribbon window and the toolbox flag, and background render can no
        // longer be resumed.
        Module1.showRibbon(null, false);
        Module1.showToolBox(null, false);
        Assert.True(null == Module1.getRibbonPaletteSetWnd(null));
        Assert.False(ZwToolBoxServices.ToolBoxShown);
        Assert.False(Module1.isCanResumeRibbonClassicBackgroundRender(null));
    }

    [Fact]
    public void J14_ShowsMapAndIfcPalettes()
    {
        Module1.showMapPlotGUI(null, true);
        Module1.showMapGis(null, true);
        // The IFC palette is switched through IFCServices directly; Module1 only reports its
        // window.
        IFCServices.IFCPaletteShown = true;
        Assert.True(null != Module1.getMapCataloguePaletteSetWnd(null) && null != Module1.getMapContentsPaletteSetWnd(null) && null != Module1.getIfcPaletteSetWhnd(null));

        Module1.showMapPlotGUI(null, false);
        Module1.showMapGis(null, false);
        IFCServices.IFCPaletteShown = false;
        Assert.True(null == Module1.getMapCataloguePaletteSetWnd(null) && null == Module1.getMapContentsPaletteSetWnd(null) && null == Module1.getIfcPaletteSetWhnd(null));
    }

    [Fact]
    public void J15_DragsFloatingFramesAndDrivesTheirFileTabs()
    {
        // This handle value is both passed to the module and later wrapped in IntPtr to find the
        // frame's header.
        HWND__* hFrame = (HWND__*)0x5000;
        Assert.True(Module1.DraggingFloatingFrame(null, null, hFrame));
        // Leaving a drag succeeds once; a second call finds no drag and returns false.
        Assert.True(Module1.ExitDraggingFloatingFrame(null));
        Assert.False(Module1.ExitDraggingFloatingFrame(null));

        CFrameWnd frame = new CFrameWnd { m_hWnd = hFrame };
        Module1.CreateFileTabsInFloatingFrame(null, &frame);
        // The header is registered under the frame's m_hWnd, so the later calls that take hFrame
        // all reach this object.
        FloatingFrameHeadCtrl head = DocumentSwitchServices.getFloatingFrameHeader(new IntPtr(hFrame));
        Module1.setFloatingFrameTitleWidth(null, hFrame, 300, 24);
        Module1.setFloatingFrameTransparency(null, hFrame, 40);
        Module1.DocumentWindowCreated(null, hFrame);
        Module1.DocumentWindowActivated(null, hFrame);
        Module1.enableMinMaxCloseBtn(null, hFrame, true);
        Module1.enableCloseBtn(null, hFrame, true);
        Assert.Equal(new[] { 300, 24, 40 }, new[] { head.Width, head.Height, head.Transparency });
        Assert.True(head.Floating && head.Active && head.MinMaxCloseBtnEnabled && head.CloseBtnEnabled);
        // Docking clears the Floating flag that DocumentWindowCreated set.
        Module1.DocumentWindowDocked(null, hFrame);
        Assert.False(head.Floating);
        // The module reads the popup state from the header's MorePopupOpen.
        Assert.False(Module1.isMorePopupOpen(null, hFrame));
        head.MorePopupOpen = true;
        Assert.True(Module1.isMorePopupOpen(null, hFrame));

        Module1.DocumentWindowTabbed(null);
        Module1.ResetMaskWindowBackground(null, (HBITMAP__*)0x77);
        Module1.enableFileTab(null, true);
        // Tabbing places the switch control outside a floating frame, and the bitmap value reaches
        // the drag-drop manager as given.
        Assert.True(DocumentSwitchServices.SwitchControlPlaced && !DocumentSwitchServices.SwitchControlFloating);
        Assert.Equal(new IntPtr(0x77), FloatingFrameDragDropManager.MaskWindowBackground);
        Assert.True(DocumentSwitchServices.FileTabEnabled);
    }

    [Fact]
    public void J15_FileTabsAreReachedThroughTheFrameUntilItCloses()
    {
        HWND__* hFrame = (HWND__*)0x6000;
        // No header exists until the file tabs are created for this handle.
        Assert.Null(DocumentSwitchServices.getFloatingFrameHeader(new IntPtr(hFrame)));
        CFrameWnd frame = new CFrameWnd { m_hWnd = hFrame };
        Module1.CreateFileTabsInFloatingFrame(null, &frame);
        FloatingFrameHeadCtrl head = DocumentSwitchServices.getFloatingFrameHeader(new IntPtr(hFrame));
        Assert.NotNull(head);

        // Removal drops the header from the lookup, so the later size call reaches nothing and the
        // old header keeps Width 0.
        Module1.DocumentWindowRemoved(null, hFrame);
        Module1.setFloatingFrameTitleWidth(null, hFrame, 300, 24);
        Assert.Null(DocumentSwitchServices.getFloatingFrameHeader(new IntPtr(hFrame)));
        Assert.Equal(0, head.Width);
    }

    [Fact]
    public void J16_RunsExDimOrdinate()
    {
        // The run count is read before the call so that exactly one more run is expected.
        int runs = ZwDimOrdinate.Commands.RunCount;
        Module1.ManagedExDimOrdiante();
        Assert.Equal(runs + 1, ZwDimOrdinate.Commands.RunCount);
    }

    [Fact]
    public void J18_InterOpMenuItemDefaults()
    {
        // A four-char buffer is offered, yet the defaults are false and zero strings.
        char* pStrings = stackalloc char[4];
        Assert.False(Module1.menuItemInterOpDefaultFlag(null));
        Assert.Equal(0u, Module1.menuItemInterOpDefaultStrings(null, &pStrings, 4));
    }
}
