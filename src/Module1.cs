/*
 * Provides the static entry points that the native CAD program calls to drive the managed ribbon,
 * toolbox, file tabs, floating document frames and map palettes. It also manages a shared native
 * CUI manager block and the GCHandle slots that hold an HwndSource. No callback reads its
 * ZcadCuiManager pointer; each one forwards to a static service such as CustSectionManager,
 * RibbonServices or DocumentSwitchServices. Where a callback is wrapped in try/catch, any
 * exception goes to RibbonServices.NetExceptionProcess and the callback returns false, 0 or null,
 * so native code gets a plain value instead of a managed exception. getCuiManagerInstance creates
 * the block on first use and releaseCuiManagerInstance frees it, so calls to the two must pair.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using EvnoTec.ZwCAD.Customization;
using EvnoTec.ZwCAD.Ribbon;
using EvnoTec.ZwCAD.Internal.IFC;
using EvnoTec.ZwCAD.Internal.Windows;
using EvnoTec.ZwCAD.UserControls;
using EvnoTec.ZwCAD.ViewModel.DocumentSwitch;
using ZwGeoCmdsUI.Utility;

unsafe partial class Module1
{
    /// <summary>
    /// Load hook for the delegated module. It always reports success, marshalled as a one-byte
    /// bool.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool zcrxDelegatedLoadEntry()
    {
        return true;
    }

    /// <summary>
    /// Unload counterpart of zcrxDelegatedLoadEntry. It holds no state, so it has nothing to undo.
    /// </summary>
    internal static void zcrxDelegatedUnloadEntry()
    {
    }

    /// <summary>
    /// Default flag query for a classic menu item. It ignores pItem and answers false for every
    /// item.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool menuItemInterOpDefaultFlag(ZcadClassicMenuItemInterOp* pItem)
    {
        return false;
    }

    /// <summary>
    /// Default string query. It writes nothing into pStrings, ignores bufSize and returns 0.
    /// </summary>
    internal static uint menuItemInterOpDefaultStrings(ZcadClassicMenuItemInterOp* pItem, char** pStrings, uint bufSize)
    {
        return 0u;
    }

    #region Methods - ZwClassicCUI::__delegateInterop
    /// <summary>
    /// Builds a fresh Commands object on each call, so no state carries over from one run of the
    /// ordinate command to the next.
    /// </summary>
    internal static void ManagedExDimOrdiante()
    {
        ZwDimOrdinate.Commands oCmd = new ZwDimOrdinate.Commands();
        oCmd.EXDIMORDINATE();
    }
    #endregion

    #region Methods - ZwClassicCUI::__zcadCuiManagerInterop
    /// <summary>
    /// Asks CustSectionManager to unload the loaded customization files. A failure is reported
    /// through NetExceptionProcess, not rethrown.
    /// </summary>
    internal static void unloadAllCUIX(ZcadCuiManager* pCuiContext)
    {
        try
        {
            CustSectionManager.unloadAllCUIX();
        }
        catch (Exception Ex)
        {
            RibbonServices.NetExceptionProcess(Ex);
        }
    }

    /// <summary>
    /// bRt starts false, so an exception while reading MainCUIX also answers that no main file
    /// exists.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool isMainCUIXExist(ZcadCuiManager* pCuiContext)
    {
        bool bRt = false;
        try
        {
            bRt = CustSectionManager.MainCUIX != null;
        }
        catch (Exception Ex)
        {
            RibbonServices.NetExceptionProcess(Ex);
        }

        return bRt;
    }

    /// <summary>
    /// Resizes the page control that RibbonServices keeps for the no-document state. It then
    /// invalidates measure and arrange so WPF lays the control out again with the new size. If that
    /// control does not exist yet, the call is dropped.
    /// </summary>
    internal static void setStartupPageSize(ZcadCuiManager* pCuiContext, int length, int height)
    {
        StartupPageControl pPageCtrl = RibbonServices.getZeroDocPageCtrl();
        if (null != pPageCtrl)
        {
            pPageCtrl.setSize(length, height);
            pPageCtrl.InvalidateMeasure();
            pPageCtrl.InvalidateArrange();
        }
    }

    /// <summary>
    /// Shows or hides the same startup page control. The call does nothing while RibbonServices has
    /// none.
    /// </summary>
    internal static void setStartupPageVisibility(ZcadCuiManager* pCuiContext, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        StartupPageControl pPageCtrl = RibbonServices.getZeroDocPageCtrl();
        if (null != pPageCtrl)
        {
            pPageCtrl.setVisibility(visible);
        }
    }

    /// <summary>
    /// setWidth takes both length and height, and the two invalidations make WPF redo the header's
    /// layout at the new size.
    /// </summary>
    internal static void setAppHeaderSize(ZcadCuiManager* pCuiContext, int length, int height)
    {
        ZcadAppHeadControl pHeader = RibbonServices.getAppHeader();
        if (null != pHeader)
        {
            pHeader.setWidth(length, height);
            pHeader.InvalidateMeasure();
            pHeader.InvalidateArrange();
        }
    }

    /// <summary>
    /// This toggle and the three below it all look up the app header first. A call made before the
    /// header exists is silently lost.
    /// </summary>
    internal static void enableAppHeaderApplicationBtn(ZcadCuiManager* pCuiContext, [MarshalAs(UnmanagedType.U1)] bool enable)
    {
        ZcadAppHeadControl pHeader = RibbonServices.getAppHeader();
        if (null != pHeader)
        {
            pHeader.enableApplicationBtn(enable);
        }
    }

    internal static void enableAppHeaderMinMaxCloseBtn(ZcadCuiManager* pCuiContext, [MarshalAs(UnmanagedType.U1)] bool enable)
    {
        ZcadAppHeadControl pHeader = RibbonServices.getAppHeader();
        if (null != pHeader)
        {
            pHeader.enableMinMaxCloseBtn(enable);
        }
    }

    internal static void enableAppHeaderAppSysCloseBtn(ZcadCuiManager* pCuiContext, [MarshalAs(UnmanagedType.U1)] bool enable)
    {
        ZcadAppHeadControl pHeader = RibbonServices.getAppHeader();
        if (null != pHeader)
        {
            pHeader.enableAppSysCloseBtn(enable);
        }
    }

    internal static void enableAppHeaderToolbar(ZcadCuiManager* pCuiContext, [MarshalAs(UnmanagedType.U1)] bool enable)
    {
        ZcadAppHeadControl pHeader = RibbonServices.getAppHeader();
        if (null != pHeader)
        {
            pHeader.enableQuicktoolbar(enable);
        }
    }

    internal static void enableRibbon(ZcadCuiManager* pCuiContext, [MarshalAs(UnmanagedType.U1)] bool enable)
    {
        RibbonServices.EnableRibbon(enable);
    }

    internal static void enableToolBox(ZcadCuiManager* pCuiContext, [MarshalAs(UnmanagedType.U1)] bool enable)
    {
        ZwToolBoxServices.EnableToolBox(enable);
    }

    /// <summary>
    /// true opens the ribbon through the Ribbon command and false closes it through RibbonClose.
    /// </summary>
    internal static void showRibbon(ZcadCuiManager* pCuiContext, [MarshalAs(UnmanagedType.U1)] bool bShowRibbon)
    {
        try
        {
            if (bShowRibbon)
            {
                EvnoTec.ZwCAD.Ribbon.Commands.Ribbon();
            }
            else
            {
                EvnoTec.ZwCAD.Ribbon.Commands.RibbonClose();
            }
        }
        catch (Exception Ex)
        {
            RibbonServices.NetExceptionProcess(Ex);
        }
    }

    /// <summary>
    /// bShowMapCatalogue picks between opening and closing the map catalogue palette.
    /// </summary>
    internal static void showMapPlotGUI(ZcadCuiManager* pCuiContext, [MarshalAs(UnmanagedType.U1)] bool bShowMapCatalogue)
    {
        try
        {
            if (bShowMapCatalogue)
            {
                ZwGeoCmdsUI.Commands.MapCatalogue();
            }
            else
            {
                ZwGeoCmdsUI.Commands.MapCatalogueClose();
            }
        }
        catch (Exception Ex)
        {
            RibbonServices.NetExceptionProcess(Ex);
        }
    }

    /// <summary>
    /// Same open or close switch as showMapPlotGUI, applied to the map contents palette.
    /// </summary>
    internal static void showMapGis(ZcadCuiManager* pCuiContext, [MarshalAs(UnmanagedType.U1)] bool bShowMapContent)
    {
        try
        {
            if (bShowMapContent)
            {
                ZwGeoCmdsUI.Commands.MapContents();
            }
            else
            {
                ZwGeoCmdsUI.Commands.MapContentsClose();
            }
        }
        catch (Exception Ex)
        {
            RibbonServices.NetExceptionProcess(Ex);
        }
    }

    /// <summary>
    /// Marks the cached ribbon data invalid and reports any failure without rethrowing.
    /// </summary>
    internal static void invalidateRibbonData(ZcadCuiManager* pCuiContext)
    {
        try
        {
            RibbonData.InvalidateData();
        }
        catch (Exception Ex)
        {
            RibbonServices.NetExceptionProcess(Ex);
        }
    }

    /// <summary>
    /// The ribbon and toolbox reloads share one async flag and one try block. If the ribbon reload
    /// throws, the toolbox reload is skipped.
    /// </summary>
    internal static void reloadRibbon(ZcadCuiManager* pCuiContext, [MarshalAs(UnmanagedType.U1)] bool async)
    {
        try
        {
            RibbonServices.ReloadRibbon(async);
            ZwToolBoxServices.ReloadToolBox(async);
        }
        catch (Exception Ex)
        {
            RibbonServices.NetExceptionProcess(Ex);
        }
    }

    /// <summary>
    /// IntPtr.Zero converts to a null HWND__ pointer, and an exception also returns null. Callers
    /// must therefore read null as "no window", whatever the cause.
    /// </summary>
    internal static HWND__* getRibbonPaletteSetWnd(ZcadCuiManager* pCuiContext)
    {
        try
        {
            IntPtr pWnd = RibbonServices.GetRibbonPaletteSetWnd();
            return (HWND__*)pWnd.ToPointer();
        }
        catch (Exception Ex)
        {
            RibbonServices.NetExceptionProcess(Ex);
        }
        return null;
    }

    internal static HWND__* getToolBoxPaletteSetWnd(ZcadCuiManager* pCuiContext)
    {
        try
        {
        }
        catch (Exception Ex)
        {
            RibbonServices.NetExceptionProcess(Ex);
        }
        return null;
    }

    /// <summary>
    /// Same conversion as getRibbonPaletteSetWnd, for the IFC palette set. It returns null on
    /// error.
    /// </summary>
    internal static HWND__* getIfcPaletteSetWhnd(ZcadCuiManager* pCuiContext)
    {
        try
        {
            IntPtr pWnd = IFCServices.GetIFCPaletteSetWnd();
            return (HWND__*)pWnd.ToPointer();
        }
        catch (Exception Ex)
        {
            RibbonServices.NetExceptionProcess(Ex);
        }
        return null;
    }

    /// <summary>
    /// Forwards the native move notification straight to RibbonServices, with no exception handling
    /// here.
    /// </summary>
    internal static void RibbonPaletteSet_Moved(ZcadCuiManager* pCuiContext)
    {
        RibbonServices.RibbonPaletteSet_Moved();
    }

    /// <summary>
    /// CustSectionManager fills the native list sWSNames directly. This callback returns that
    /// call's result, or 0 if it throws.
    /// </summary>
    internal static uint getWorkspaceNames(ZcadCuiManager* pCuiContext, std.list<std.wstring>* sWSNames)
    {
        try
        {
            return CustSectionManager.getWorkspaceNames(sWSNames);
        }
        catch (Exception Ex)
        {
            RibbonServices.NetExceptionProcess(Ex);
        }
        return 0u;
    }

    /// <summary>
    /// Points CurrentCUIX at MainCUIX. If no main file is loaded, CurrentCUIX becomes null as well.
    /// </summary>
    internal static void setCurrentCustomWorkspace(ZcadCuiManager* pCuiContext)
    {
        CustSectionManager.CurrentCUIX = CustSectionManager.MainCUIX;
    }

    /// <summary>
    /// Returns the native menu item tree that CustSectionManager builds for the given read hint. A
    /// null result tells the caller that reading failed.
    /// </summary>
    internal static ZcadClassicCUI.IZcadClassicInterOpMenuItem* readMenuGroup(ZcadCuiManager* pCuiContext, ZuIp.eCuixDbReadHint hint)
    {
        try
        {
            return CustSectionManager.readMenuGroup(hint);
        }
        catch (Exception Ex)
        {
            RibbonServices.NetExceptionProcess(Ex);
        }
        return null;
    }

    /// <summary>
    /// Passes a pointer previously returned by readMenuGroup back to CustSectionManager. Exceptions
    /// are reported, not rethrown.
    /// </summary>
    internal static void releaseInterOpObject(ZcadCuiManager* pCuiContext, ZcadClassicCUI.IZcadClassicInterOpMenuItem* pInterOpObj)
    {
        try
        {
            CustSectionManager.releaseInterOpObject(pInterOpObj);
        }
        catch (Exception Ex)
        {
            RibbonServices.NetExceptionProcess(Ex);
        }
    }

    /// <summary>
    /// Lets CustSectionManager read workspace placement data into the given native toolbar item.
    /// </summary>
    internal static void readWSToolbarPlacementInfo(ZcadCuiManager* pCuiContext, ZcadClassicCUI.IZcadClassicMenuItem* pToolbarItem)
    {
        try
        {
            CustSectionManager.readWSToolbarPlacementInfo(pToolbarItem);
        }
        catch (Exception Ex)
        {
            RibbonServices.NetExceptionProcess(Ex);
        }
    }

    /// <summary>
    /// The buffer pointer, its length and the count pointer pass through unchanged to
    /// CustSectionManager. An exception yields false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool getZcadMenuMacros(ZcadCuiManager* pCuiContext, ZuIp.ZcadMacro** pMacros, uint iLengthIn, uint* iMacroCount)
    {
        try
        {
            return CustSectionManager.getZcadMenuMacros(pMacros, iLengthIn, iMacroCount);
        }
        catch (Exception Ex)
        {
            RibbonServices.NetExceptionProcess(Ex);
        }
        return false;
    }

    /// <summary>
    /// Starting and ending a floating-frame drag are separate calls, this one and
    /// ExitDraggingFloatingFrame. Both answer false if CustSectionManager throws.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool DraggingFloatingFrame(ZcadCuiManager* pCuiContext, ZcApDocWindow* pDocWindow, HWND__* hWnd)
    {
        try
        {
            return CustSectionManager.DraggingFloatingFrame(pDocWindow, hWnd);
        }
        catch (Exception Ex)
        {
            RibbonServices.NetExceptionProcess(Ex);
        }
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ExitDraggingFloatingFrame(ZcadCuiManager* pCuiContext)
    {
        try
        {
            return CustSectionManager.ExitDraggingFloatingFrame();
        }
        catch (Exception Ex)
        {
            RibbonServices.NetExceptionProcess(Ex);
        }
        return false;
    }

    /// <summary>
    /// Hands the native floating frame to CustSectionManager so it can create the file tabs inside
    /// it.
    /// </summary>
    internal static void CreateFileTabsInFloatingFrame(ZcadCuiManager* pCuiContext, CFrameWnd* pFloatingFrame)
    {
        try
        {
            CustSectionManager.CreateFileTabsInFloatingFrame(pFloatingFrame);
        }
        catch (Exception Ex)
        {
            RibbonServices.NetExceptionProcess(Ex);
        }
    }

    /// <summary>
    /// hWndParent is wrapped in an IntPtr only to look up its header control. A window with no
    /// registered header is ignored.
    /// </summary>
    internal static void setFloatingFrameTitleWidth(ZcadCuiManager* pCuiContext, HWND__* hWndParent, int length, int height)
    {
        IntPtr hWnd = new IntPtr(hWndParent);
        FloatingFrameHeadCtrl pHead = DocumentSwitchServices.getFloatingFrameHeader(hWnd);
        if (null != pHead)
        {
            pHead.setWidth(length, height);
            pHead.InvalidateMeasure();
            pHead.InvalidateArrange();
        }
    }

    /// <summary>
    /// Passes iTransparency to the header unchanged. Frames without a header are skipped.
    /// </summary>
    internal static void setFloatingFrameTransparency(ZcadCuiManager* pCuiContext, HWND__* hWndParent, int iTransparency)
    {
        IntPtr hWnd = new IntPtr(hWndParent);
        FloatingFrameHeadCtrl pHead = DocumentSwitchServices.getFloatingFrameHeader(hWnd);
        if (null != pHead)
        {
            pHead.SetFloatingFrameTransparency(iTransparency);
        }
    }

    /// <summary>
    /// Notifies only the header of the activated window. Nothing happens if that window has no
    /// header.
    /// </summary>
    internal static void DocumentWindowActivated(ZcadCuiManager* pCuiContext, HWND__* hWnd)
    {
        IntPtr cnvHWnd = new IntPtr(hWnd);
        FloatingFrameHeadCtrl pHead = DocumentSwitchServices.getFloatingFrameHeader(cnvHWnd);
        if (null != pHead)
        {
            pHead.DocumentWindowActivated();
        }
    }

    /// <summary>
    /// Unlike the neighbouring handlers, removal does no header lookup and hands the raw handle
    /// straight to DocumentSwitchServices.
    /// </summary>
    internal static void DocumentWindowRemoved(ZcadCuiManager* pCuiContext, HWND__* hWnd)
    {
        IntPtr cnvHWnd = new IntPtr(hWnd);
        DocumentSwitchServices.FloatingFrameClosed(cnvHWnd);
    }

    /// <summary>
    /// When a document window is tabbed, the document switch control is placed again, with false
    /// passed in. Failures are reported.
    /// </summary>
    internal static void DocumentWindowTabbed(ZcadCuiManager* pCuiContext)
    {
        try
        {
            DocumentSwitchServices.PlaceDocumentSwitchControl(false);
        }
        catch (Exception Ex)
        {
            RibbonServices.NetExceptionProcess(Ex);
        }
    }

    /// <summary>
    /// A newly created document window is treated as floated: its header, if any, receives
    /// DocumentWindowFloated.
    /// </summary>
    internal static void DocumentWindowCreated(ZcadCuiManager* pCuiContext, HWND__* hWnd)
    {
        IntPtr cnvHWnd = new IntPtr(hWnd);
        FloatingFrameHeadCtrl pHead = DocumentSwitchServices.getFloatingFrameHeader(cnvHWnd);
        if (null != pHead)
        {
            pHead.DocumentWindowFloated();
        }
    }

    /// <summary>
    /// Docking tells the matching header through DocumentWindowDocked.
    /// </summary>
    internal static void DocumentWindowDocked(ZcadCuiManager* pCuiContext, HWND__* hWnd)
    {
        IntPtr cnvHWnd = new IntPtr(hWnd);
        FloatingFrameHeadCtrl pHead = DocumentSwitchServices.getFloatingFrameHeader(cnvHWnd);
        if (null != pHead)
        {
            pHead.DocumentWindowDocked();
        }
    }

    /// <summary>
    /// Enables or disables the minimise, maximise and close buttons on the header of hWnd. The call
    /// is skipped when there is no header.
    /// </summary>
    internal static void enableMinMaxCloseBtn(ZcadCuiManager* pCuiContext, HWND__* hWnd, [MarshalAs(UnmanagedType.U1)] bool bIsEnable)
    {
        IntPtr cnvHWnd = new IntPtr(hWnd);
        FloatingFrameHeadCtrl pHead = DocumentSwitchServices.getFloatingFrameHeader(cnvHWnd);
        if (null != pHead)
        {
            pHead.EnableMinMaxCloseBtn(bIsEnable);
        }
    }

    /// <summary>
    /// Same lookup as enableMinMaxCloseBtn, but only the close button changes.
    /// </summary>
    internal static void enableCloseBtn(ZcadCuiManager* pCuiContext, HWND__* hWnd, [MarshalAs(UnmanagedType.U1)] bool bIsEnable)
    {
        IntPtr cnvHWnd = new IntPtr(hWnd);
        FloatingFrameHeadCtrl pHead = DocumentSwitchServices.getFloatingFrameHeader(cnvHWnd);
        if (null != pHead)
        {
            pHead.EnableCloseBtn(bIsEnable);
        }
    }

    /// <summary>
    /// Returns DocumentSwitchServices' answer for this window handle. There is no exception
    /// handling here.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool isMorePopupOpen(ZcadCuiManager* pCuiContext, HWND__* hWnd)
    {
        IntPtr cnvHWnd = new IntPtr(hWnd);
        return DocumentSwitchServices.GetIsMorePopupOpen(cnvHWnd);
    }

    /// <summary>
    /// A null bitmap is ignored, so the mask window keeps its current background. Otherwise the
    /// HBITMAP pointer is passed on as an IntPtr.
    /// </summary>
    internal static void ResetMaskWindowBackground(ZcadCuiManager* pCuiContext, HBITMAP__* bitmap)
    {
        if (bitmap != null)
        {
            FloatingFrameDragDropManager.ResetMaskWindowBackground((IntPtr)bitmap);
        }
    }

    /// <summary>
    /// Turns the file tabs on or off through DocumentSwitchServices and reports any failure.
    /// </summary>
    internal static void enableFileTab(ZcadCuiManager* pCuiContext, [MarshalAs(UnmanagedType.U1)] bool bEnable)
    {
        try
        {
            DocumentSwitchServices.EnableFileTab(bEnable);
        }
        catch (Exception Ex)
        {
            RibbonServices.NetExceptionProcess(Ex);
        }
    }

    /// <summary>
    /// Returns the map catalogue palette's window, or null on zero or error, as in
    /// getRibbonPaletteSetWnd.
    /// </summary>
    internal static HWND__* getMapCataloguePaletteSetWnd(ZcadCuiManager* pCuiContext)
    {
        try
        {
            IntPtr pWnd = ZwGeoServices.GetMapCataloguePaletteSetWnd();
            return (HWND__*)pWnd.ToPointer();
        }
        catch (Exception Ex)
        {
            RibbonServices.NetExceptionProcess(Ex);
        }
        return null;
    }

    /// <summary>
    /// Same as getMapCataloguePaletteSetWnd, for the map contents palette.
    /// </summary>
    internal static HWND__* getMapContentsPaletteSetWnd(ZcadCuiManager* pCuiContext)
    {
        try
        {
            IntPtr pWnd = ZwGeoServices.GetMapContentsPaletteSetWnd();
            return (HWND__*)pWnd.ToPointer();
        }
        catch (Exception Ex)
        {
            RibbonServices.NetExceptionProcess(Ex);
        }
        return null;
    }

    /// <summary>
    /// pGroupName is copied into a managed string by toManagedString. A null pointer arrives as
    /// null, and any exception answers false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool checkIfIsSameMenuGroupNameWithMainCUIX(ZcadCuiManager* pCuiContext, char* pGroupName)
    {
        try
        {
            return CustSectionManager.isSameMenuGroupNameWithMainCUIX(toManagedString(pGroupName));
        }
        catch (Exception Ex)
        {
            RibbonServices.NetExceptionProcess(Ex);
        }
        return false;
    }

    /// <summary>
    /// Asks CustSectionManager to save the customization files and reports any failure.
    /// </summary>
    internal static void SaveCUIXs(ZcadCuiManager* pCuiContext)
    {
        try
        {
            CustSectionManager.SaveCUIXs();
        }
        catch (Exception Ex)
        {
            RibbonServices.NetExceptionProcess(Ex);
        }
    }

    /// <summary>
    /// The bShowRibbon flag here selects between opening and closing the toolbox, through ToolBox
    /// and ToolBoxClose.
    /// </summary>
    internal static void showToolBox(ZcadCuiManager* pCuiContext, [MarshalAs(UnmanagedType.U1)] bool bShowRibbon)
    {
        try
        {
            if (bShowRibbon)
            {
                EvnoTec.ZwCAD.Ribbon.Commands.ToolBox();
            }
            else
            {
                EvnoTec.ZwCAD.Ribbon.Commands.ToolBoxClose();
            }
        }
        catch (Exception Ex)
        {
            RibbonServices.NetExceptionProcess(Ex);
        }
    }

    /// <summary>
    /// Forwards to RibbonServices with no exception handling.
    /// isCanResumeRibbonClassicBackgroundRender exposes the matching query.
    /// </summary>
    internal static void resumeRibbonClassicBackgroundRender(ZcadCuiManager* pCuiContext)
    {
        RibbonServices.ResumeRibbonControlBackgroundRender();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool isCanResumeRibbonClassicBackgroundRender(ZcadCuiManager* pCuiContext)
    {
        return RibbonServices.CanResumeRibbonControlRender();
    }
    #endregion

    #region Methods - ZwClassicCUI::__managedFunctionInterop
    /// <summary>
    /// Hands out the shared CUI manager block as the interface pointer type. Repeated calls return
    /// the same address until zuipReleaseCuiManager frees it.
    /// </summary>
    internal static ZuIp.IZcadCuiManager* zuipGetCuiManager()
    {
        return (ZuIp.IZcadCuiManager*)getCuiManagerInstance();
    }

    internal static void zuipReleaseCuiManager()
    {
        releaseCuiManagerInstance();
    }

    // the module's one CUI manager, made on the first call
    internal static ZcadCuiManager* getCuiManagerInstance()
    {
        // The block is sizeof(ZcadCuiManager), 8 bytes, taken from unmanaged memory by
        // AllocHGlobal. The garbage collector never moves it, so the raw pointer stays valid until
        // it is released.
        if (null == s_pCuiManager)
        {
            s_pCuiManager = (ZcadCuiManager*)Marshal.AllocHGlobal(sizeof(ZcadCuiManager)).ToPointer();
        }

        return s_pCuiManager;
    }

    /// <summary>
    /// Freeing and then nulling the pointer makes a second release a no-op and lets the next
    /// getCuiManagerInstance allocate a new block. Any pointer handed out earlier must not be used
    /// after this call.
    /// </summary>
    internal static void releaseCuiManagerInstance()
    {
        if (null != s_pCuiManager)
        {
            Marshal.FreeHGlobal(new IntPtr(s_pCuiManager));
            s_pCuiManager = null;
        }
    }

    /// <summary>
    /// new string(char*) reads UTF-16 characters up to the terminating null. For example, a pointer
    /// to "ABC\0" gives "ABC", and a null pointer gives null instead of throwing.
    /// </summary>
    internal static string toManagedString(char* pString)
    {
        return null != pString ? new string(pString) : null;
    }

    /// <summary>
    /// Shared by getCuiManagerInstance and releaseCuiManagerInstance. Null means no block is
    /// currently allocated.
    /// </summary>
    private static ZcadCuiManager* s_pCuiManager = null;

    /// <summary>
    /// The gcroot slot stores a GCHandle as a raw 64-bit integer; this reads it back and returns
    /// its target as an HwndSource. The slot must come from allocate_gcroot_handle and not yet be
    /// released. A null target returns null, and a target of another type makes the cast throw.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static HwndSource gcroot_handle(gcroot* ptr)
    {
        IntPtr intPtr = new IntPtr(*(long*)ptr);
        GCHandle gcHandle = (GCHandle)intPtr;
        return (HwndSource)gcHandle.Target;
    }

    /// <summary>
    /// Changes the target of the existing handle in place. The integer in the slot stays the same,
    /// so the same gcroot keeps working and now keeps source reachable.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static gcroot* set_gcroot_handle(gcroot* ptr, HwndSource source)
    {
        IntPtr intPtr = new IntPtr(*(long*)ptr);
        GCHandle gcHandle = (GCHandle)intPtr;
        gcHandle.Target = source;
        return ptr;
    }

    /// <summary>
    /// Frees the handle and writes 0 into the slot, ending the lifetime that allocate_gcroot_handle
    /// began. After this the former target can be collected.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void release_gcroot_handle(gcroot* ptr)
    {
        IntPtr intPtr = new IntPtr(*(long*)ptr);
        GCHandle gcHandle = (GCHandle)intPtr;
        gcHandle.Free();
        *(long*)ptr = 0;
    }

    /// <summary>
    /// GCHandle.Alloc(null) creates a normal handle with no target yet, and its value is stored in
    /// the 8-byte slot. The expected order is allocate, then set_gcroot_handle, then gcroot_handle
    /// for reads, and release last.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static gcroot* allocate_gcroot_handle(gcroot* ptr)
    {
        IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
        *(long*)ptr = intPtr.ToInt64();
        return ptr;
    }
    #endregion
}

/// <summary>
/// Carries no managed fields. Here only its 8-byte size matters, used by getCuiManagerInstance to
/// size the shared block.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct ZcadCuiManager
{
}

// the C++ library's gcroot<HwndSource^>: the native holder of a GCHandle
[StructLayout(LayoutKind.Sequential, Size = 8)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct gcroot
{
}

// the interop menu item that readMenuGroup builds; the CAD program reads it as ZcadClassicCUI.IZcadClassicInterOpMenuItem
[StructLayout(LayoutKind.Sequential, Size = 64)]
internal unsafe struct ZcadClassicMenuItemInterOp
{
    /// <summary>
    /// Each text field is a pointer to a null-terminated UTF-16 string, which toManagedString can
    /// read.
    /// </summary>
    public char* pDisplayName;
    public char* pDclForEnable;
    public char* pDclForCheck;
    public char* pMacroCommand;
    public char* pMenuGroupName;
    public ZcadClassicCUI.eClassicUiControl eControlType;
    /// <summary>
    /// Items link into a tree: pFirstChild leads to an item's first child, the children chain
    /// through pNextSibling, and a null link ends that branch.
    /// </summary>
    public ZcadClassicMenuItemInterOp* pFirstChild;
    public ZcadClassicMenuItemInterOp* pNextSibling;
}
