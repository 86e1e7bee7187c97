/*
 * Holds the data classes that the engine passes with its notifications, which ListLabel casts
 * according to the message and wraps in event args. They are classes with sequential layout and no
 * methods, so field order is the layout the native side expects. Some of them carry answers back,
 * because the callback writes handler results into their fields, as it does for the text and value
 * of LlNotify. RECT converts between this edge-based form and System.Drawing rectangles.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

/*
//****************************************************************

	Data of the engine's notification callbacks, wrapped by the event args

//*****************************************************************
*/

namespace evrilix.ListLabel9
{
    /// <summary>
    /// A rectangle of the callback data, in device units.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        /// <summary>
        /// The four edges are laid out in the order left, top, right and bottom, as in a Win32
        /// RECT; right and bottom are the outer edges, not a width and height.
        /// </summary>
        public int left;
        public int top;
        public int right;
        public int bottom;

        /// <summary>
        /// Stores edges, not a size: Rectangle(10, 20, 30, 40) becomes left 10, top 20, right 40
        /// and bottom 60.
        /// </summary>
        public RECT(Rectangle r)
        {
            left = r.Left;
            top = r.Top;
            right = r.Right;
            bottom = r.Bottom;
        }

        /// <summary>
        /// FromLTRB gives back the width and height as right minus left and bottom minus top, so a
        /// round trip through RECT keeps the rectangle unchanged.
        /// </summary>
        public static explicit operator Rectangle(RECT r)
        {
            return Rectangle.FromLTRB(r.left, r.top, r.right, r.bottom);
        }
    }

    [StructLayout(LayoutKind.Sequential, CharSet = AnsiUnicode.charset)]
    public class LlDrawUserObj
    {
        public string pszName;
        public string pszContents;
        public string pszParameters;
        public IntPtr hPaintDC;
        public RECT rcPaint;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = AnsiUnicode.charset)]
    public class LlEditUserObj
    {
        public string pszName;
        public string pszParameters;
        public IntPtr hWnd;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = AnsiUnicode.charset)]
    public class LlExtFct
    {
        public string pszContents;
        public bool bEvaluate;
        public string szNewValue;
        public bool bError;
        public string szError;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = AnsiUnicode.charset)]
    public class LlPrinter
    {
        public bool bFirst;
        public bool bPhysPage;
        public int nCmd;
        public IntPtr hWnd;
        public int hDC;
        public short nOrientation;
        public int nPaperFormat;
        public int xPaperSize;
        public int yPaperSize;
        public int nUniqueNumber;
        public int nUniqueNumberCompare;
        public string pszBuffer;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = AnsiUnicode.charset)]
    public class LlMeterInfo
    {
        public IntPtr hWnd;
        public int nJob;
        public int nCurrent;
        public int nTotal;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = AnsiUnicode.charset)]
    public class LlTableLine
    {
        public IntPtr hPaintDC;
        public RECT rcPaint;
        public int nType;
        public int nPageLine;
        public int nLine;
        public bool bZebra;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = AnsiUnicode.charset)]
    public class LlTableField
    {
        public IntPtr hPaintDC;
        public RECT rcPaint;
        public RECT rcSpacing;
        public int nType;
        public int nLineDef;
        public int nIndex;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = AnsiUnicode.charset)]
    public class LlProjectStruct
    {
        public IntPtr hPaintDC;
        public RECT rcPaint;
        public bool bPreDraw;
        public bool bDesignerPreview;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = AnsiUnicode.charset)]
    public class LlPage
    {
        public IntPtr hPaintDC;
        public bool bPreDraw;
        public bool bDesignerPreview;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = AnsiUnicode.charset)]
    public class LlObject
    {
        public IntPtr hPaintDC;
        public RECT rcPaint;
        public int nType;
        public string pszName;
        public bool bPreDraw;
    }

    /// <summary>
    /// A call of a designer function: its arguments, and the answer of the host.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = AnsiUnicode.charset)]
    public class LlDesignerFunctionCall
    {
        public string pszName;
        /// <summary>
        /// The notification callback passes these boxed arguments and the result to the
        /// CheckFunctionSyntax and EvaluateFunction event args of the function found by pszName.
        /// </summary>
        public object[] pvParameters;
        public object pvResult;
        public string szError;
    }

    /// <summary>
    /// A designer object of the project: its state, and where it is drawn.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = AnsiUnicode.charset)]
    public class LlDesignerObj
    {
        public string pszName;
        /// <summary>
        /// The project stores this text as the object's state between the create, edit and draw
        /// notifications.
        /// </summary>
        public string pszState;
        public int nUpdateView;
        public IntPtr hWnd;
        public IntPtr hPaintDC;
        public RECT rcPaint;
        public bool bDesignerPreview;
    }

    /// <summary>
    /// Data of the notifications whose event args take plain values (menus, help, viewer buttons,
    /// help texts and expression errors); the answer comes back in nValue or pszText.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = AnsiUnicode.charset)]
    public class LlNotify
    {
        public IntPtr hWnd;
        public IntPtr hMenu;
        public int nId;
        /// <summary>
        /// ListLabel writes handler answers back into this field or into pszText: the button state
        /// for ViewerButtonState, and the help text for VariableHelpText.
        /// </summary>
        public int nValue;
        public string pszText;
    }
}
