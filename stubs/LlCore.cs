// Stand-in for the report engine, on Windows a native library with a designer window, a renderer
// and a preview viewer. This managed class has no windows: its designer, print and viewer runs go
// through their steps without a person and call the component back through one notification
// callback, as the real engine does. Projects are kept in its own plain text format, one object a
// line: kind, name and contents, separated by tabs. Printed pages are GDI+ bitmaps, written as PNG
// files beside the project.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace evrilix.ListLabel9
{
    /// <summary>
    /// The notifications of the engine; each carries its callback data object.
    /// </summary>
    internal enum LlMessage
    {
        DrawUserObject, EditUserObject, Evaluate, ExpressionError, DrawProject, DrawPage, DrawObject,
        DrawTableLine, DrawTableField, InfoMeter, HostPrinter, ChangeDCPropertiesCreate,
        ChangeDCPropertiesDoc, ChangeDCPropertiesPage, EnableMenu, ModifyMenu, SelectMenu, ShowHelp,
        VariableHelpText, ViewerButtonState, ViewerButtonClicked, CheckFunctionSyntax,
        EvaluateFunction, CreateDesignerObject, EditDesignerObject, DrawDesignerObject
    }

    internal delegate int LlNotificationCallback(LlMessage message, object data);

    internal class LlCore
    {
        public const int LL_OK = 0;
        public const int LL_WRN_PAGE_FULL = 1;
        public const int LL_ERR_USER_ABORTED = -1;
        public const int LL_ERR_NO_PROJECT = -2;
        public const int LL_ERR_NO_JOB = -3;

        private const int PixelsPerInch = 100;
        private const int Margin = 40;
        private const int LineHeight = 20;
        private const int BoxHeight = 60;
        private const int LabelHeight = 200;

        // handles of the stand-in's designer and viewer "windows" and of the designer's menu
        private static readonly IntPtr DesignerWindow = (IntPtr)0x1001;
        private static readonly IntPtr ViewerWindow = (IntPtr)0x1002;
        private static readonly IntPtr DesignerMenu = (IntPtr)0x1003;
        private static readonly string[] ViewerButtons = { "Print", "Save as", "Send to", "Zoom" };

        private class Definition
        {
            public string Name;
            public string Value;
            public LlFieldType Type;
        }

        private class ExpressionError : Exception
        {
            public ExpressionError(string message) : base(message) {}
        }

        private LlNotificationCallback m_Callback;
        private ArrayList m_Variables = new ArrayList();
        private ArrayList m_Fields = new ArrayList();
        private Hashtable m_Functions = new Hashtable();
        private ArrayList m_DesignerObjects = new ArrayList();
        private ArrayList m_Project = new ArrayList();
        private LlProject m_Type;
        private string m_File;

        // what the designer and viewer did themselves, where their windows would show it
        internal ArrayList Log = new ArrayList();
        internal Hashtable HelpTexts = new Hashtable();
        internal Hashtable ViewerButtonStates = new Hashtable();
        internal string[] PageFiles = new string[0];

        // print job and page state
        private LlPrinter m_Printer;
        private ArrayList m_Pages = new ArrayList();
        private Bitmap m_Bitmap;
        private Graphics m_Graphics;
        private Graphics m_Page;
        private IntPtr m_hDC;
        private Font m_Font = new Font(FontFamily.GenericSansSerif, 9);
        private bool m_PageBegun;
        private bool m_PageFull;
        private bool m_TableHidden;
        private int m_Y;
        private int m_PageLine;
        private int m_Line;
        private int m_Label;
        private bool m_Preview;
        private bool m_Check;

        public void LlSetNotificationCallback(LlNotificationCallback callback)
        {
            m_Callback = callback;
        }

        private int Notify(LlMessage message, object data)
        {
            return m_Callback == null ? 0 : m_Callback(message, data);
        }

        #region Variables and fields

        public void LlDefineVariableStart()
        {
            m_Variables.Clear();
        }

        public void LlDefineVariable(string name, string value)
        {
            Define(m_Variables, name, value, LlFieldType.Text);
        }

        public void LlDefineVariableExt(string name, string value, LlFieldType type)
        {
            Define(m_Variables, name, value, type);
        }

        /// <summary>
        /// The stub keeps only the handle's number as text, so the picture or object behind it is
        /// never drawn; a text object naming this variable shows that number instead, whereas the
        /// real engine draws what the handle refers to.
        /// </summary>
        public void LlDefineVariableExtHandle(string name, IntPtr handle, LlFieldType type)
        {
            Define(m_Variables, name, handle.ToString(), type);
        }

        public void LlDefineFieldStart()
        {
            m_Fields.Clear();
        }

        public void LlDefineField(string name, string value)
        {
            Define(m_Fields, name, value, LlFieldType.Text);
        }

        public void LlDefineFieldExt(string name, string value, LlFieldType type)
        {
            Define(m_Fields, name, value, type);
        }

        public void LlDefineFieldExtHandle(string name, IntPtr handle, LlFieldType type)
        {
            Define(m_Fields, name, handle.ToString(), type);
        }

        private static void Define(ArrayList list, string name, string value, LlFieldType type)
        {
            Definition d = Find(list, name);
            if (d == null)
            {
                d = new Definition();
                d.Name = name;
                list.Add(d);
            }
            d.Value = value;
            d.Type = type;
        }

        private static Definition Find(ArrayList list, string name)
        {
            foreach (Definition d in list)
            {
                if (d.Name == name)
                    return d;
            }
            return null;
        }

        internal LlFieldType GetVariableType(string name)
        {
            Definition d = Find(m_Variables, name);
            return d == null ? 0 : d.Type;
        }

        public bool LlPrintIsVariableUsed(string name)
        {
            return IsUsed(name);
        }

        public bool LlPrintIsFieldUsed(string name)
        {
            return IsUsed(name);
        }

        private bool IsUsed(string name)
        {
            foreach (string[] o in m_Project)
            {
                if (o[0] == "UserObject" && o[1] == name)
                    return true;
                if (o[0] == "Text" || o[0] == "Table")
                {
                    for (int i = 2; i < o.Length; i++)
                    {
                        string names = Regex.Replace(o[i], "\"[^\"]*\"", "");
                        foreach (Match m in Regex.Matches(names, @"[A-Za-z_][\w.]*(?![\w.]|\s*\()"))
                        {
                            if (m.Value == name)
                                return true;
                        }
                    }
                }
            }
            return false;
        }

        #endregion

        #region Designer functions and objects

        public void LlDesignerRemoveExtensions()
        {
            m_Functions.Clear();
            m_DesignerObjects.Clear();
        }

        public void LlDesignerAddFunction(string name, LlParamType[] parameterTypes)
        {
            m_Functions[name] = parameterTypes;
        }

        public void LlDesignerAddObject(string name)
        {
            m_DesignerObjects.Add(name);
        }

        #endregion

        #region Expressions

        /// <summary>
        /// Evaluates an expression for display. An error is reported through ExpressionError and
        /// shows as empty text.
        /// </summary>
        private string EvaluateText(string expression)
        {
            try
            {
                int pos = 0;
                object value = Evaluate(expression, ref pos);
                SkipBlanks(expression, ref pos);
                if (pos < expression.Length)
                    throw new ExpressionError("Unexpected '" + expression.Substring(pos) + "' in " + expression);
                return ElementBaseCollection.ToText(value);
            }
            catch (ExpressionError ex)
            {
                LlNotify n = new LlNotify();
                n.pszText = ex.Message;
                Notify(LlMessage.ExpressionError, n);
                return "";
            }
        }

        // term: "quoted text" | number | name | name(expression, ...)
        private object Evaluate(string s, ref int pos)
        {
            SkipBlanks(s, ref pos);
            if (pos < s.Length && s[pos] == '"')
            {
                int end = s.IndexOf('"', pos + 1);
                if (end < 0)
                    throw new ExpressionError("Missing closing quote in " + s);
                string text = s.Substring(pos + 1, end - pos - 1);
                pos = end + 1;
                return text;
            }
            Match m = Regex.Match(s.Substring(pos), @"^(\d+(\.\d+)?|[A-Za-z_][\w.]*)");
            if (!m.Success)
                throw new ExpressionError("Expression expected at '" + s.Substring(pos) + "' in " + s);
            pos += m.Length;
            if (char.IsDigit(m.Value[0]))
                return double.Parse(m.Value, CultureInfo.InvariantCulture);
            SkipBlanks(s, ref pos);
            if (pos < s.Length && s[pos] == '(')
            {
                pos++;
                ArrayList args = new ArrayList();
                SkipBlanks(s, ref pos);
                bool more = pos < s.Length && s[pos] != ')';
                while (more)
                {
                    args.Add(Evaluate(s, ref pos));
                    SkipBlanks(s, ref pos);
                    more = pos < s.Length && s[pos] == ',';
                    if (more)
                        pos++;
                }
                if (pos >= s.Length || s[pos] != ')')
                    throw new ExpressionError("Missing ')' in " + s);
                pos++;
                return Call(m.Value, args.ToArray());
            }
            Definition d = Find(m_Fields, m.Value);
            if (d == null)
                d = Find(m_Variables, m.Value);
            if (d == null)
                throw new ExpressionError("Unknown variable or field '" + m.Value + "'");
            return d.Value;
        }

        private static void SkipBlanks(string s, ref int pos)
        {
            while (pos < s.Length && char.IsWhiteSpace(s[pos]))
                pos++;
        }

        /// <summary>
        /// Evaluate(text) hands the text to the host; other calls go to the registered designer
        /// functions, checked in the designer run and evaluated when drawn.
        /// </summary>
        private object Call(string name, object[] args)
        {
            if (name == "Evaluate" && args.Length == 1)
            {
                if (m_Check)
                    return "";
                LlExtFct f = new LlExtFct();
                f.pszContents = ElementBaseCollection.ToText(args[0]);
                f.bEvaluate = !m_Preview;
                Notify(LlMessage.Evaluate, f);
                if (f.bError)
                    throw new ExpressionError(f.szError);
                return f.szNewValue;
            }
            LlParamType[] types = (LlParamType[])m_Functions[name];
            if (types == null)
                throw new ExpressionError("Unknown function '" + name + "'");
            if (types.Length != args.Length)
                throw new ExpressionError(name + " takes " + types.Length + " parameters, not " + args.Length);
            for (int i = 0; i < args.Length; i++)
            {
                try
                {
                    args[i] = ToParameterType(args[i], types[i]);
                }
                catch (Exception)
                {
                    throw new ExpressionError("Parameter " + (i + 1) + " of " + name + " is not of type " + types[i]);
                }
            }
            LlDesignerFunctionCall call = new LlDesignerFunctionCall();
            call.pszName = name;
            call.pvParameters = args;
            Notify(m_Check ? LlMessage.CheckFunctionSyntax : LlMessage.EvaluateFunction, call);
            if (call.szError != null && call.szError != "")
                throw new ExpressionError(call.szError);
            return call.pvResult;
        }

        private static object ToParameterType(object value, LlParamType type)
        {
            switch (type)
            {
                case LlParamType.Double:
                    return Convert.ToDouble(value, CultureInfo.InvariantCulture);
                case LlParamType.Date:
                    return Convert.ToDateTime(value, CultureInfo.InvariantCulture);
                case LlParamType.Bool:
                    return Convert.ToBoolean(value, CultureInfo.InvariantCulture);
                default:
                    return ElementBaseCollection.ToText(value);
            }
        }

        #endregion

        #region Project file

        private void LoadProject(string file)
        {
            m_Project = new ArrayList();
            if (!File.Exists(file))
                return;
            foreach (string line in File.ReadAllLines(file))
            {
                if (line != "")
                    m_Project.Add(line.Split('\t'));
            }
        }

        private void SaveProject()
        {
            string[] lines = new string[m_Project.Count];
            for (int i = 0; i < lines.Length; i++)
                lines[i] = String.Join("\t", (string[])m_Project[i]);
            File.WriteAllLines(m_File, lines);
        }

        private string[] FindObject(string kind, string name)
        {
            foreach (string[] o in m_Project)
            {
                if (o[0] == kind && (name == null || o[1] == name))
                    return o;
            }
            return null;
        }

        private void AddColumn(string field)
        {
            string[] table = FindObject("Table", null);
            if (table == null)
            {
                m_Project.Add(new string[] { "Table", "Table", field });
                return;
            }
            if (Array.IndexOf(table, field, 2) < 0)
            {
                string[] wider = new string[table.Length + 1];
                table.CopyTo(wider, 0);
                wider[table.Length] = field;
                m_Project[m_Project.IndexOf(table)] = wider;
            }
        }

        private void Place(Definition d)
        {
            bool userObject = d.Type == LlFieldType.Drawing_UserObject || d.Type == LlFieldType.Drawing_UserObject_Dialog;
            string kind = userObject ? "UserObject" : "Text";
            if (FindObject(kind, d.Name) == null)
                m_Project.Add(new string[] { kind, d.Name, userObject ? "" : d.Name });
        }

        #endregion

        #region Designer run

        /// <summary>
        /// The designer run: an empty file name stands for a cancelled file choice.
        /// </summary>
        public int LlDefineLayout(LlProject type, string file)
        {
            if (file == null || file == "")
                return LL_ERR_USER_ABORTED;
            m_Type = type;
            m_File = file;
            LoadProject(file);

            LlNotify menu = new LlNotify();
            menu.hWnd = DesignerWindow;
            menu.hMenu = DesignerMenu;
            Notify(LlMessage.EnableMenu, menu);
            Notify(LlMessage.ModifyMenu, menu);

            foreach (Definition d in m_Variables)
            {
                LlNotify help = new LlNotify();
                help.pszText = d.Name;
                Notify(LlMessage.VariableHelpText, help);
                HelpTexts[d.Name] = help.pszText;
                Place(d);
            }
            foreach (Definition d in m_Fields)
            {
                if (m_Type == LlProject.List)
                    AddColumn(d.Name);
                else
                    Place(d);
            }
            foreach (string name in m_DesignerObjects)
            {
                if (FindObject("DesignerObject", name) == null)
                {
                    LlDesignerObj created = new LlDesignerObj();
                    created.pszName = name;
                    created.pszState = "";
                    created.hWnd = DesignerWindow;
                    Notify(LlMessage.CreateDesignerObject, created);
                    m_Project.Add(new string[] { "DesignerObject", name, created.pszState });
                }
            }

            foreach (string[] o in m_Project)
            {
                if (o[0] == "UserObject" && GetVariableType(o[1]) == LlFieldType.Drawing_UserObject_Dialog)
                {
                    LlEditUserObj edit = new LlEditUserObj();
                    edit.pszName = o[1];
                    edit.pszParameters = o[2];
                    edit.hWnd = DesignerWindow;
                    Notify(LlMessage.EditUserObject, edit);
                    o[2] = edit.pszParameters;
                }
                else if (o[0] == "DesignerObject" && m_DesignerObjects.Contains(o[1]))
                {
                    LlDesignerObj edit = new LlDesignerObj();
                    edit.pszName = o[1];
                    edit.pszState = o[2];
                    edit.hWnd = DesignerWindow;
                    Notify(LlMessage.EditDesignerObject, edit);
                    o[2] = edit.pszState;
                    Log.Add("Updated view: " + (DesignerObjectUpdateView)edit.nUpdateView);
                }
                else if (o[0] == "Text" || o[0] == "Table")
                {
                    m_Check = true;
                    for (int i = 2; i < o.Length; i++)
                        EvaluateText(o[i]);
                    m_Check = false;
                }
            }

            LlNotify showHelp = new LlNotify();
            showHelp.hWnd = DesignerWindow;
            showHelp.nValue = (int)LlHelpType.Context;
            showHelp.nId = 1;
            if (Notify(LlMessage.ShowHelp, showHelp) == 0)
                Log.Add("Help shown: context " + showHelp.nId);
            menu.nId = 1;
            if (Notify(LlMessage.SelectMenu, menu) == 0)
                Log.Add("Menu item done: " + menu.nId);

            DrawPreviewPage();
            SaveProject();
            return LL_OK;
        }

        private void DrawPreviewPage()
        {
            m_Preview = true;
            m_Printer = NewPrinter();
            NewPage(false);
            if (m_Type == LlProject.List)
                LlPrintFields();
            else
                PrintLabel();
            if (m_Bitmap != null)
                EndPage();
            m_Preview = false;
            m_Printer = null;
        }

        #endregion

        #region Print run

        /// <summary>
        /// The stub starts every job and designer preview from these fixed paper values, whatever
        /// printer the host has set up, whereas the real engine takes them from the printer chosen
        /// for the project; a HostPrinter or ChangeDCProperties handler can still change them
        /// before NewPage sizes the page bitmap from them.
        /// </summary>
        private static LlPrinter NewPrinter()
        {
            LlPrinter printer = new LlPrinter();
            printer.bFirst = true;
            printer.bPhysPage = true;
            printer.nOrientation = 1;
            printer.nPaperFormat = 9;
            printer.xPaperSize = 8268;
            printer.yPaperSize = 11693;
            return printer;
        }

        public int LlPrintStart(LlProject type, string file)
        {
            if (file == null || !File.Exists(file))
                return LL_ERR_NO_PROJECT;
            m_Type = type;
            m_File = file;
            LoadProject(file);
            m_Printer = NewPrinter();
            Notify(LlMessage.HostPrinter, m_Printer);
            m_Pages = new ArrayList();
            m_Line = 0;
            NewPage(true);
            return LL_OK;
        }

        /// <summary>
        /// Lists: ends a full page and starts the next. Labels and cards: prints one label, or
        /// answers page full when the page has no room left.
        /// </summary>
        public int LlPrint()
        {
            if (m_Printer == null)
                return LL_ERR_NO_JOB;
            if (m_Type != LlProject.List)
                return PrintLabel();
            if (m_PageFull)
            {
                EndPage();
                m_PageFull = false;
            }
            EnsurePage();
            return LL_OK;
        }

        /// <summary>
        /// Prints one table line, or answers page full when the page has no room left.
        /// </summary>
        public int LlPrintFields()
        {
            if (m_Printer == null)
                return LL_ERR_NO_JOB;
            EnsurePage();
            if (m_Y + LineHeight > m_Bitmap.Height - Margin)
            {
                m_PageFull = true;
                return LL_WRN_PAGE_FULL;
            }
            PrintTableLine(LlTableLineType.Body);
            return LL_OK;
        }

        public void LlPrintSetProgress(int percent)
        {
            LlMeterInfo meter = new LlMeterInfo();
            meter.nJob = (int)LlMeterJob.Print;
            meter.nCurrent = percent;
            meter.nTotal = 100;
            Notify(LlMessage.InfoMeter, meter);
        }

        /// <summary>
        /// Ends the job and writes its pages as PNG files beside the project.
        /// </summary>
        public int LlPrintEnd()
        {
            if (m_Printer == null)
                return LL_ERR_NO_JOB;
            if (m_Bitmap != null)
                EndPage();
            PageFiles = new string[m_Pages.Count];
            string basePath = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(m_File)), Path.GetFileNameWithoutExtension(m_File));
            for (int i = 0; i < m_Pages.Count; i++)
            {
                PageFiles[i] = basePath + "." + (i + 1) + ".png";
                using (Bitmap page = (Bitmap)m_Pages[i])
                    page.Save(PageFiles[i], ImageFormat.Png);
            }
            m_Pages = new ArrayList();
            m_Printer = null;
            return LL_OK;
        }

        private void NewPage(bool first)
        {
            int width = m_Printer.xPaperSize * PixelsPerInch / 1000;
            int height = m_Printer.yPaperSize * PixelsPerInch / 1000;
            if ((m_Printer.nOrientation == 2) != (width > height))
            {
                int swap = width;
                width = height;
                height = swap;
            }
            m_Bitmap = new Bitmap(width, height);
            m_Graphics = Graphics.FromImage(m_Bitmap);
            m_Graphics.Clear(Color.White);
            m_hDC = m_Graphics.GetHdc();
            m_Page = Graphics.FromHdc(m_hDC);
            m_PageBegun = false;
            m_TableHidden = false;
            m_Y = Margin;
            m_PageLine = 0;
            m_Label = 0;
            if (m_Preview)
                return;
            m_Pages.Add(m_Bitmap);
            m_Printer.hDC = unchecked((int)m_hDC.ToInt64());
            if (first)
            {
                Notify(LlMessage.ChangeDCPropertiesCreate, m_Printer);
                Notify(LlMessage.ChangeDCPropertiesDoc, m_Printer);
            }
            Notify(LlMessage.ChangeDCPropertiesPage, m_Printer);
            m_Printer.bFirst = false;
        }

        private void EnsurePage()
        {
            if (m_Bitmap == null)
                NewPage(false);
            if (!m_PageBegun)
                BeginPage();
        }

        private Rectangle PageArea
        {
            get { return new Rectangle(Margin, Margin, m_Bitmap.Width - 2 * Margin, m_Bitmap.Height - 2 * Margin); }
        }

        private void DrawFrame(bool before)
        {
            LlPage page = new LlPage();
            page.hPaintDC = m_hDC;
            page.bPreDraw = before;
            page.bDesignerPreview = m_Preview;
            LlProjectStruct project = new LlProjectStruct();
            project.hPaintDC = m_hDC;
            project.rcPaint = new RECT(PageArea);
            project.bPreDraw = before;
            project.bDesignerPreview = m_Preview;
            if (before)
            {
                Notify(LlMessage.DrawPage, page);
                Notify(LlMessage.DrawProject, project);
            }
            else
            {
                Notify(LlMessage.DrawProject, project);
                Notify(LlMessage.DrawPage, page);
            }
        }

        /// <summary>
        /// Draws what a page starts with: for lists the objects above the table and the table's
        /// header line.
        /// </summary>
        private void BeginPage()
        {
            m_PageBegun = true;
            DrawFrame(true);
            if (m_Type != LlProject.List)
                return;
            m_Y = DrawObjects(PageArea);
            string[] table = FindObject("Table", null);
            if (table != null)
            {
                Rectangle r = PageArea;
                r.Height -= m_Y - r.Top;
                r.Y = m_Y;
                m_TableHidden = !DrawObject(table, r, true);
                PrintTableLine(LlTableLineType.Header);
            }
        }

        private void EndPage()
        {
            if (!m_PageBegun)
                BeginPage();
            string[] table = FindObject("Table", null);
            if (m_Type == LlProject.List && table != null && !m_TableHidden)
            {
                Rectangle r = PageArea;
                r.Height = m_Y - r.Top;
                DrawObject(table, r, false);
            }
            DrawFrame(false);
            m_Page.Dispose();
            m_Graphics.ReleaseHdc(m_hDC);
            m_Graphics.Dispose();
            if (m_Preview)
                m_Bitmap.Dispose();
            m_Bitmap = null;
        }

        private int DrawObjects(Rectangle area)
        {
            int y = area.Top;
            foreach (string[] o in m_Project)
            {
                if (o[0] == "Table")
                    continue;
                int height = o[0] == "Text" ? LineHeight : BoxHeight;
                Rectangle r = new Rectangle(area.Left, y, area.Width, height);
                if (DrawObject(o, r, true))
                {
                    DrawContents(o, r);
                    DrawObject(o, r, false);
                }
                y += height;
            }
            return y;
        }

        /// <summary>
        /// Reports an object before or after it is drawn; false when the host hides it.
        /// </summary>
        private bool DrawObject(string[] o, Rectangle r, bool before)
        {
            LlObject obj = new LlObject();
            obj.hPaintDC = m_hDC;
            obj.rcPaint = new RECT(r);
            obj.nType = (int)Enum.Parse(typeof(LlObjectType), o[0]);
            obj.pszName = o[1];
            obj.bPreDraw = before;
            return Notify(LlMessage.DrawObject, obj) == 0;
        }

        private void DrawContents(string[] o, Rectangle r)
        {
            if (o[0] == "Text")
            {
                m_Page.DrawString(EvaluateText(o[2]), m_Font, Brushes.Black, r);
            }
            else if (o[0] == "UserObject")
            {
                LlDrawUserObj user = new LlDrawUserObj();
                user.pszName = o[1];
                user.pszParameters = o[2];
                Definition d = Find(m_Variables, o[1]);
                user.pszContents = d == null ? "" : d.Value;
                user.hPaintDC = m_hDC;
                user.rcPaint = new RECT(r);
                Notify(LlMessage.DrawUserObject, user);
            }
            else if (o[0] == "DesignerObject")
            {
                LlDesignerObj designerObject = new LlDesignerObj();
                designerObject.pszName = o[1];
                designerObject.pszState = o[2];
                designerObject.hPaintDC = m_hDC;
                designerObject.rcPaint = new RECT(r);
                designerObject.bDesignerPreview = m_Preview;
                Notify(LlMessage.DrawDesignerObject, designerObject);
            }
        }

        private void PrintTableLine(LlTableLineType type)
        {
            string[] table = FindObject("Table", null);
            if (table == null)
                return;
            Rectangle r = new Rectangle(Margin, m_Y, PageArea.Width, LineHeight);
            m_Y += LineHeight;
            if (!m_TableHidden)
            {
                LlTableLine line = new LlTableLine();
                line.hPaintDC = m_hDC;
                line.rcPaint = new RECT(r);
                line.nType = (int)type;
                line.nPageLine = m_PageLine;
                line.nLine = m_Line;
                line.bZebra = m_PageLine % 2 == 1;
                Notify(LlMessage.DrawTableLine, line);
                int columns = table.Length - 2;
                for (int i = 0; i < columns; i++)
                {
                    Rectangle cell = new Rectangle(r.Left + i * r.Width / columns, r.Top, r.Width / columns, r.Height);
                    LlTableField field = new LlTableField();
                    field.hPaintDC = m_hDC;
                    field.rcPaint = new RECT(cell);
                    field.rcSpacing = new RECT(Rectangle.Inflate(cell, -2, -2));
                    field.nType = (int)type;
                    field.nIndex = i;
                    Notify(LlMessage.DrawTableField, field);
                    string text = type == LlTableLineType.Header ? table[i + 2] : EvaluateText(table[i + 2]);
                    m_Page.DrawString(text, m_Font, Brushes.Black, (Rectangle)field.rcSpacing);
                }
            }
            if (type == LlTableLineType.Body)
            {
                m_PageLine++;
                m_Line++;
            }
        }

        /// <summary>
        /// Labels fill the page two a row; a page without room ends and answers page full.
        /// </summary>
        private int PrintLabel()
        {
            EnsurePage();
            Rectangle area = PageArea;
            int perPage = 2 * (area.Height / LabelHeight);
            if (m_Label >= perPage)
            {
                EndPage();
                return LL_WRN_PAGE_FULL;
            }
            Rectangle label = new Rectangle(area.Left + (m_Label % 2) * area.Width / 2, area.Top + (m_Label / 2) * LabelHeight, area.Width / 2, LabelHeight);
            m_Page.DrawRectangle(Pens.Gray, label);
            DrawObjects(Rectangle.Inflate(label, -5, -5));
            m_Label++;
            return LL_OK;
        }

        #endregion

        #region Viewer run

        /// <summary>
        /// The viewer run over the printed pages: asks the state of each of its buttons and clicks
        /// each enabled one.
        /// </summary>
        public void LlViewerRun()
        {
            for (int id = 1; id <= ViewerButtons.Length; id++)
            {
                LlNotify state = new LlNotify();
                state.hWnd = ViewerWindow;
                state.nId = id;
                state.nValue = (int)LlViewerButtonState.Enabled;
                Notify(LlMessage.ViewerButtonState, state);
                ViewerButtonStates[id] = (LlViewerButtonState)state.nValue;
            }
            for (int id = 1; id <= ViewerButtons.Length; id++)
            {
                if ((LlViewerButtonState)ViewerButtonStates[id] != LlViewerButtonState.Enabled)
                    continue;
                LlNotify click = new LlNotify();
                click.hWnd = ViewerWindow;
                click.nId = id;
                if (Notify(LlMessage.ViewerButtonClicked, click) == 0)
                    Log.Add("Viewer button done: " + ViewerButtons[id - 1]);
            }
        }

        #endregion
    }
}
