// Stand-in for the ZwCAD program's native types that the module sees through pointers: Windows and MFC handles,
// the C++ library's std::wstring and std::list, and the classic user interface's ZuIp and ZcadClassicCUI types.
// Opaque ones keep the decompiled form; the others hold just what the module reads and writes.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Mimics native Windows, MFC, C++ library and classic-UI types as blittable structs, either empty
/// with a fixed size or holding only raw fields.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
public struct HWND__
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
public struct HBITMAP__
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
public struct ZcApDocWindow
{
}

[StructLayout(LayoutKind.Sequential)]
public unsafe struct CFrameWnd
{
    public HWND__* m_hWnd;
}

namespace std
{
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct wstring
    {
        private char* m_pChars;

        public wstring(string s)
        {
            m_pChars = (char*)Marshal.StringToHGlobalUni(s).ToPointer();
        }

        /// <summary>
        /// A default-constructed wstring here gives a null pointer, unlike std::wstring, whose
        /// c_str() always points at a terminated string.
        /// </summary>
        public char* c_str()
        {
            return m_pChars;
        }
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct list<T> where T : unmanaged
    {
        private T* m_pItems;
        private uint m_iSize;

        /// <summary>
        /// Unlike std::list, a linked list without indexing, this stub reallocates one contiguous
        /// unmanaged block on every push_back.
        /// </summary>
        public void push_back(T item)
        {
            IntPtr pNew = new IntPtr(sizeof(T) * (m_iSize + 1));
            m_pItems = (T*)(null == m_pItems ? Marshal.AllocHGlobal(pNew) : Marshal.ReAllocHGlobal(new IntPtr(m_pItems), pNew)).ToPointer();
            m_pItems[m_iSize++] = item;
        }

        public uint size()
        {
            return m_iSize;
        }

        public T this[uint i]
        {
            get
            {
                return m_pItems[i];
            }
        }
    }
}

namespace ZuIp
{
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    public struct IZcadCuiManager
    {
    }

    public enum eCuixDbReadHint
    {
        eReadPopMenu,
        eReadToolbar,
        eReadImageMenu,
        eReadAccelerator,
        eReadMouseButton
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct ZcadMacro
    {
        public std.wstring name;
        public std.wstring command;
        public std.wstring alias;
    }
}

namespace ZcadClassicCUI
{
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    public struct IZcadClassicInterOpMenuItem
    {
    }

    // the classic UI's toolbar: workspace and toolbar names in, placement out
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct IZcadClassicMenuItem
    {
        public char* pWorkspaceName;
        public char* pToolbarName;
        public eClassicUiOrient orient;
        public int x;
        public int y;
        public int rows;
        public bool shown;
    }

    public enum eClassicUiOrient
    {
        etoNone,
        etoUnLeftAlign,
        etoUnRightAlign,
        etoUnTopAlign,
        etoUnBottomAlign,
        etoUnFloating
    }

    public enum eClassicUiControl
    {
        etoNone,
        etoEdit,
        etoListBox,
        etoCombo,
        etoGroupBox,
        etoLabel,
        etoImage,
        etoButton,
        etoCheckBox,
        etoRadioButtons,
        etoSliderBar,
        etoTreeView,
        etoDateTime,
        etoDynamicLabel,
        etoInfoButton,
        etoGroup,
        etoSpinner,
        etoSeperator,
        etoLink,
        etoPlainLabel,
        etoLsit,
        etoAngle
    }
}
