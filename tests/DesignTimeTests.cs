/*
 * Covers the design-time support: the designer and property editors that a Windows Forms design
 * surface attaches to ListLabel, the info dialog whose setting is stored under the current user's
 * registry key, and the type converter for designer function parameters. EditorHost stands in for
 * the property grid so each UITypeEditor can be driven directly. EditValue opens a drop-down list,
 * the host records what is offered and selects Choice, and the test checks the returned value and
 * any change to the component.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Drawing.Design;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Microsoft.Win32;
using Xunit;
using evrilix.ListLabel9;
using evrilix.ListLabel9.Design;

public class DesignTimeTests
{
    const string Key = @"Software\evrilix\List & Label\.NET Component";

    // The property grid's side of an editor: the edited component, its container and the drop-down
    // in which the test picks an item.
    class EditorHost : ITypeDescriptorContext, IWindowsFormsEditorService
    {
        public IContainer Container { get; set; }
        public object Instance { get; set; }
        public string Choice;
        public ArrayList Offered = new ArrayList();
        public PropertyDescriptor PropertyDescriptor { get { return null; } }
        public bool OnComponentChanging() { return true; }
        public void OnComponentChanged() {}
        /// <summary>
        /// Editors ask the context for the editor service and get this host, which lets
        /// DropDownControl intercept their list.
        /// </summary>
        public object GetService(Type serviceType) { return serviceType == typeof(IWindowsFormsEditorService) ? this : null; }
        public void CloseDropDown() {}
        public DialogResult ShowDialog(Form dialog) { return DialogResult.None; }
        /// <summary>
        /// Records each offered entry as a string. It selects Choice only when Choice is set, so a
        /// null Choice leaves nothing selected and the editor returns the value it was given.
        /// </summary>
        public void DropDownControl(Control control)
        {
            ListBox list = (ListBox)control;
            foreach (object item in list.Items)
                Offered.Add(item.ToString());
            if (Choice != null)
                list.SelectedItem = Choice;
        }
    }

    static DataSet Products()
    {
        DataSet shop = new DataSet();
        DataTable products = shop.Tables.Add("Products");
        products.Columns.Add("Name", typeof(string));
        products.Rows.Add("Pen");
        shop.Tables.Add("Stock");
        return shop;
    }

    [Fact]
    public void TheDesignSurfaceFindsTheDesignerWhoseVerbRunsTheAutoDesign()
    {
        // Stores 0 for the info-dialog setting, the value the dialog's check box writes to turn
        // the dialog off, before the verbs run.
        Registry.CurrentUser.CreateSubKey(Key).SetValue("ListLabelShowInfoDialog", 0);
        DesignSurface surface = new DesignSurface();
        surface.BeginLoad(typeof(Form));
        IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
        ListLabel ll = (ListLabel)host.CreateComponent(typeof(ListLabel));
        IDesigner designer = host.GetDesigner(ll);
        Assert.IsType<ListLabelDesigner>(designer);
        // The designer offers two verbs, and the first one runs the auto design.
        Assert.Equal(new string[] { "Start Designer", "Show Info Dialog" }, new string[] { designer.Verbs[0].Text, designer.Verbs[1].Text });

        PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(ll);
        Assert.IsType<DataSourceEditor>(properties["DataSource"].GetEditor(typeof(UITypeEditor)));
        Assert.IsType<DataMemberEditor>(properties["DataMember"].GetEditor(typeof(UITypeEditor)));
        Assert.IsType<DesignerFileEditor>(properties["AutoProjectFile"].GetEditor(typeof(UITypeEditor)));
        Assert.IsType<PreviewControlEditor>(properties["PreviewControl"].GetEditor(typeof(UITypeEditor)));

        ll.DataSource = Products();
        ll.AutoProjectFile = Reports.New(LlProject.List).AutoProjectFile;
        designer.Verbs[0].Invoke();

        // The verb saves a line only for Products.Name. Stock has no columns and adds nothing.
        Assert.Equal(new string[] { "Table\tTable\tProducts.Name" }, File.ReadAllLines(ll.AutoProjectFile));
        ll.AutoProjectFile = "";
        // With an empty project file name, the verb is expected to return without an exception
        // escaping, unlike Design, which throws on an empty name.
        designer.Verbs[0].Invoke();
    }

    [Fact]
    public void TheInfoDialogsCheckBoxTurnsTheDialogOff()
    {
        Registry.CurrentUser.CreateSubKey(Key).SetValue("ListLabelShowInfoDialog", 1);
        UIDesignerHelpForm form = new UIDesignerHelpForm();
        form.Show();
        form.dontShowAgain.Checked = true;
        form.okButton.PerformClick();
        // Checking the box and pressing OK writes 0 to the registry value and hides the form.
        Assert.Equal(0, Registry.CurrentUser.OpenSubKey(Key).GetValue("ListLabelShowInfoDialog"));
        Assert.False(form.Visible);
    }

    [Fact]
    public void TheDataSourceEditorSetsTheFirstTableAsDataMemberAndNoneClearsBoth()
    {
        Container container = new Container();
        DataSet shop = Products();
        container.Add(shop, "shop");
        ListLabel ll = new ListLabel(container);
        EditorHost host = new EditorHost { Container = container, Instance = ll, Choice = "shop" };

        object chosen = new DataSourceEditor().EditValue(host, host, null);
        Assert.Same(shop, chosen);
        Assert.Equal("Products", ll.DataMember);
        // Only the DataSet in the container is offered, followed by "(none)". Choosing it also
        // sets DataMember to its first table, Products.
        Assert.Equal(new object[] { "shop", "(none)" }, host.Offered.ToArray());

        host.Choice = "(none)";
        Assert.Null(new DataSourceEditor().EditValue(host, host, shop));
        // "(none)" returns null and resets DataMember to an empty string.
        Assert.Equal("", ll.DataMember);
        host.Choice = null;
        Assert.Same(shop, new DataSourceEditor().EditValue(host, host, shop));
    }

    [Fact]
    public void TheDataMemberEditorOffersTheTablesOfTheDataSource()
    {
        ListLabel ll = new ListLabel();
        ll.DataSource = Products();
        EditorHost host = new EditorHost { Instance = ll, Choice = "Stock" };
        Assert.Equal("Stock", new DataMemberEditor().EditValue(host, host, "Products"));
        // Every table of the bound DataSet is offered, including Stock, which has no columns.
        // "(none)" returns an empty string.
        Assert.Equal(new object[] { "Products", "Stock", "(none)" }, host.Offered.ToArray());
        host.Choice = "(none)";
        Assert.Equal("", new DataMemberEditor().EditValue(host, host, "Products"));
    }

    [Fact]
    public void TheFileEditorsFilterFollowsTheProjectType()
    {
        ListLabel ll = new ListLabel();
        FileEditor editor = new FileEditor();
        // Reflection stores the component in the editor's non-public field LL, so the editor sees
        // this component while the loop changes its AutoProjectType.
        typeof(DesignerFileEditor).GetField("LL", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(editor, ll);
        LlProject[] types = { LlProject.List, LlProject.Label, LlProject.Card };
        string[] filters = { "List Projects (*.lst)|*.lst|", "Label Projects (*.lbl)|*.lbl|", "Card Projects (*.crd)|*.crd|" };
        for (int i = 0; i < types.Length; i++)
        {
            ll.AutoProjectType = types[i];
            OpenFileDialog dialog = new OpenFileDialog();
            editor.Initialize(dialog);
            // Each project type gets its own extension filter, followed by an all-files entry.
            Assert.Equal(filters[i] + "All files (*.*)|*.*", dialog.Filter);
        }
    }

    /// <summary>
    /// Subclass that exposes the protected InitializeDialog so the test can inspect the dialog
    /// filter.
    /// </summary>
    class FileEditor : DesignerFileEditor
    {
        public void Initialize(OpenFileDialog dialog) { InitializeDialog(dialog); }
    }

    [Fact]
    public void ThePreviewControlEditorOffersDocumentsAndPreviewControls()
    {
        Container container = new Container();
        ListLabel ll = new ListLabel(container);
        ListLabelDocument document = new ListLabelDocument();
        container.Add(document, "document");
        container.Add(new PrintPreviewControl(), "control");
        container.Add(new PrintPreviewDialog(), "dialog");
        container.Add(new Button(), "button");
        EditorHost host = new EditorHost { Container = container, Instance = ll, Choice = "document" };
        Assert.Same(document, new PreviewControlEditor().EditValue(host, host, null));
        // The ListLabelDocument, PrintPreviewControl and PrintPreviewDialog are offered, but the
        // Button is not.
        Assert.Equal(new object[] { "document", "control", "dialog", "(none)" }, host.Offered.ToArray());
        host.Choice = "(none)";
        Assert.Null(new PreviewControlEditor().EditValue(host, host, document));
    }

    [Fact]
    public void TheParameterConverterRoundTripsTypeAndDescriptionAndRejectsOtherText()
    {
        TypeConverter converter = TypeDescriptor.GetConverter(typeof(DesignerFunctionParameter));
        Assert.IsType<DesignerFunctionParameterConverter>(converter);
        // Whitespace around the type and the description is trimmed, and the split happens at the
        // first comma, so the description keeps its own comma.
        DesignerFunctionParameter parameter = (DesignerFunctionParameter)converter.ConvertFrom(" Double ,  the amount, in euro ");
        Assert.Equal(LlParamType.Double, parameter.Type);
        Assert.Equal("Double, the amount, in euro", converter.ConvertTo(parameter, typeof(string)));
        // Rejected cases: text with no comma, a lower-case type name and an unknown type. Each one
        // throws ArgumentException with the quoted text in the message.
        foreach (string bad in new string[] { "Double", "double, lower case", "Money, unknown type" })
        {
            ArgumentException error = Assert.Throws<ArgumentException>(delegate { converter.ConvertFrom(bad); });
            Assert.Equal("Cannot Convert '" + bad + "' to type DesignerFunctionParameter", error.Message);
        }
    }
}
