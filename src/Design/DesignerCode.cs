/*
 * Supplies the Windows Forms design-time support for the ListLabel component: a component
 * designer, drop-down property editors, a project file editor and a text converter for function
 * parameters. The designer may open an info dialog on initialization, depending on a per-user
 * registry value, and offers two context verbs. The DataSource and PreviewControl editors list
 * fitting components of the form's container by site name. The DataMember editor lists the tables
 * of the DataSet currently in DataSource. Choosing a DataSet also sets DataMember to its first
 * table, so the two properties stay paired. Each drop-down ends with a "(none)" entry that clears
 * the property.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using Microsoft.Win32;
using System.Threading;

namespace evrilix.ListLabel9.Design
{
    /// <summary>
    /// 	ListLabelDesigner
    /// </summary>
    internal class ListLabelDesigner : ComponentDesigner
    {
        /// <summary>
        /// 	Initializes the Designer
        /// </summary>
        /// <param name="component"> The list label component</param>
        public override void Initialize(IComponent component)
        {
            // The info dialog logic runs only at design time; otherwise the component goes
            // straight to base initialization.
            if (component.Site.DesignMode)
            {
                string baseKeyName = @"Software\evrilix\List & Label\.NET Component";
                // CreateSubKey opens the key or creates it when absent, so the read below also
                // works on first use; the value defaults to 1, so the dialog shows until a 0 is
                // stored there.
                RegistryKey hkcur = Registry.CurrentUser.CreateSubKey(baseKeyName);
                // Convert.ToBoolean turns any nonzero number into true, e.g. 1 gives true and 0
                // gives false.
                bool showInfoDialog = Convert.ToBoolean(hkcur.GetValue("ListLabelShowInfoDialog", 1));
                hkcur.Close();

                if (showInfoDialog)
                {
                    //Help-Info-Dialog betritt in einem eigenen Thread gestartet, damit man das UI-Design-Popup hinter dem
                    //Dialog sehen kann
                    ThreadStart myThreadDelegate = new ThreadStart(this.ShowInfoDialog);
                    Thread myThread = new Thread(myThreadDelegate);
                    // The thread is started and not joined, so Initialize returns while the dialog
                    // may still be open.
                    myThread.Start();
                }
            }

            // Base initialization runs in every case after the dialog check; it stores the
            // component that OnDesign later reads through this.Component.
            base.Initialize(component);
        }

        private void ShowInfoDialog()
        {
            UIDesignerHelpForm designerHelpForm = new UIDesignerHelpForm();
            designerHelpForm.ShowDialog();
        }

        /// <summary>
        /// 	Gets the verbs (commands) for the designer
        /// </summary>
        public override DesignerVerbCollection Verbs
        {
            get
            {
                // A new collection is built on each read, and the array order sets the menu order,
                // with Start Designer first.
                DesignerVerb[] verbs = new DesignerVerb[] {
					new DesignerVerb("Start Designer", new EventHandler(OnDesign)),
					new DesignerVerb("Show Info Dialog", new EventHandler(this.OnHelp))};
                return new DesignerVerbCollection(verbs);
            }
        }

        /// <summary>
        /// 	Handle the Design Verb to start the List & Label designer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDesign(object sender, System.EventArgs e)
        {
            try
            {
                ListLabel listLabel = (ListLabel)this.Component;

                //DataSource must be present
                DataSet dataSet = listLabel.DataSource as DataSet;
                // A DataSource of another type counts as missing because the as cast yields null,
                // so AutoDesignForUIDesignMode is reached only with a DataSet holding at least one
                // table.
                if ((dataSet == null || dataSet.Tables.Count == 0))
                {
                    MessageBox.Show("Please select a DataSource first and make sure it contains at least one DataTable!", "No DataSource", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                //start designer
                listLabel.AutoDesignForUIDesignMode();

            }
            catch (LL_User_Aborted_Exception)
            {
            }
            catch (Exception ex)
            {
                // Errors are shown in a message box and do not reach the design environment; a
                // user abort is swallowed silently by the empty handler above.
                MessageBox.Show(String.Format("The following error occoured: {0}", ex.Message));
            }
        }
        /// <summary>
        /// 	Handle the Design Verb to start the info dialog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnHelp(object sender, System.EventArgs e)
        {
            // Opens the same dialog as Initialize, but modally on the calling thread and
            // regardless of the registry value, so the verb returns only after the dialog closes.
            UIDesignerHelpForm designerHelpForm = new UIDesignerHelpForm();
            designerHelpForm.ShowDialog();
        }
    }

    /// <summary>
    /// 	A Class for editing List & Label DataSource property
    /// </summary>
    internal class DataSourceEditor : System.Drawing.Design.UITypeEditor
    {
        /// <summary>
        /// Kept in a field because list_Click needs it to close the drop-down; it is set anew on
        /// each EditValue call.
        /// </summary>
        private IWindowsFormsEditorService service;
        public override UITypeEditorEditStyle GetEditStyle(
            ITypeDescriptorContext context)
        {
            // DropDown makes the property grid show an arrow button that calls EditValue.
            return UITypeEditorEditStyle.DropDown;
        }
        public override object EditValue(
            ITypeDescriptorContext context,
            IServiceProvider provider, object value)
        {
            ListBox lb = new ListBox();
            lb.Click += new EventHandler(list_Click);
            ComponentCollection components = context.Container.Components;
            // Only DataSet components are listed, by their site name, which is also the key used
            // to fetch the chosen one back.
            foreach (IComponent comp in components)
            {
                if ((comp is System.Data.DataSet))
                {
                    lb.Items.Add(comp.Site.Name);
                }
            }
            // "(none)" is added last, so its index is Items.Count - 1; e.g. with DataSets ds1 and
            // ds2 the items are ds1, ds2, (none) and index 2 means none.
            lb.Items.Add("(none)");
            service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            // DropDownControl blocks until the drop-down closes, by a click through list_Click or
            // by the user dismissing it; only then is the handler detached.
            service.DropDownControl(lb);
            lb.Click -= new EventHandler(list_Click);
            // Three outcomes: a DataSet chosen, "(none)" chosen, or nothing selected
            // (SelectedIndex -1), in which case the old value is returned unchanged.
            if (lb.SelectedIndex != lb.Items.Count - 1 && lb.SelectedItem != null)
            {
                DataSet ds = (DataSet)components[lb.SelectedItem.ToString()];
                if (ds.Tables.Count > 0)
                {
                    //This fixes that design-time generated List & Label projects will contain the expected data.
                    ListLabel listLabel = (ListLabel)context.Instance;
                    // Only the first table is used; a DataSet without tables leaves DataMember as
                    // it was but is still returned.
                    listLabel.DataMember = ds.Tables[0].TableName;
                }
                return ds;
            }
            else if (lb.SelectedIndex == lb.Items.Count - 1)
            {
                // Choosing "(none)" clears both properties: DataMember becomes empty and the
                // returned null becomes the new DataSource.
                ListLabel listLabel = (ListLabel)context.Instance;
                listLabel.DataMember = string.Empty;
                return null;
            }
            return value;
        }
        /// <summary>
        /// Any click in the list closes the drop-down, and the selection at that moment decides
        /// what EditValue returns.
        /// </summary>
        protected void list_Click(object sender, System.EventArgs e)
        {
            service.CloseDropDown();
        }
    }

    /// <summary>
    /// 	A Class for editing List & Label DataMember property
    /// </summary>
    internal class DataMemberEditor : System.Drawing.Design.UITypeEditor
    {
        private IWindowsFormsEditorService service;
        public override UITypeEditorEditStyle GetEditStyle(
            ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }
        public override object EditValue(
            ITypeDescriptorContext context,
            IServiceProvider provider, object value)
        {
            ListBox lb = new ListBox();
            lb.Click += new EventHandler(list_Click);
            ListLabel listLabel = (ListLabel)context.Instance;
            // If DataSource is not a DataSet, the list holds only "(none)".
            DataSet ds = listLabel.DataSource as DataSet;
            if (ds != null)
            {
                foreach (DataTable dt in ds.Tables)
                {
                    lb.Items.Add(dt.TableName);
                }
            }
            lb.Items.Add("(none)");
            service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            service.DropDownControl(lb);
            lb.Click -= new EventHandler(list_Click);
            // A chosen table returns its name; e.g. with tables Orders and Items, index 1 returns
            // "Items", index 2 is "(none)" and returns an empty string.
            if (lb.SelectedIndex != lb.Items.Count - 1 && lb.SelectedItem != null)
            {
                return lb.SelectedItem;
            }
            else if (lb.SelectedIndex == lb.Items.Count - 1)
            {
                return string.Empty;
            }
            return value;
        }
        protected void list_Click(object sender, System.EventArgs e)
        {
            service.CloseDropDown();
        }
    }


    /// <summary>
    /// 	Editor for the project file
    /// </summary>
    internal class DesignerFileEditor : System.Windows.Forms.Design.FileNameEditor
    {
        /// <summary>
        /// Set by EditValue before the base editor runs, because InitializeDialog reads
        /// AutoProjectType from it.
        /// </summary>
        private ListLabel LL;
        /// <summary>
        /// Remembers the dialog handed to InitializeDialog so that later edits can refresh its
        /// filter for the current component.
        /// </summary>
        private OpenFileDialog dialog;

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            LL = ((ListLabel)context.Instance);
            // The base editor creates its dialog once and initializes only that new dialog, so a
            // dialog it already has gets this component's filter here.
            if (dialog != null)
                InitializeDialog(dialog);
            // FileNameEditor shows the dialog and returns the chosen file name, or the old value
            // when the dialog is cancelled.
            return base.EditValue(context, provider, value);
        }

        protected override void InitializeDialog(OpenFileDialog openFileDialog)
        {
            dialog = openFileDialog;
            string filter = string.Empty;
            // For example, List gives the filter "List Projects (*.lst)|*.lst|All files
            // (*.*)|*.*"; Label and Card follow the same pattern with .lbl and .crd.
            if (LL.AutoProjectType == LlProject.List)
            {
                filter = "List Projects (*.lst)|*.lst";
            }
            else if (LL.AutoProjectType == LlProject.Label)
            {
                filter = "Label Projects (*.lbl)|*.lbl";
            }
            else if (LL.AutoProjectType == LlProject.Card)
            {
                filter = "Card Projects (*.crd)|*.crd";
            }

            // Any other project type has no filter of its own, so "All files" is the only entry.
            openFileDialog.Filter = (filter.Length > 0 ? filter + "|" : filter) + "All files (*.*)|*.*";
            openFileDialog.Title = "Open Project File";
            // RestoreDirectory puts the working directory back after the dialog closes.
            openFileDialog.RestoreDirectory = true;
        }
    }

    /// <summary>
    /// 	A Class for editing List & Label PreviewControl property
    /// </summary>
    internal class PreviewControlEditor : System.Drawing.Design.UITypeEditor
    {
        private IWindowsFormsEditorService service;
        public override UITypeEditorEditStyle GetEditStyle(
            ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }
        public override object EditValue(
            ITypeDescriptorContext context,
            IServiceProvider provider, object value)
        {
            ListBox lb = new ListBox();
            lb.Click += new EventHandler(list_Click);
            ComponentCollection components = context.Container.Components;
            foreach (IComponent comp in components)
            {
                // Three component types count as preview targets, each listed by its site name.
                if ((comp is ListLabelDocument) || (comp is PrintPreviewControl) || (comp is PrintPreviewDialog))
                {
                    lb.Items.Add(comp.Site.Name);
                }
            }
            lb.Items.Add("(none)");
            service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            service.DropDownControl(lb);
            lb.Click -= new EventHandler(list_Click);
            if (lb.SelectedIndex != lb.Items.Count - 1 && lb.SelectedItem != null)
            {
                // Returns the component found by that name, not the name itself; "(none)" returns
                // null and no selection keeps the old value.
                return components[lb.SelectedItem.ToString()];
            }
            else if (lb.SelectedIndex == lb.Items.Count - 1)
            {
                return null;
            }
            return value;
        }
        protected void list_Click(object sender, System.EventArgs e)
        {
            service.CloseDropDown();
        }
    }

    /// <summary>
    /// Converter to convert a DesignerFunctionParameter into a string with string.Format
    /// under the hood of the Designer.
    /// </summary>
    internal class DesignerFunctionParameterConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // String is the only added target; other types go to ExpandableObjectConverter, which
            // also lets the grid expand the parameter's properties.
            if (destinationType == typeof(string))
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // A null value falls through to the base converter.
            if (destinationType == typeof(string) && value != null)
            {
                DesignerFunctionParameter item = (DesignerFunctionParameter)value;
                // Output has the form "Type, Description", which ConvertFrom parses back, commas in
                // the description included.
                return String.Format("{0}, {1}", item.Type.ToString(), item.Description);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
                return true;
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value is string)
            {
                try
                {
                    DesignerFunctionParameter item = new DesignerFunctionParameter();
                    string s = (string)value;
                    // Only the first comma ends the type, so a description may hold commas.
                    string[] v = s.Split(new char[] { ',' }, 2);
                    // Text without a comma, such as "Double", yields one part and is rejected.
                    if (v.Length != 2)
                        throw new ArgumentException("Cannot Convert '" + s + "' to type DesignerFunctionParameter");
                    v[0] = v[0].Trim();
                    // Example: "Double, amount, in cents" splits into "Double" and " amount, in
                    // cents", giving Type LlParamType.Double and Description "amount, in cents".
                    // IsDefined matches the exact spelling before the case-insensitive Parse runs.
                    if (Enum.IsDefined(typeof(LlParamType), v[0]))
                        item.Type = (LlParamType)Enum.Parse(typeof(LlParamType), v[0], true);
                    else
                        throw new ArgumentException("Cannot Convert '" + s + "' to type DesignerFunctionParameter");
                    item.Description = v[1].Trim();
                    return item;
                }
                catch
                {
                    // Every failure, including the ArgumentExceptions thrown above, is rethrown as
                    // one ArgumentException that quotes the whole input.
                    throw new ArgumentException("Cannot Convert '" + value.ToString() + "' to type DesignerFunctionParameter");
                }
            }
            else
                return base.ConvertFrom(context, culture, value);
        }
    }

}
