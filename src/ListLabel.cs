/*
 * The ListLabel component connects the application's data to a report engine core, whose
 * notification callback it registers once for each instance. Design and AutoDesign define
 * variables and fields, through events or from the first record of DataSource, and then open the
 * designer for AutoProjectType and AutoProjectFile. Print and AutoPrint start a print job, define
 * data and print lines or labels until the data runs out, always end the job, and then show the
 * pages. While any of these calls runs, the engine calls back into OnNotification, which turns
 * each message into an event and returns the handlers' answers. The designer functions, designer
 * objects and user-object handler tables are shared by all runs.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using evrilix.ListLabel9.Design;

namespace evrilix.ListLabel9
{
    /// <summary>
    /// The ListLabel component: the application defines its data as variables and fields, opens
    /// the report designer and prints reports with the report engine.
    /// </summary>
    [Designer(typeof(ListLabelDesigner)), ToolboxItem(true)]
    public class ListLabel : Component
    {
        /// <summary>
        /// There is one engine core for each component; the variable and field collections,
        /// printing and the notification callback all go through this instance.
        /// </summary>
        private LlCore m_Core = new LlCore();
        private VariableCollection m_Variables;
        private FieldCollection m_Fields;
        /// <summary>
        /// OnNotification lowercases the engine's object name before the lookup, so an entry
        /// matches only when it is stored under its lower-case name.
        /// </summary>
        private Hashtable m_UserObjects = new Hashtable();
        /// <summary>
        /// Searched the same way as UserObjects; when no entry matches, the general EditUserObject
        /// event handles the edit.
        /// </summary>
        private Hashtable m_UserObjectsDialogs = new Hashtable();
        private DesignerFunctionCollection m_DesignerFunctions = new DesignerFunctionCollection();
        private DesignerObjectCollection m_DesignerObjects = new DesignerObjectCollection();
        private object m_DataSource;
        private string m_DataMember = string.Empty;
        private LlProject m_AutoProjectType = LlProject.List;
        private string m_AutoProjectFile = string.Empty;
        private Component m_PreviewControl;

        public ListLabel()
        {
            Init();
        }

        public ListLabel(IContainer container)
        {
            container.Add(this);
            Init();
        }

        /// <summary>
        /// Both constructors run this method. The collections need a reference to this component,
        /// so they are created here, and the callback is registered at once so that notifications
        /// can reach the events during any later design or print call.
        /// </summary>
        private void Init()
        {
            m_Variables = new VariableCollection(this);
            m_Fields = new FieldCollection(this);
            m_Core.LlSetNotificationCallback(new LlNotificationCallback(OnNotification));
        }

        #region Properties

        internal LlCore Core
        {
            get { return m_Core; }
        }

        /// <summary>
        /// Draw handlers of user objects, by lower-cased name.
        /// </summary>
        internal Hashtable UserObjects
        {
            get { return m_UserObjects; }
        }

        /// <summary>
        /// Edit handlers of user objects with a dialog, by lower-cased name.
        /// </summary>
        internal Hashtable UserObjectsDialogs
        {
            get { return m_UserObjectsDialogs; }
        }

        [Browsable(false)]
        public VariableCollection Variables
        {
            get { return m_Variables; }
        }

        [Browsable(false)]
        public FieldCollection Fields
        {
            get { return m_Fields; }
        }

        [Category("Designer"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DesignerFunctionCollection DesignerFunctions
        {
            get { return m_DesignerFunctions; }
        }

        [Category("Designer"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DesignerObjectCollection DesignerObjects
        {
            get { return m_DesignerObjects; }
        }

        /// <summary>
        /// The data that AutoDesign and AutoPrint read (see <see cref="LlDataSource"/>).
        /// </summary>
        [Category("Data"), DefaultValue(null), Editor(typeof(DataSourceEditor), typeof(UITypeEditor))]
        public object DataSource
        {
            get { return m_DataSource; }
            set { m_DataSource = value; }
        }

        [Category("Data"), DefaultValue(""), Editor(typeof(DataMemberEditor), typeof(UITypeEditor))]
        public string DataMember
        {
            get { return m_DataMember; }
            set { m_DataMember = value; }
        }

        [Category("Project"), DefaultValue(LlProject.List)]
        public LlProject AutoProjectType
        {
            get { return m_AutoProjectType; }
            set { m_AutoProjectType = value; }
        }

        [Category("Project"), DefaultValue(""), Editor(typeof(DesignerFileEditor), typeof(UITypeEditor))]
        public string AutoProjectFile
        {
            get { return m_AutoProjectFile; }
            set { m_AutoProjectFile = value; }
        }

        /// <summary>
        /// A ListLabelDocument, PrintPreviewControl or PrintPreviewDialog that shows the printed
        /// pages; when unset, the engine's viewer shows them.
        /// </summary>
        [Category("Preview"), DefaultValue(null), Editor(typeof(PreviewControlEditor), typeof(UITypeEditor))]
        public Component PreviewControl
        {
            get { return m_PreviewControl; }
            set { m_PreviewControl = value; }
        }

        #endregion

        #region Events

        public event DefineVariablesHandler DefineVariables;
        public event DefineFieldsHandler DefineFields;
        public event DefinePrintOptionsHandler DefinePrintOptions;
        public event AutoDefineVariableHandler AutoDefineVariable;
        public event AutoDefineFieldHandler AutoDefineField;
        public event AutoDefineNewLineHandler AutoDefineNewLine;
        public event AutoDefineNewPageHandler AutoDefineNewPage;
        public event DrawProjectHandler DrawProject;
        public event DrawPageHandler DrawPage;
        public event DrawObjectHandler DrawObject;
        public event DrawTableLineHandler DrawTableLine;
        public event DrawTableFieldHandler DrawTableField;
        public event DrawUserObjectHandler DrawUserObject;
        public event EditUserObjectHandler EditUserObject;
        public event EvaluateHandler Evaluate;
        public event ExpressionErrorHandler EvaluateError;
        public event InfoMeterHandler InfoMeter;
        public event HostPrinterHandler HostPrinter;
        public event ChangeDCPropertiesCreateHandler ChangeDCPropertiesCreate;
        public event ChangeDCPropertiesDocHandler ChangeDCPropertiesDoc;
        public event ChangeDCPropertiesPageHandler ChangeDCPropertiesPage;
        public event EnableMenuHandler EnableMenu;
        public event ModifyMenuHandler ModifyMenu;
        public event SelectMenuHandler SelectMenu;
        public event ShowHelpHandler ShowHelp;
        public event VariableHelpTextHandler GetVariableHelpText;
        public event ViewerButtonStateHandler ViewerButtonState;
        public event ViewerButtonClickedHandler ViewerButtonClicked;

        #endregion

        #region Design

        public void Design()
        {
            Design(null);
        }

        /// <summary>
        /// Raises DefineVariables and DefineFields in design mode, then opens the designer for
        /// AutoProjectType and AutoProjectFile.
        /// </summary>
        public void Design(object userData)
        {
            // Both events are raised with the design-mode flag set, which is the only difference
            // from the first call in Print; the designer opens even when no handler is attached.
            if (DefineVariables != null)
                DefineVariables(this, new DefineElementsEventArgs(userData, true, 0, false));
            if (DefineFields != null)
                DefineFields(this, new DefineElementsEventArgs(userData, true, 0, false));
            RunDesigner();
        }

        /// <summary>
        /// Defines the first record of DataSource in design mode, then opens the designer.
        /// </summary>
        public void AutoDesign()
        {
            // Only the first record is read. An empty source defines nothing and the designer
            // opens anyway.
            IEnumerator records = new LlDataSource(DataSource, DataMember).GetEnumerator();
            if (records.MoveNext())
            {
                LlDataRecord record = (LlDataRecord)records.Current;
                RaiseAutoDefineNewPage(true);
                RaiseAutoDefineNewLine(true);
                ArrayList children = ChildRecords(record);
                // A list record without child rows becomes fields. A list record with child rows
                // becomes variables, and its first child becomes the fields. In label and card
                // projects, the record is always variables.
                bool asFields = AutoProjectType == LlProject.List && children.Count == 0;
                AutoDefine(record, asFields, true, 0);
                if (children.Count > 0 && AutoProjectType == LlProject.List)
                    AutoDefine((LlDataRecord)children[0], true, true, 0);
            }
            RunDesigner();
        }

        /// <summary>
        /// The entry of the "Start Designer" verb of the Visual Studio designer.
        /// </summary>
        internal void AutoDesignForUIDesignMode()
        {
            AutoDesign();
        }

        /// <summary>
        /// Runs after the data is defined, because the designer is opened with whatever variables
        /// and fields the engine holds at that point; a negative result is turned into an exception
        /// by CheckError.
        /// </summary>
        private void RunDesigner()
        {
            RegisterDesignerExtensions();
            CheckError(m_Core.LlDefineLayout(AutoProjectType, AutoProjectFile), "Design");
        }

        #endregion

        #region Print

        public void Print()
        {
            Print(null);
        }

        /// <summary>
        /// Prints with the data that the DefineVariables and DefineFields handlers define: lists a
        /// line each DefineFields, labels and cards a label each DefineVariables, until a handler
        /// sets IsLastRecord (with no handler, one).
        /// </summary>
        public void Print(object userData)
        {
            // StartPrint runs before the try, so when starting fails the exception leaves without
            // calling LlPrintEnd.
            StartPrint();
            try
            {
                DefineElementsEventArgs e;
                // In a list, the variables are defined once for the whole job, and after that only
                // the fields are defined for each line.
                if (AutoProjectType == LlProject.List && DefineVariables != null)
                    DefineVariables(this, new DefineElementsEventArgs(userData, false, 0, false));
                // The loop runs at least once, and each pass gets new args, so IsLastRecord is
                // false again until a handler sets it. With no handler for the current kind,
                // exactly one line or label is printed.
                do
                {
                    e = new DefineElementsEventArgs(userData, false, 0, false);
                    if (AutoProjectType == LlProject.List)
                    {
                        if (DefineFields != null)
                            DefineFields(this, e);
                        PrintLine(e.ProgressPercent, false);
                    }
                    else
                    {
                        if (DefineVariables != null)
                            DefineVariables(this, e);
                        PrintLabel(e.ProgressPercent, false);
                    }
                }
                while (!e.IsLastRecord && (AutoProjectType == LlProject.List ? DefineFields != null : DefineVariables != null));
            }
            finally
            {
                // The job is ended even when a handler throws or the user aborts; ShowPreview runs
                // only when no exception was thrown.
                m_Core.LlPrintEnd();
            }
            ShowPreview();
        }

        /// <summary>
        /// Prints the records of DataSource: lists a line per record, or the record as variables
        /// and its child rows as lines; labels and cards a label per record.
        /// </summary>
        public void AutoPrint()
        {
            LlDataSource source = new LlDataSource(DataSource, DataMember);
            // Progress is counted only when the underlying source is an ICollection with a count
            // greater than zero; otherwise every record reports 0 percent.
            ICollection collection = source._Source as ICollection;
            int count = 0;
            StartPrint();
            try
            {
                // Raised once before the first record, and again from PrintLine and PrintLabel
                // each time a page fills, so that handlers can redefine the values that change per
                // page.
                RaiseAutoDefineNewPage(false);
                foreach (LlDataRecord record in source)
                {
                    // count++ runs only in the counted branch and is read before it is
                    // incremented: with three records the percentages are 0, 33 and 66, so 100 is
                    // never reported.
                    int percent = collection == null || collection.Count == 0 ? 0 : 100 * count++ / collection.Count;
                    RaiseAutoDefineNewLine(false);
                    ArrayList children = ChildRecords(record);
                    if (AutoProjectType != LlProject.List)
                    {
                        AutoDefine(record, false, false, percent);
                        PrintLabel(percent, true);
                    }
                    else if (children.Count == 0)
                    {
                        AutoDefine(record, true, false, percent);
                        PrintLine(percent, true);
                    }
                    else
                    {
                        // The parent's columns stay defined as variables while each of its child
                        // rows is defined as fields and printed as one line.
                        AutoDefine(record, false, false, percent);
                        foreach (LlDataRecord child in children)
                        {
                            RaiseAutoDefineNewLine(false);
                            AutoDefine(child, true, false, percent);
                            PrintLine(percent, true);
                        }
                    }
                }
            }
            finally
            {
                m_Core.LlPrintEnd();
            }
            ShowPreview();
        }

        /// <summary>
        /// Registers the designer extensions before the job starts, as RunDesigner does, and raises
        /// DefinePrintOptions only after LlPrintStart has succeeded.
        /// </summary>
        private void StartPrint()
        {
            RegisterDesignerExtensions();
            CheckError(m_Core.LlPrintStart(AutoProjectType, AutoProjectFile), "Print");
            if (DefinePrintOptions != null)
                DefinePrintOptions(this, EventArgs.Empty);
        }

        /// <summary>
        /// Prints a table line; when the page is full a new page is started and the line printed
        /// again.
        /// </summary>
        private void PrintLine(int progressPercent, bool auto)
        {
            // LL_WRN_PAGE_FULL means the line did not fit. LlPrint then finishes the page and the
            // same fields are printed again on the next page, which repeats until the line fits.
            // Only the automatic path raises AutoDefineNewPage between the attempts.
            m_Core.LlPrintSetProgress(progressPercent);
            while (m_Core.LlPrintFields() == LlCore.LL_WRN_PAGE_FULL)
            {
                CheckError(m_Core.LlPrint(), "Print");
                if (auto)
                    RaiseAutoDefineNewPage(false);
            }
        }

        private void PrintLabel(int progressPercent, bool auto)
        {
            m_Core.LlPrintSetProgress(progressPercent);
            // Each LlPrint call prints the label; when it reports a full page, it is called again
            // for the next page, and the automatic path raises AutoDefineNewPage first.
            while (m_Core.LlPrint() == LlCore.LL_WRN_PAGE_FULL)
            {
                if (auto)
                    RaiseAutoDefineNewPage(false);
            }
        }

        /// <summary>
        /// Shows the printed pages in PreviewControl, or else in the engine's viewer.
        /// </summary>
        private void ShowPreview()
        {
            // With no PreviewControl the engine's viewer runs. A ListLabelDocument receives the
            // page files directly. For the preview control and preview dialog, a new document is
            // created and attached, and the dialog is shown without blocking.
            if (PreviewControl == null)
            {
                m_Core.LlViewerRun();
                return;
            }
            ListLabelDocument document = PreviewControl as ListLabelDocument;
            if (document == null)
                document = new ListLabelDocument();
            document.Pages = m_Core.PageFiles;
            if (PreviewControl is PrintPreviewControl)
            {
                ((PrintPreviewControl)PreviewControl).Document = document;
            }
            else if (PreviewControl is PrintPreviewDialog)
            {
                ((PrintPreviewDialog)PreviewControl).Document = document;
                ((PrintPreviewDialog)PreviewControl).Show();
            }
        }

        #endregion

        #region Data binding

        /// <summary>
        /// Collects the child rows into a list so that callers can check Count and read the first
        /// child. A null child source gives an empty list.
        /// </summary>
        private static ArrayList ChildRecords(LlDataRecord record)
        {
            ArrayList children = new ArrayList();
            LlDataSource source = record.GetChildRows();
            if (source != null)
            {
                foreach (LlDataRecord child in source)
                    children.Add(child);
            }
            return children;
        }

        /// <summary>
        /// Defines the items of a record, and of its parent rows, under the record's prefix.
        /// </summary>
        private void AutoDefine(LlDataRecord record, bool asFields, bool isDesignMode, int progressPercent)
        {
            // Each item is named by the record's prefix followed by the item name. Only one event
            // is raised, the field event or the variable event, depending on asFields. After the
            // handler runs, the Name and Value held by the args are what gets defined, unless
            // Suppress is set.
            foreach (LlDataItem item in record)
            {
                AutoDefineElementEventArgs e = new AutoDefineElementEventArgs(isDesignMode, record.Prefix + item.Name, item.Value, progressPercent);
                if (asFields && AutoDefineField != null)
                    AutoDefineField(this, e);
                if (!asFields && AutoDefineVariable != null)
                    AutoDefineVariable(this, e);
                if (e.Suppress)
                    continue;
                if (asFields)
                    Fields.Add(e.Name, e.Value);
                else
                    Variables.Add(e.Name, e.Value);
            }
            // Parent rows are defined the same way and with the same asFields value, so their
            // columns are defined next to the record's own, each under its own prefix.
            LlDataSource parents = record.GetParentRows();
            if (parents != null)
            {
                foreach (LlDataRecord parent in parents)
                    AutoDefine(parent, asFields, isDesignMode, progressPercent);
            }
        }

        private void RaiseAutoDefineNewLine(bool isDesignMode)
        {
            if (AutoDefineNewLine != null)
                AutoDefineNewLine(this, new AutoDefineNewLineEventArgs(isDesignMode));
        }

        private void RaiseAutoDefineNewPage(bool isDesignMode)
        {
            if (AutoDefineNewPage != null)
                AutoDefineNewPage(this, new AutoDefineNewPageEventArgs(isDesignMode));
        }

        #endregion

        #region Engine

        /// <summary>
        /// Removing the existing extensions first keeps registrations from adding up over repeated
        /// runs and drops functions or objects that are no longer in the collections.
        /// </summary>
        private void RegisterDesignerExtensions()
        {
            m_Core.LlDesignerRemoveExtensions();
            foreach (DesignerFunction function in m_DesignerFunctions)
                m_Core.LlDesignerAddFunction(function.FunctionName, function.ParameterTypes);
            foreach (DesignerObject designerObject in m_DesignerObjects)
                m_Core.LlDesignerAddObject(designerObject.ObjectName);
        }

        /// <summary>
        /// The user-abort and missing-project codes are checked before the general negative test,
        /// so each one gets its own exception and message. Zero and positive results pass without
        /// an exception.
        /// </summary>
        private static void CheckError(int code, string what)
        {
            if (code == LlCore.LL_ERR_USER_ABORTED)
                throw new LL_User_Aborted_Exception();
            if (code == LlCore.LL_ERR_NO_PROJECT)
                throw new ListLabelException(what + " failed: the project file was not found");
            if (code < 0)
                throw new ListLabelException(what + " failed: error code " + code);
        }

        /// <summary>
        /// The engine's notification callback: raises the event of each notification, and hands
        /// the handlers' answers back in the callback data or the result.
        /// </summary>
        private int OnNotification(LlMessage message, object data)
        {
            // The result is null when the message carries another data class, so notify is read
            // only in the cases whose data is LlNotify.
            LlNotify notify = data as LlNotify;
            switch (message)
            {
                case LlMessage.DrawUserObject:
                {
                    LlDrawUserObj callbackData = (LlDrawUserObj)data;
                    // A handler registered for this object name takes precedence over the general
                    // DrawUserObject event; the args are disposed once the handler returns.
                    DrawUserObjectHandler handler = (DrawUserObjectHandler)m_UserObjects[callbackData.pszName.ToLower()];
                    if (handler == null)
                        handler = DrawUserObject;
                    if (handler != null)
                        using (DrawUserObjectEventArgs e = new DrawUserObjectEventArgs(callbackData))
                            handler(this, e);
                    break;
                }
                case LlMessage.EditUserObject:
                {
                    LlEditUserObj callbackData = (LlEditUserObj)data;
                    EditUserObjectHandler handler = (EditUserObjectHandler)m_UserObjectsDialogs[callbackData.pszName.ToLower()];
                    if (handler == null)
                        handler = EditUserObject;
                    if (handler != null)
                        handler(this, new EditUserObjectEventArgs(callbackData));
                    break;
                }
                case LlMessage.Evaluate:
                    if (Evaluate != null)
                        Evaluate(this, new EvaluateEventArgs((LlExtFct)data));
                    break;
                case LlMessage.ExpressionError:
                    if (EvaluateError != null)
                        EvaluateError(this, new ExpressionErrorEventArgs(notify.pszText));
                    break;
                case LlMessage.DrawProject:
                    if (DrawProject != null)
                        using (DrawProjectEventArgs e = new DrawProjectEventArgs((LlProjectStruct)data))
                            DrawProject(this, e);
                    break;
                case LlMessage.DrawPage:
                    if (DrawPage != null)
                        using (DrawPageEventArgs e = new DrawPageEventArgs((LlPage)data))
                            DrawPage(this, e);
                    break;
                case LlMessage.DrawObject:
                    if (DrawObject != null)
                    {
                        using (DrawObjectEventArgs e = new DrawObjectEventArgs((LlObject)data))
                        {
                            DrawObject(this, e);
                            // Returning 1 tells the engine to hide the object; when no handler is
                            // attached, the method falls through and returns 0.
                            return e.HideObject ? 1 : 0;
                        }
                    }
                    break;
                case LlMessage.DrawTableLine:
                    if (DrawTableLine != null)
                        using (DrawTableLineEventArgs e = new DrawTableLineEventArgs((LlTableLine)data))
                            DrawTableLine(this, e);
                    break;
                case LlMessage.DrawTableField:
                    if (DrawTableField != null)
                        using (DrawTableFieldEventArgs e = new DrawTableFieldEventArgs((LlTableField)data))
                            DrawTableField(this, e);
                    break;
                case LlMessage.InfoMeter:
                    if (InfoMeter != null)
                        InfoMeter(this, new InfoMeterEventArgs((LlMeterInfo)data));
                    break;
                case LlMessage.HostPrinter:
                    if (HostPrinter != null)
                    {
                        HostPrinterEventArgs e = new HostPrinterEventArgs((LlPrinter)data);
                        HostPrinter(this, e);
                        // The handler's ResultValue becomes the callback result; when no handler
                        // is attached, the result is 0.
                        return e.ResultValue;
                    }
                    break;
                case LlMessage.ChangeDCPropertiesCreate:
                    if (ChangeDCPropertiesCreate != null)
                        ChangeDCPropertiesCreate(this, new ChangeDCPropertiesCreateEventArgs((LlPrinter)data));
                    break;
                case LlMessage.ChangeDCPropertiesDoc:
                    if (ChangeDCPropertiesDoc != null)
                        ChangeDCPropertiesDoc(this, new ChangeDCPropertiesDocEventArgs((LlPrinter)data));
                    break;
                case LlMessage.ChangeDCPropertiesPage:
                    if (ChangeDCPropertiesPage != null)
                        ChangeDCPropertiesPage(this, new ChangeDCPropertiesPageEventArgs((LlPrinter)data));
                    break;
                case LlMessage.EnableMenu:
                    if (EnableMenu != null)
                        EnableMenu(this, new EnableMenuEventArgs(notify.hMenu, new DesignerWindow(notify.hWnd)));
                    break;
                case LlMessage.ModifyMenu:
                    if (ModifyMenu != null)
                        ModifyMenu(this, new ModifyMenuEventArgs(notify.hMenu, new DesignerWindow(notify.hWnd)));
                    break;
                case LlMessage.SelectMenu:
                    if (SelectMenu != null)
                    {
                        SelectMenuEventArgs e = new SelectMenuEventArgs((IntPtr)notify.nId, new DesignerWindow(notify.hWnd));
                        SelectMenu(this, e);
                        return e.IsProcessed ? 1 : 0;
                    }
                    break;
                case LlMessage.ShowHelp:
                    if (ShowHelp != null)
                    {
                        ShowHelpEventArgs e = new ShowHelpEventArgs((LlHelpType)notify.nValue, notify.nId, new DesignerWindow(notify.hWnd));
                        ShowHelp(this, e);
                        return e.IsProcessed ? 1 : 0;
                    }
                    break;
                case LlMessage.VariableHelpText:
                {
                    VariableHelpTextEventArgs e = new VariableHelpTextEventArgs(notify.pszText);
                    if (GetVariableHelpText != null)
                        GetVariableHelpText(this, e);
                    // The text is written back even when no handler is attached, in whatever form
                    // HelpText holds it.
                    notify.pszText = e.HelpText;
                    break;
                }
                case LlMessage.ViewerButtonState:
                    if (ViewerButtonState != null)
                    {
                        ViewerButtonStateEventArgs e = new ViewerButtonStateEventArgs(notify.nId, (LlViewerButtonState)notify.nValue, new ViewerWindow(notify.hWnd));
                        ViewerButtonState(this, e);
                        // The handler's state goes back to the engine through nValue, not through
                        // the return value.
                        notify.nValue = (int)e.State;
                    }
                    break;
                case LlMessage.ViewerButtonClicked:
                    if (ViewerButtonClicked != null)
                    {
                        ViewerButtonClickedEventArgs e = new ViewerButtonClickedEventArgs(notify.nId, new ViewerWindow(notify.hWnd));
                        ViewerButtonClicked(this, e);
                        return e.IsProcessed ? 1 : 0;
                    }
                    break;
                case LlMessage.CheckFunctionSyntax:
                case LlMessage.EvaluateFunction:
                {
                    LlDesignerFunctionCall call = (LlDesignerFunctionCall)data;
                    // Both messages find the function by its exact name; a name that is not in
                    // DesignerFunctions is ignored and the method returns 0.
                    DesignerFunction function = m_DesignerFunctions[call.pszName];
                    if (function != null && message == LlMessage.CheckFunctionSyntax)
                        function.OnCheckFunctionSyntax(new CheckFunctionSyntaxEventArgs(call));
                    else if (function != null)
                        function.OnEvaluateFunction(new EvaluateFunctionEventArgs(call));
                    break;
                }
                case LlMessage.CreateDesignerObject:
                case LlMessage.EditDesignerObject:
                case LlMessage.DrawDesignerObject:
                {
                    LlDesignerObj callbackData = (LlDesignerObj)data;
                    // An object name that is not in DesignerObjects ends the case without raising
                    // any event.
                    DesignerObject designerObject = m_DesignerObjects[callbackData.pszName];
                    if (designerObject == null)
                        break;
                    if (message == LlMessage.CreateDesignerObject)
                        designerObject.OnCreateDesignerObject(new CreateDesignerObjectEventArgs(callbackData));
                    else if (message == LlMessage.EditDesignerObject)
                        designerObject.OnEditDesignerObject(new EditDesignerObjectEventArgs(callbackData));
                    else
                        using (DrawDesignerObjectEventArgs e = new DrawDesignerObjectEventArgs(callbackData))
                            designerObject.OnDrawDesignerObject(e);
                    break;
                }
            }
            // Every message that does not return earlier, including messages not handled by any
            // case, gets 0 as its result.
            return 0;
        }

        #endregion
    }
}
