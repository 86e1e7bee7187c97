/*
 * Checks how ListLabel turns a bound data source into report data. AutoPrint and AutoDesign walk
 * the records of DataSource and DataMember and raise AutoDefine events for each page, line and
 * item. The tests record those events as strings to check their order, names, values and
 * design-mode flag. Shop builds a small related customers and orders DataSet that most tests
 * share. ItemsOf walks an LlDataSource directly to check how each kind of source is enumerated.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.IO;
using Xunit;
using evrilix.ListLabel9;

public class DataBindingTests
{
    /// <summary>
    /// Builds two tables joined by the CustomerOrders relation from Customers.Id to
    /// Orders.CustomerId. Smith (Id 1) gets two orders, 10 and 20, and Jones (Id 2) gets one, 30,
    /// so a parent lookup and a child walk each have a known result.
    /// </summary>
    static DataSet Shop()
    {
        DataSet shop = new DataSet("Shop");
        DataTable customers = shop.Tables.Add("Customers");
        customers.Columns.Add("Id", typeof(int));
        customers.Columns.Add("Name", typeof(string));
        DataTable orders = shop.Tables.Add("Orders");
        orders.Columns.Add("CustomerId", typeof(int));
        orders.Columns.Add("Total", typeof(decimal));
        shop.Relations.Add("CustomerOrders", customers.Columns["Id"], orders.Columns["CustomerId"]);
        customers.Rows.Add(1, "Smith");
        customers.Rows.Add(2, "Jones");
        orders.Rows.Add(1, 10m);
        orders.Rows.Add(1, 20m);
        orders.Rows.Add(2, 30m);
        return shop;
    }

    /// <summary>
    /// Subscribes to all four AutoDefine events and turns each one into a string such as "field
    /// Orders.Total=20 False", so a test can check both the content and the order of events. Call
    /// it after DataSource is set and before AutoPrint or AutoDesign, and read the list it returns.
    /// </summary>
    static ArrayList Record(ListLabel ll)
    {
        ArrayList seen = new ArrayList();
        ll.AutoDefineVariable += delegate(object sender, AutoDefineElementEventArgs e) { seen.Add("var " + e.Name + "=" + e.Value + " " + e.IsDesignMode); };
        ll.AutoDefineField += delegate(object sender, AutoDefineElementEventArgs e) { seen.Add("field " + e.Name + "=" + e.Value + " " + e.IsDesignMode); };
        ll.AutoDefineNewLine += delegate(object sender, AutoDefineNewLineEventArgs e) { seen.Add("line " + e.IsDesignMode); };
        ll.AutoDefineNewPage += delegate(object sender, AutoDefineNewPageEventArgs e) { seen.Add("page " + e.IsDesignMode); };
        return seen;
    }

    [Fact]
    public void AutoPrintPrintsALinePerRecordWithPrefixesAndParentItems()
    {
        ListLabel ll = Reports.New(LlProject.List, "Table\tTable\tOrders.Total\tCustomers.Name");
        ll.DataSource = Shop();
        ll.DataMember = "Orders";
        ArrayList seen = Record(ll);
        ArrayList lines = Reports.BodyLines(ll);

        ll.AutoPrint();

        // Three lines match the three Orders rows. The first events show that the page is defined
        // before the first line.
        Assert.Equal(3, lines.Count);
        Assert.Equal("page False", seen[0]);
        Assert.Equal("line False", seen[1]);
        Assert.Contains("field Orders.Total=20 False", seen.ToArray());
        Assert.Contains("field Customers.Name=Jones False", seen.ToArray());
        Assert.Equal(3, CountOf(seen, "line False"));
        // Each order line also defines its parent customer's Id as a field, so the two Id values
        // together must appear once per order: 2 + 1 = 3.
        Assert.Equal(3, CountOf(seen, "field Customers.Id=1 False") + CountOf(seen, "field Customers.Id=2 False"));
    }

    [Fact]
    public void AutoPrintOfRecordsWithChildRowsDefinesTheRecordAsVariablesAndPrintsItsChildRows()
    {
        ListLabel ll = Reports.New(LlProject.List, "Text\tName\tCustomers.Name", "Table\tTable\tOrders.Total");
        ll.DataSource = Shop();
        ll.DataMember = "Customers";
        ArrayList seen = Record(ll);
        ArrayList lines = Reports.BodyLines(ll);

        ll.AutoPrint();

        // When the member is Customers, the three body lines are the orders reached through the
        // relation: two for Smith and one for Jones.
        Assert.Equal(3, lines.Count);
        Assert.Contains("var Customers.Name=Smith False", seen.ToArray());
        Assert.Contains("field Orders.Total=30 False", seen.ToArray());
        // The parent record's columns arrive as variables, not as fields.
        Assert.DoesNotContain("field Customers.Name=Smith False", seen.ToArray());
    }

    [Fact]
    public void AutoDesignDefinesTheFirstRecordInDesignModeAndPlacesIt()
    {
        ListLabel ll = Reports.New(LlProject.Label);
        ll.DataSource = Shop().Tables["Customers"];
        ArrayList seen = Record(ll);

        ll.AutoDesign();

        Assert.Equal("page True", seen[0]);
        // Sorted with ordinal order, so the check ignores event order apart from the page-first
        // check above. The first row (1, Smith) is defined once in design mode.
        Assert.Equal(new object[] { "line True", "page True", "var Customers.Id=1 True", "var Customers.Name=Smith True" }, Sorted(seen).ToArray());
        // AutoDesign writes one Text line per Customers column into the project file.
        Assert.Equal(new object[] { "Text\tCustomers.Id\tCustomers.Id", "Text\tCustomers.Name\tCustomers.Name" }, Sorted(File.ReadAllLines(ll.AutoProjectFile)).ToArray());
    }

    [Fact]
    public void AutoDefineHandlersRenameChangeAndSuppressItems()
    {
        ListLabel ll = Reports.New(LlProject.Label, "Text\tName\tName");
        ll.DataSource = Shop();
        ll.DataMember = "Customers";
        // The handler suppresses Customers.Id and strips the prefix from every other name. It also
        // prefixes each value with "Mr ", so only Name, with the changed value, reaches
        // ll.Variables.
        ll.AutoDefineVariable += delegate(object sender, AutoDefineElementEventArgs e)
        {
            if (e.Name == "Customers.Id")
                e.Suppress = true;
            e.Name = e.Name.Replace("Customers.", "");
            e.Value = "Mr " + e.Value;
        };
        ArrayList names = new ArrayList();
        // Reads ll.Variables before each object is painted, which records the values in force for
        // each of the two customer labels.
        ll.DrawObject += delegate(object sender, DrawObjectEventArgs e)
        {
            if (e.IsBeforePaint)
                foreach (Variable v in ll.Variables)
                    names.Add(v.Name + "=" + v.Value);
        };

        ll.AutoPrint();

        Assert.Equal(new object[] { "Name=Mr Smith", "Name=Mr Jones" }, names.ToArray());
    }

    /// <summary>
    /// Exposes one public field and one read-only property, and the tests expect both to come out
    /// as data items (Name=pen, Count=3).
    /// </summary>
    class Item
    {
        public string Name = "pen";
        public int Count { get { return 3; } }
    }

    /// <summary>
    /// An IListSource whose GetList returns two Items and whose ContainsListCollection is false.
    /// </summary>
    class Source : IListSource
    {
        public bool ContainsListCollection { get { return false; } }
        public IList GetList() { return new Item[] { new Item(), new Item() }; }
    }

    /// <summary>
    /// A lazy iterator that yields one Item. It is a plain IEnumerable with no IList behind it.
    /// </summary>
    static IEnumerable Items()
    {
        yield return new Item();
    }

    [Fact]
    public void EachSourceKindYieldsItsRecords()
    {
        DataSet shop = Shop();
        object[] sources = { shop, shop.Tables["Orders"], shop.Tables["Orders"].DefaultView, shop.DefaultViewManager,
            shop.Tables["Orders"].CreateDataReader(), new Source(), new ArrayList(new Item[] { new Item() }), Items() };
        // Expected record counts, one per source in order. The DataSet with no member and the view
        // manager with "Customers" give 2, matching the Customers rows. The Orders table, its view
        // and its reader give 3. Each record has two items, so the item count is twice the record
        // count.
        int[] counts = { 2, 3, 3, 2, 3, 2, 1, 1 };
        for (int i = 0; i < sources.Length; i++)
        {
            // Index 3 is DefaultViewManager, the one source given the member name "Customers".
            ArrayList items = ItemsOf(new LlDataSource(sources[i], i == 3 ? "Customers" : null));
            Assert.Equal(counts[i] * 2, items.Count);
            // The last three sources hold Item objects, so their items are checked by name and
            // value.
            if (i >= 5)
            {
                Assert.Contains("Name=pen", items.ToArray());
                Assert.Contains("Count=3", items.ToArray());
            }
        }
        // Records from a DataSet table carry the table name as Prefix, which ItemsOf puts in front
        // of each item name.
        Assert.Contains("Customers.Name=Smith", ItemsOf(new LlDataSource(shop, "Customers")).ToArray());
    }

    [Fact]
    public void ASourceThatIsNotEnumerableIsRejected()
    {
        // Both an int and null count as non-enumerable sources, and both AutoPrint and AutoDesign
        // throw ArgumentException on them.
        ListLabel ll = Reports.New(LlProject.List, "Table\tTable\tNo");
        ll.DataSource = 42;
        Assert.Throws<ArgumentException>(delegate { ll.AutoPrint(); });
        ll.DataSource = null;
        Assert.Throws<ArgumentException>(delegate { ll.AutoDesign(); });
    }

    /// <summary>
    /// Flattens a source into "Prefix+Name=Value" strings, one per item of each record.
    /// </summary>
    static ArrayList ItemsOf(LlDataSource source)
    {
        ArrayList items = new ArrayList();
        foreach (LlDataRecord record in source)
            foreach (LlDataItem item in record)
                items.Add(record.Prefix + item.Name + "=" + item.Value);
        return items;
    }

    /// <summary>
    /// Compares with value.Equals, so only list entries that are equal strings are counted.
    /// </summary>
    static int CountOf(ArrayList list, string value)
    {
        int n = 0;
        foreach (object o in list)
            if (value.Equals(o))
                n++;
        return n;
    }

    static ArrayList Sorted(ICollection values)
    {
        ArrayList sorted = new ArrayList(values);
        sorted.Sort(StringComparer.Ordinal);
        return sorted;
    }
}
