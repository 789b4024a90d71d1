// Stand-in for the ZwCAD program's user interface that the module drives: ribbon and tool box, palettes, start page,
// application header, file tabs and floating frame headers, quick access toolbar, map and IFC commands, EXDIMORDINATE.
// Each keeps what it was told in plain fields and answers from them; a palette's window handle is non-zero only while
// that palette is shown. No WPF or WinForms base classes: these stand in for WPF controls so that the module runs under Mono.
using System;
using System.Collections.Generic;
using EvnoTec.ZwCAD.UserControls;

namespace EvnoTec.ZwCAD.UserControls
{
    public class HostedControl
    {
        public int Width;
        public int Height;
        public bool MeasureInvalidated;
        public bool ArrangeInvalidated;

        /// <summary>
        /// These two methods only set a flag. WPF's InvalidateMeasure and InvalidateArrange also
        /// queue a new layout pass, and no layout pass ever happens in this stub.
        /// </summary>
        public void InvalidateMeasure()
        {
            MeasureInvalidated = true;
        }

        public void InvalidateArrange()
        {
            ArrangeInvalidated = true;
        }

        public void setWidth(int length, int height)
        {
            Width = length;
            Height = height;
        }
    }

    public class StartupPageControl : HostedControl
    {
        public bool Visible;

        public void setSize(int length, int height)
        {
            setWidth(length, height);
        }

        public void setVisibility(bool visible)
        {
            Visible = visible;
        }
    }

    public class ZcadAppHeadControl : HostedControl
    {
        public bool ApplicationBtnEnabled;
        public bool MinMaxCloseBtnEnabled;
        public bool AppSysCloseBtnEnabled;
        public bool QuicktoolbarEnabled;

        public void enableApplicationBtn(bool enable)
        {
            ApplicationBtnEnabled = enable;
        }

        public void enableMinMaxCloseBtn(bool enable)
        {
            MinMaxCloseBtnEnabled = enable;
        }

        public void enableAppSysCloseBtn(bool enable)
        {
            AppSysCloseBtnEnabled = enable;
        }

        public void enableQuicktoolbar(bool enable)
        {
            QuicktoolbarEnabled = enable;
        }
    }

    public class FloatingFrameHeadCtrl : HostedControl
    {
        public int Transparency;
        public bool Active;
        public bool Floating;
        public bool MinMaxCloseBtnEnabled;
        public bool CloseBtnEnabled;
        public bool MorePopupOpen;

        public void SetFloatingFrameTransparency(int transparency)
        {
            Transparency = transparency;
        }

        public void DocumentWindowActivated()
        {
            Active = true;
        }

        public void DocumentWindowFloated()
        {
            Floating = true;
        }

        public void DocumentWindowDocked()
        {
            Floating = false;
        }

        public void EnableMinMaxCloseBtn(bool enable)
        {
            MinMaxCloseBtnEnabled = enable;
        }

        public void EnableCloseBtn(bool enable)
        {
            CloseBtnEnabled = enable;
        }
    }
}

namespace EvnoTec.ZwCAD.Ribbon
{
    public static class RibbonServices
    {
        public static StartupPageControl ZeroDocPage = new StartupPageControl();
        public static ZcadAppHeadControl AppHeader = new ZcadAppHeadControl();
        public static bool RibbonEnabled;
        public static bool RibbonShown;
        public static int ReloadCount;
        public static int MovedCount;
        public static bool BackgroundRenderResumed;

        public static StartupPageControl getZeroDocPageCtrl()
        {
            return ZeroDocPage;
        }

        public static ZcadAppHeadControl getAppHeader()
        {
            return AppHeader;
        }

        public static void NetExceptionProcess(Exception ex)
        {
            Console.Error.WriteLine(ex);
        }

        public static void EnableRibbon(bool enable)
        {
            RibbonEnabled = enable;
        }

        public static void ReloadRibbon(bool async)
        {
            ReloadCount++;
        }

        public static IntPtr GetRibbonPaletteSetWnd()
        {
            return RibbonShown ? new IntPtr(0x101) : IntPtr.Zero;
        }

        public static void RibbonPaletteSet_Moved()
        {
            MovedCount++;
        }

        public static void ResumeRibbonControlBackgroundRender()
        {
            BackgroundRenderResumed = true;
        }

        public static bool CanResumeRibbonControlRender()
        {
            return RibbonShown;
        }
    }

    public static class ZwToolBoxServices
    {
        public static bool ToolBoxEnabled;
        public static bool ToolBoxShown;
        public static int ReloadCount;

        public static void EnableToolBox(bool enable)
        {
            ToolBoxEnabled = enable;
        }

        public static void ReloadToolBox(bool async)
        {
            ReloadCount++;
        }
    }

    public static class RibbonData
    {
        public static int InvalidateCount;

        public static void InvalidateData()
        {
            InvalidateCount++;
        }
    }

    public static class Commands
    {
        public static void Ribbon()
        {
            RibbonServices.RibbonShown = true;
        }

        public static void RibbonClose()
        {
            RibbonServices.RibbonShown = false;
        }

        public static void ToolBox()
        {
            ZwToolBoxServices.ToolBoxShown = true;
        }

        public static void ToolBoxClose()
        {
            ZwToolBoxServices.ToolBoxShown = false;
        }
    }
}

namespace EvnoTec.ZwCAD.Internal.IFC
{
    public static class IFCServices
    {
        // shown by the CAD program's IFC command, which the module doesn't start
        public static bool IFCPaletteShown;

        public static IntPtr GetIFCPaletteSetWnd()
        {
            return IFCPaletteShown ? new IntPtr(0x102) : IntPtr.Zero;
        }
    }
}

namespace EvnoTec.ZwCAD.Internal.Windows
{
    public static class QuickAccessToolbarService
    {
        public static List<string> WorkspaceList;

        public static void SetWorkspaceList(List<string> workspaceNames)
        {
            WorkspaceList = workspaceNames;
        }
    }
}

namespace EvnoTec.ZwCAD.ViewModel.DocumentSwitch
{
    public static class DocumentSwitchServices
    {
        public static Dictionary<IntPtr, FloatingFrameHeadCtrl> FloatingFrameHeaders = new Dictionary<IntPtr, FloatingFrameHeadCtrl>();
        public static bool FileTabEnabled;
        public static bool SwitchControlPlaced;
        public static bool SwitchControlFloating;

        public static void CreateFileTabsInFloatingFrame(IntPtr hWnd)
        {
            FloatingFrameHeaders[hWnd] = new FloatingFrameHeadCtrl();
        }

        public static FloatingFrameHeadCtrl getFloatingFrameHeader(IntPtr hWnd)
        {
            FloatingFrameHeadCtrl pHead;
            FloatingFrameHeaders.TryGetValue(hWnd, out pHead);
            return pHead;
        }

        public static void FloatingFrameClosed(IntPtr hWnd)
        {
            FloatingFrameHeaders.Remove(hWnd);
        }

        public static void PlaceDocumentSwitchControl(bool bFloating)
        {
            SwitchControlPlaced = true;
            SwitchControlFloating = bFloating;
        }

        public static bool GetIsMorePopupOpen(IntPtr hWnd)
        {
            FloatingFrameHeadCtrl pHead = getFloatingFrameHeader(hWnd);
            return null != pHead && pHead.MorePopupOpen;
        }

        public static void EnableFileTab(bool bEnable)
        {
            FileTabEnabled = bEnable;
        }
    }

    public static class FloatingFrameDragDropManager
    {
        public static IntPtr DraggedFrame;
        public static IntPtr MaskWindowBackground;

        public static bool DraggingFloatingFrame(IntPtr pDocWindow, IntPtr hWnd)
        {
            DraggedFrame = hWnd;
            return true;
        }

        public static bool ExitDraggingFloatingFrame()
        {
            bool bWasDragging = IntPtr.Zero != DraggedFrame;
            DraggedFrame = IntPtr.Zero;
            return bWasDragging;
        }

        public static void ResetMaskWindowBackground(IntPtr hBitmap)
        {
            MaskWindowBackground = hBitmap;
        }
    }
}

namespace ZwGeoCmdsUI
{
    public static class Commands
    {
        public static void MapCatalogue()
        {
            Utility.ZwGeoServices.MapCatalogueShown = true;
        }

        public static void MapCatalogueClose()
        {
            Utility.ZwGeoServices.MapCatalogueShown = false;
        }

        public static void MapContents()
        {
            Utility.ZwGeoServices.MapContentsShown = true;
        }

        public static void MapContentsClose()
        {
            Utility.ZwGeoServices.MapContentsShown = false;
        }
    }
}

namespace ZwGeoCmdsUI.Utility
{
    public static class ZwGeoServices
    {
        public static bool MapCatalogueShown;
        public static bool MapContentsShown;

        public static IntPtr GetMapCataloguePaletteSetWnd()
        {
            return MapCatalogueShown ? new IntPtr(0x103) : IntPtr.Zero;
        }

        public static IntPtr GetMapContentsPaletteSetWnd()
        {
            return MapContentsShown ? new IntPtr(0x104) : IntPtr.Zero;
        }
    }
}

namespace ZwDimOrdinate
{
    public class Commands
    {
        public static int RunCount;

        public void EXDIMORDINATE()
        {
            RunCount++;
        }
    }
}
