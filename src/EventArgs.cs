using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;

namespace evrilix.ListLabel9
{
  #region Data source helpers

  /// <summary>
  /// This class wraps any supported data source behind one enumerable, so that each item comes back
  /// as an LlDataRecord. The flags record which kind of source was found, and
  /// LlDataSourceEnumerator uses them to choose between the enumerator path and the data reader
  /// path.
  /// </summary>
  internal class LlDataSource : IEnumerable
  {
    internal object _Source;
    internal bool _IsDataView = false;
    internal bool _IsDataReader = false;
    internal bool _IsList = false;
    internal bool _IsEnumerable = false;

    public LlDataSource(Object source)
    {
      Init(source, null);
    }
    public LlDataSource(Object source, string member)
    {
      Init(source, member);
    }
    /// <summary>
    /// The order of the type checks matters. DataSet, DataTable and DataView also implement
    /// IListSource or IList, so they must be caught first to go through a DataView. IDataReader is
    /// checked before IEnumerable so that readers are always read row by row with Read().
    /// </summary>
    public void Init(object source, string member)
    {
      if (source is DataSet)
      {
        _IsDataView = true;
        _IsEnumerable = true;
        DataSet ds = (DataSet)source;
        // The string indexer yields null for an unknown table name, so a missing or unknown member
        // falls back to the first table.
        if (member != null && (ds.Tables[member] != null))
        {
          _Source = ds.Tables[member].DefaultView;
        }
        else
        {
          // For a DataSet with no tables, Tables[0] throws IndexOutOfRangeException.
          _Source = ds.Tables[0].DefaultView;
        }
      }
      else
      {
        if (source is DataTable)
        {
          _IsDataView = true;
          _IsEnumerable = true;
          _Source = ((DataTable)source).DefaultView;
        }
        else
        {
          if (source is DataView)
          {
            _IsDataView = true;
            _IsEnumerable = true;
            _Source = source;
          }
          else
          {
            if (source is DataViewManager)
            {
              _IsDataView = true;
              _IsEnumerable = true;
              DataViewManager dsm = (DataViewManager)source;
              if (member != null && (dsm.DataSet.Tables[member] != null))
              {
                // CreateDataView uses the manager's view settings for the table instead of its
                // DefaultView.
                _Source = dsm.CreateDataView(dsm.DataSet.Tables[member]);
              }
              else
              {
                // For a DataSet with no tables, Tables[0] throws IndexOutOfRangeException here as
                // well.
                _Source = dsm.CreateDataView(dsm.DataSet.Tables[0]);
              }
            }
            else
            {
              if (source is IDataReader)
              {
                _IsDataReader = true;
                // A reader is not marked enumerable; its rows are pulled with Read() by the
                // enumerator.
                _Source = source;
              }
              else
              {
                if (source is IListSource)
                {
                  _IsList = true;
                  _IsEnumerable = true;
                  // GetList() is called once here, and later enumerations reuse that list.
                  _Source = ((IListSource)source).GetList();
                }
                else
                {
                  if (source is IList)
                  {
                    _IsList = true;
                    _IsEnumerable = true;
                    _Source = source;
                  }
                  else
                  {
                    if (source is IEnumerable)
                    {
                      _IsEnumerable = true;
                      _Source = source;
                    }
                    else
                    {
                      // A null source also ends here, because null matches none of the type
                      // checks.
                      throw new ArgumentException("No valid DataSource; object must be enumerabable");
                    }
                  }
                }
              }
            }
          }
        }
      }
    }

    public IEnumerator GetEnumerator()
    {
      // Each call returns a fresh enumerator. For a data reader, they all share the same
      // forward-only reader, so only the first enumeration sees rows.
      return new LlDataSourceEnumerator(this);
    }
  }

  internal class LlDataSourceEnumerator : IEnumerator
  {
    private Object _Source;
    private IEnumerator _Enumerator;
    private IDataReader _DataReader;
    private bool _IsUsed = false;

    public LlDataSourceEnumerator(LlDataSource parent)
    {
      _Source = parent._Source;
      // Exactly one of _Enumerator and _DataReader is set. A source with neither flag leaves both
      // null, and it then yields no items.
      if (parent._IsEnumerable)
      {
        _Enumerator = ((IEnumerable)_Source).GetEnumerator();
      }
      else
      {
        if (parent._IsDataReader)
        {
          _DataReader = (IDataReader)_Source;
        }
      }
    }

    public object Current
    {
      get
      {
        if (_Enumerator != null)
        {
          // Each read of Current wraps the item in a new LlDataRecord.
          return new LlDataRecord(_Enumerator.Current);
        }
        else
        {
          if (_DataReader != null)
          {
            // The record wraps the live reader itself. Its fields are read when the record is
            // enumerated, so this must happen before the next MoveNext.
            return new LlDataRecord(_DataReader);
          }
          else
          {
            return null;
          }
        }
      }
    }
    public bool IsUsed
    {
      get { return _IsUsed; }
    }
    public bool MoveNext()
    {
      // IsUsed becomes true on the first MoveNext, even if the source turns out to be empty.
      _IsUsed = true;
      if (_Enumerator != null)
      {
        return _Enumerator.MoveNext();
      }
      else
      {
        if (_DataReader != null)
        {
          return _DataReader.Read();
        }
        return false;
      }
    }
    public void Reset()
    {
      // Reset is rejected because a reader source is forward-only.
      throw new NotSupportedException("Reset ist not supported...");
    }

  }

  /// <summary>
  /// Wraps one item from a data source. Its enumerator exposes the item's fields as LlDataItem
  /// name/value pairs.
  /// </summary>
  internal class LlDataRecord : IEnumerable
  {
    internal Object _Record;
    internal string _Prefix;

    public LlDataRecord(object record)
    {
      _Record = record;
    }

    public IEnumerator GetEnumerator()
    {
      return new LlDataRecordEnumerator(this);
    }

    public string Prefix
    {
      get
      {
        // The prefix is computed once and then cached.
        if (_Prefix == null)
        {
          DataRow row = _Record as DataRow;
          if (row == null && (_Record is DataRowView))
          {
            row = (_Record as DataRowView).Row;
          }
          if (row != null)
          {
            // For example, a row from table "Orders" gets the prefix "Orders.".
            _Prefix = row.Table.TableName + ".";
          }
          else
          {
            // Records that are not rows, such as plain objects or readers, get an empty prefix.
            _Prefix = String.Empty;
          }
        }
        return _Prefix;
      }
    }

    public LlDataSource GetParentRows()
    {
      // Only a DataRowView yields parent rows. A plain DataRow or any other record returns null.
      if (_Record is DataRowView)
      {
        ArrayList r = new ArrayList();
        DataRowView drv = (DataRowView)_Record;
        DataRow row = drv.Row;
        if (row.Table.ParentRelations.Count > 0)
        {
          foreach (DataRelation drl in row.Table.ParentRelations)
          {
            // Parent rows from all relations are merged into one list, so a row reached through
            // two relations appears twice.
            r.AddRange(row.GetParentRows(drl));
          }
        }
        // A table without relations yields an empty source, not null.
        return new LlDataSource(r);
      }
      return null;
    }
    public LlDataSource GetChildRows()
    {
      DataRowView drv = null;
      DataRow row = null;
      // Child rows accept both DataRowView and DataRow. Any other record returns null.
      if (_Record is DataRowView || _Record is DataRow)
      {
        ArrayList r = new ArrayList();
        if (_Record is DataRowView)
        {
          drv = (DataRowView)_Record;
          row = drv.Row;
        }
        else
        {
          row = (DataRow)_Record;
        }
        if (row.Table.ChildRelations.Count > 0)
        {
          foreach (DataRelation drl in row.Table.ChildRelations)
          {
            // Child rows from every child relation are appended to one list in relation order.
            r.AddRange(row.GetChildRows(drl));
          }
        }
        return new LlDataSource(r);
      }
      return null;
    }
  }

  internal class LlDataRecordEnumerator : IEnumerator
  {
    /// <summary>
    /// A Hashtable is used, so fields are enumerated in hash order, not column or declaration
    /// order. A repeated name makes Add throw ArgumentException.
    /// </summary>
    private Hashtable _Items;
    private IEnumerator _Enumerator;

    public LlDataRecordEnumerator(LlDataRecord parent)
    {
      _Items = new Hashtable();
      Object rec = parent._Record;
      if (rec is DataRow)
      {
        DataRow r = (DataRow)rec;
        foreach (DataColumn dc in r.Table.Columns)
        {
          _Items.Add(dc.ColumnName, r[dc]);
        }
      }
      else
        if (rec is DataRowView)
        {
          DataRowView r = (DataRowView)rec;
          foreach (DataColumn dc in r.Row.Table.Columns)
          {
            // Values are read through the view by column name, so they come from the view's row
            // version.
            _Items.Add(dc.ColumnName, r[dc.ColumnName]);
          }
        }
        else
          if (rec is IDataReader)
          {
            IDataReader r = (IDataReader)rec;
            for (int i = 0; i < r.FieldCount; i++)
            {
              // A reader with two columns of the same name throws ArgumentException here.
              _Items.Add(r.GetName(i), r.GetValue(i));
            }
          }
          else
          {
            Type t = rec.GetType();
            PropertyInfo[] props = t.GetProperties();
            foreach (PropertyInfo p in props)
            {
              // Write-only properties and indexers are skipped, because GetValue without arguments
              // cannot read them.
              if (p.CanRead && (p.GetIndexParameters().Length == 0))
              {
                _Items.Add(p.Name, p.GetValue(rec, null));
              }
            }
            // Public fields are added after the properties. The reflection calls list public
            // members only.
            FieldInfo[] fields = t.GetFields();
            foreach (FieldInfo p in fields)
            {
              _Items.Add(p.Name, p.GetValue(rec));
            }
          }

      _Enumerator = _Items.GetEnumerator();
    }

    public object Current
    {
      // Reading Current before MoveNext, or after the end, throws from the Hashtable enumerator.
      get { return new LlDataItem((DictionaryEntry)_Enumerator.Current); }
    }
    public bool MoveNext()
    {
      return _Enumerator.MoveNext();
    }
    public void Reset()
    {
      _Enumerator.Reset();
    }
  }

  internal class LlDataItem
  {
    private string _Name;
    private object _Value;

    public LlDataItem(DictionaryEntry item)
    {
      // Keys are always column, property or field names, so this cast cannot fail.
      _Name = (String)(item.Key);
      _Value = item.Value;
    }

    public string Name
    {
      get
      {
        return _Name;
      }
    }
    public object Value
    {
      get
      {
        return _Value;
      }
    }
  }

  #endregion

  #region Class DefineElementsEventArgs

  /// <summary>
  /// Provides information for the <see cref="LL.DefineElements"/> event.
  /// </summary>
  public class DefineElementsEventArgs : EventArgs
  {
    private object _UserData;
    private bool _IsDesignMode;
    private int _ProgressPercent;
    private bool _IsLastRecord;

    /// <summary>
    /// Creates an instance of this class.
    /// </summary>
    /// <param name="userData"><see cref="LL.UserData"/></param>
    /// <param name="isDesignMode">Was a default record used? Set dummy values in this case.</param>
    /// <param name="progressPercent"><see cref="LL.ProgressPercent"/></param>
    /// <param name="isLastRecord"><see cref="LL.IsLastRecord"/></param>
    public DefineElementsEventArgs(object userData, bool isDesignMode, int progressPercent, bool isLastRecord)
    {
      _UserData = userData;
      _IsDesignMode = isDesignMode;
      _ProgressPercent = progressPercent;
      _IsLastRecord = isLastRecord;
    }

    /// <summary>
    /// The user data object that was submitted with LL.Print() or LL.Define() or the overloaded ... object.
    /// </summary>
    public object UserData
    {
      get
      {
        return _UserData;
      }
    }

    /// <summary>
    /// Is true if no default record was used
    /// (i.e. if the calculation is run for showing a preview of the list)
    /// so that all attempts to evaluate data should be stopped.
    /// </summary>
    public bool IsDesignMode
    {
      get
      {
        return _IsDesignMode;
      }
    }

    /// <summary>
    /// Defines the amount of data displayed in the progress bar.<br></br>
    /// This is typically passed as <code>records_processed / total_number_of_records * 100</code>.<br></br>
    /// Can be used to determine when the last record is reached.
    /// </summary>
    public int ProgressPercent
    {
      get
      {
        return _ProgressPercent;
      }
      set
      {
        _ProgressPercent = value;
      }
    }

    /// <summary>
    /// Is true if this is the last record being processed; especially important for label studio, as there is no default
    /// expression evaluation before any record is available for generating a sample, as with list studio.
    /// </summary>
    public bool IsLastRecord
    {
      get
      {
        return _IsLastRecord;
      }
      set
      {
        _IsLastRecord = value;
      }
    }

  }

  #endregion

  #region Class DrawUserObjectEventArgs

  /// <summary>
  /// Provides information for the <see cref="LL.DrawUserObject"/> event.
  /// </summary>
  public class DrawUserObjectEventArgs : EventArgs, IDisposable
  {
    private LlDrawUserObj _CallbackData;
    private Graphics _Graphics;

    /// <summary>
    /// Creates an instance of this class.
    /// </summary>
    /// <param name="callbackData">Callback data for the underlying <see cref="LL.DrawUserObject"/> event.</param>
    public DrawUserObjectEventArgs(LlDrawUserObj callbackData)
    {
      _CallbackData = callbackData;
      // _CallbackData must be assigned first, because ClipRectangle reads rcPaint from it to build
      // the clip for the new Graphics.
      _Graphics = GDIPlusHelper.GetGraphicsFromhDC(callbackData.hPaintDC, this.ClipRectangle);
    }
    /// <summary>
    /// Disposes the <see cref="Graphics"/> member object and releases underlying resources.
    /// </summary>
    public void Dispose()
    {
      // Only the Graphics wrapper is disposed here. Graphics must not be used after this call.
      _Graphics.Dispose();
    }

    /// <summary>
    /// Name of the user object.
    /// </summary>
    public string Name
    {
      get
      {
        return _CallbackData.pszName;
      }
    }
    /// <summary>
    /// Parameters with which the user object was defined.
    /// </summary>
    public string Parameters
    {
      get
      {
        return _CallbackData.pszParameters;
      }
    }
    /// <summary>
    /// Contents of the user object.
    /// </summary>
    public string Contents
    {
      get
      {
        return _CallbackData.pszContents;
      }
    }

    /// <summary>
    /// The Graphics object initialized with the printing DC and a clipping rectangle set to the user object's bounds.
    /// You can suspend the clipping rectangle by calling <code>Graphics.ResetClip()</code>.
    /// </summary>
    public Graphics Graphics
    {
      get
      {
        return _Graphics;
      }
    }
    /// <summary>
    /// The rectangle to set the clipping rectangle of the Graphics object of this class, or NULL if
    /// the entire user object should be drawn. This rectangle is preset as clipping rectangle for <see cref="Graphics"/>,
    /// if this is not NULL, so typically you do not need to consider it.
    /// <wrn>It is returned in screen coordinates (pixels) that you cannot use for GDI+ drawing functions directly.
    /// <wrn/>
    /// </summary>
    public Rectangle ClipRectangle
    {
      get
      {
        return (Rectangle)_CallbackData.rcPaint;
      }
    }
    /// <summary>
    /// Returns the original callback data of the underlying Win32 API callback
    /// to provide a possibility to safely access any values that might not be available in this .NET wrapper.
    /// </summary>
    public LlDrawUserObj CallbackData
    {
      get
      {
        return _CallbackData;
      }
    }

  }

  #endregion

  #region Class EditUserObjectEventArgs

  /// <summary>
  /// Provides information for the <see cref="LL.EditUserObject"/> event.
  /// </summary>
  public class EditUserObjectEventArgs : EventArgs
  {
    private LlEditUserObj _CallbackData;

    /// <summary>
    /// Creates an instance of this class.
    /// </summary>
    /// <param name="callbackData">Callback data for the underlying <see cref="LL.EditUserObject"/> event.</param>
    public EditUserObjectEventArgs(LlEditUserObj callbackData)
    {
      _CallbackData = callbackData;
    }

    /// <summary>
    /// Name of the user object.
    /// </summary>
    public string Name
    {
      get
      {
        return _CallbackData.pszName;
      }
    }
    /// <summary>
    /// Parameters with which the user object was defined.
    /// </summary>
    public string Parameters
    {
      get
      {
        return _CallbackData.pszParameters;
      }
      set
      {
        _CallbackData.pszParameters = value;
      }
    }
    /// <summary>
    /// Window for user interaction.
    /// </summary>
    public IWin32Window DesignerWindow
    {
      get
      {
        // Each read creates a new wrapper around the callback's window handle.
        return new DesignerWindow(_CallbackData.hWnd);
      }
    }
    /// <summary>
    /// Returns the original callback data of the underlying Win32 API callback
    /// to provide a possibility to safely access any values that might not be available in this .NET wrapper.
    /// </summary>
    public LlEditUserObj CallbackData
    {
      get
      {
        return _CallbackData;
      }
    }
  }

  #endregion

  #region Class ShowHelpEventArgs

  /// <summary>
  /// Provides information for the <b><see cref="LL.ShowHelp"/></b> event.
  /// </summary>
  public class ShowHelpEventArgs : EventArgs
  {
    private LlHelpType _HelpType;
    private int _ContextId;
    private bool _IsProcessed;
    private IWin32Window _DesignerWindow;

    /// <summary>
    /// Creates an instance of this class.
    /// </summary>
    /// <param name="helpType"><see cref="HelpType"/></param>
    /// <param name="contextId"><see cref="ContextId"/></param>
    /// <param name="designerWindow"><see cref="DesignerWindow"/></param>
    public ShowHelpEventArgs(LlHelpType helpType, int contextId, IWin32Window designerWindow)
    {
      _HelpType = helpType;
      _ContextId = contextId;
      _DesignerWindow = designerWindow;
      // IsProcessed starts false and stays so unless a handler sets it.
      _IsProcessed = false;
    }
    /// <summary>
    /// The type of the help topic.
    /// </summary>
    public LlHelpType HelpType
    {
      get
      {
        return _HelpType;
      }
    }
    /// <summary>
    /// The context id of the help topic.
    /// </summary>
    public int ContextId
    {
      get
      {
        return _ContextId;
      }
    }
    /// <summary>
    /// You must set this property to true in your event handler if you handled this event by showing
    /// a help topic (i.e. if your help ids are present in the help files delivered with list &amp; label).
    /// </summary>
    public bool IsProcessed
    {
      set
      {
        _IsProcessed = value;
      }
      get
      {
        return _IsProcessed;
      }

    }
    /// <summary>
    /// Window to be used as parent window for your help browser to be displayed.
    /// </summary>
    public IWin32Window DesignerWindow
    {
      get
      {
        return _DesignerWindow;
      }
    }
  }

  #endregion

  #region Class EnableMenuEventArgs

  /// <summary>
  /// Provides information for the <see cref="LL.EnableMenu"/> event.
  /// </summary>
  public class EnableMenuEventArgs : EventArgs
  {
    private IntPtr _Handle;
    private IWin32Window _DesignerWindow;

    /// <summary>
    /// Creates an instance of this class.
    /// </summary>
    /// <param name="handle"><see cref="Handle"/></param>
    /// <param name="designerWindow"><see cref="DesignerWindow"/></param>
    public EnableMenuEventArgs(IntPtr handle, IWin32Window designerWindow)
    {
      _Handle = handle;
      _DesignerWindow = designerWindow;
    }

    /// <summary>
    /// Handle of the menu - to be passed to Windows API functions.
    /// </summary>
    public IntPtr Handle
    {
      get
      {
        return _Handle;
      }
    }
    /// <summary>
    /// Window for user interaction.
    /// </summary>
    public IWin32Window DesignerWindow
    {
      get
      {
        return _DesignerWindow;
      }
    }
  }

  #endregion

  #region Class ModifyMenuEventArgs

  /// <summary>
  /// Provides information for the <see cref="LL.ModifyMenu"/> event.
  /// </summary>
  public class ModifyMenuEventArgs : EventArgs
  {
    private IntPtr _Handle;
    private IWin32Window _DesignerWindow;

    /// <summary>
    /// Creates an instance of this class.
    /// </summary>
    /// <param name="handle"><see cref="Handle"/></param>
    /// <param name="designerWindow"><see cref="DesignerWindow"/></param>
    public ModifyMenuEventArgs(IntPtr handle, IWin32Window designerWindow)
    {
      _Handle = handle;
      _DesignerWindow = designerWindow;
    }

    /// <summary>
    /// Handle of the menu - to be passed to Windows API functions.
    /// </summary>
    public IntPtr Handle
    {
      get
      {
        return _Handle;
      }
    }
    /// <summary>
    /// Window for user interaction.
    /// </summary>
    public IWin32Window DesignerWindow
    {
      get
      {
        return _DesignerWindow;
      }
    }
  }

  #endregion

  #region Class SelectMenuEventArgs

  /// <summary>
  /// Provides information for the <b><see cref="LL.SelectMenu"/></b> event.
  /// </summary>
  public class SelectMenuEventArgs : EventArgs
  {
    private IntPtr _Handle;
    private bool _IsProcessed;
    private IWin32Window _DesignerWindow;

    /// <summary>
    /// Creates an instance of this class.
    /// </summary>
    /// <param name="handle"><see cref="Handle"/></param>
    /// <param name="designerWindow"><see cref="DesignerWindow"/></param>
    public SelectMenuEventArgs(IntPtr handle, IWin32Window designerWindow)
    {
      _Handle = handle;
      _DesignerWindow = designerWindow;
      // IsProcessed starts false and stays so unless a handler sets it.
      _IsProcessed = false;
    }
    /// <summary>
    /// Handle of the selected menu - to be passed to Windows API functions.
    /// </summary>
    public IntPtr Handle
    {
      get
      {
        return _Handle;
      }
    }
    /// <summary>
    /// You must set this property to true in your event handler if you handled this event.
    /// </summary>
    public bool IsProcessed
    {
      set
      {
        _IsProcessed = value;
      }
      get
      {
        return _IsProcessed;
      }
    }
    /// <summary>
    /// Window for user interaction.
    /// </summary>
    public IWin32Window DesignerWindow
    {
      get
      {
        return _DesignerWindow;
      }
    }
  }

  #endregion

  #region Class ViewerButtonStateEventArgs

  /// <summary>
  /// Provides information for the <see cref="LL.ViewerButtonState"/> event.
  /// </summary>
  public class ViewerButtonStateEventArgs : EventArgs
  {
    private int _Id;
    private LlViewerButtonState _State;
    private IWin32Window _ViewerWindow;

    /// <summary>
    /// Creates an instance of this class.
    /// </summary>
    /// <param name="id"><see cref="Id"/></param>
    /// <param name="state"><see cref="State"/></param>
    /// <param name="viewerWindow"><see cref="ViewerWindow"/></param>
    public ViewerButtonStateEventArgs(int id, LlViewerButtonState state, IWin32Window viewerWindow)
    {
      _Id = id;
      _State = state;
      _ViewerWindow = viewerWindow;
    }

    /// <summary>
    /// The button's id.
    /// </summary>
    public int Id
    {
      get
      {
        return _Id;
      }
    }
    /// <summary>
    /// Returns or sets the current state of the button.
    /// </summary>
    public LlViewerButtonState State
    {
      set
      {
        _State = value;
      }
      get
      {
        return _State;
      }
    }
    /// <summary>
    /// Window for user interaction.
    /// </summary>
    public IWin32Window ViewerWindow
    {
      get
      {
        return _ViewerWindow;
      }
    }
  }

  #endregion

  #region Class ViewerButtonClickedEventArgs

  /// <summary>
  /// Provides information for the <b><see cref="LL.ViewerButtonClicked"/></b> event.
  /// </summary>
  public class ViewerButtonClickedEventArgs : EventArgs
  {
    private int _Id;
    private bool _IsProcessed;
    private IWin32Window _ViewerWindow;

    /// <summary>
    /// Creates an instance of this class.
    /// </summary>
    /// <param name="id"><see cref="Id"/></param>
    /// <param name="viewerWindow"><see cref="ViewerWindow"/></param>
    public ViewerButtonClickedEventArgs(int id, IWin32Window viewerWindow)
    {
      _Id = id;
      _ViewerWindow = viewerWindow;
      // IsProcessed starts false and stays so unless a handler sets it.
      _IsProcessed = false;
    }
    /// <summary>
    /// The clicked button's id.
    /// </summary>
    public int Id
    {
      get
      {
        return _Id;
      }
    }
    /// <summary>
    /// You must set this property to true in your event handler if you handled this event.
    /// </summary>
    public bool IsProcessed
    {
      set
      {
        _IsProcessed = value;
      }
      get
      {
        return _IsProcessed;
      }
    }
    /// <summary>
    /// Window for user interaction.
    /// </summary>
    public IWin32Window ViewerWindow
    {
      get
      {
        return _ViewerWindow;
      }
    }
  }

  #endregion

  #region Class VariableHelpTextEventArgs

  /// <summary>
  /// Provides information about a variable's name and requests the help text for that variable.
  /// Implements the <b><see cref="LL.GetVariableHelpText"/></b> event.
  /// </summary>
  public class VariableHelpTextEventArgs : EventArgs
  {
    private string _Name;
    private string _HelpText;

    /// <summary>
    /// Creates an instance of this class.
    /// </summary>
    /// <param name="name"><see cref="Name"/></param>
    public VariableHelpTextEventArgs(string name)
    {
      _Name = name;
      // HelpText starts as an empty string, not null, so an unhandled request yields no text.
      _HelpText = "";
    }
    /// <summary>
    /// Variable's name.
    /// </summary>
    public string Name
    {
      get
      {
        return _Name;
      }
    }
    /// <summary>
    /// Must set this property to contain the variable's help text in your event handler.
    /// </summary>
    public string HelpText
    {
      set
      {
        _HelpText = value;
      }
      get
      {
        return _HelpText;
      }
    }
  }

  #endregion

  #region Class ExpressionErrorEventArgs

  /// <summary>
  /// Supports notification about an occured error while evaluating expressions
  /// Implements the <b><see cref="LL.EvaluateError"/></b> event.
  /// </summary>
  public class ExpressionErrorEventArgs : EventArgs
  {
    private string _ErrorText;

    /// <summary>
    /// Creates an instance of this class (internal).
    /// </summary>
    /// <param name="errorText"><see cref="ErrorText"/></param>
    public ExpressionErrorEventArgs(string errorText)
    {
      _ErrorText = errorText;
    }
    /// <summary>
    /// A textual description of the error that has occured.
    /// (HTML formatted - use <pg>HtmlString</pg> to convert to text.)
    /// </summary>
    public string ErrorText
    {
      get
      {
        return _ErrorText;
      }
    }
  }

  #endregion

  #region Class EvaluateEventArgs

  /// <summary>
  /// Provides information for the <see cref="LL.Evaluate"/> event.
  /// </summary>
  public class EvaluateEventArgs : EventArgs
  {
    private LlExtFct _CallbackData;

    /// <summary>
    /// Creates an instance of this class.
    /// </summary>
    /// <param name="callbackData">Callback data for the underlying <see cref="LL.Evaluate"/> event.</param>
    public EvaluateEventArgs(LlExtFct callbackData)
    {
      _CallbackData = callbackData;
    }
    /// <summary>
    /// Returns the original callback data of the underlying Win32 API callback
    /// to provide a possibility to safely access any values that might not be available in this .NET wrapper.
    /// </summary>
    public LlExtFct CallbackData
    {
      get
      {
        return _CallbackData;
      }
    }
    /// <summary>
    /// Contents passed for evaluation.
    /// </summary>
    public string Contents
    {
      get
      {
        return _CallbackData.pszContents;
      }
    }
    /// <summary>
    /// Determines if the calculation will have access to a valid node or if the preview mode is active.
    /// If false, the event handler must not ask for information from the expected data source.
    /// </summary>
    public bool Evaluate
    {
      get { return _CallbackData.bEvaluate; }
    }
    /// <summary>
    /// You have to set this variable to the entry's new value.
    /// </summary>
    public string NewValue
    {
      get
      {
        return _CallbackData.szNewValue;
      }
      set
      {
        _CallbackData.szNewValue = value;
      }
    }
    /// <summary>
    /// Set this member to true if any error or problem occurred and make sure that the error text is provided
    /// with the <see cref="ErrorText"/> property.
    /// </summary>
    public bool HasError
    {
      get
      {
        return _CallbackData.bError;
      }
      set
      {
        _CallbackData.bError = value;
      }
    }
    /// <summary>
    /// Must be filled in with an error text description if the handler set the <see cref="HasError"/> member.
    /// </summary>
    public string ErrorText
    {
      get
      {
        return _CallbackData.szError;
      }
      set
      {
        _CallbackData.szError = value;
      }
    }

  }

  #endregion

  #region Class ChangeDCPropertiesCreateEventArgs

  /// <summary>
  /// Provides information for the <see cref="LL.ChangeDCPropertiesCreate"/> event.
  /// </summary>
  public class ChangeDCPropertiesCreateEventArgs : EventArgs
  {
    private LlPrinter _CallbackData;

    /// <summary>
    /// Creates an instance of this class.
    /// </summary>
    /// <param name="callbackData">Callback data for the underlying <see cref="LL.ChangeDCPropertiesCreate"/> event.</param>
    public ChangeDCPropertiesCreateEventArgs(LlPrinter callbackData)
    {
      _CallbackData = callbackData;
    }

    /// <summary>
    /// Returns or sets the DC which was passed into the Print method.
    /// </summary>
    public IntPtr Handle
    {
      set
      {
        // The handle is narrowed to int to fit the callback field. In a 64-bit process, a handle
        // value outside the int range makes this explicit conversion throw OverflowException.
        _CallbackData.hDC = (int)value;
      }
      get
      {
        return (IntPtr)_CallbackData.hDC;
      }
    }

    /// <summary>
    /// Returns the original callback data of the underlying Win32 API callback
    /// to provide a possibility to safely access any values that might not be available in this .NET wrapper.
    /// </summary>
    public LlPrinter CallbackData
    {
      get
      {
        return _CallbackData;
      }
    }

  }

  #endregion

  #region Class ChangeDCPropertiesPageEventArgs

  /// <summary>
  /// Provides information for the <see cref="LL.ChangeDCPropertiesPage"/> event.
  /// </summary>
  public class ChangeDCPropertiesPageEventArgs : EventArgs
  {
    private LlPrinter _CallbackData;

    /// <summary>
    /// Creates an instance of this class.
    /// </summary>
    /// <param name="callbackData">Callback data for the underlying <see cref="LL.ChangeDCPropertiesPage"/> event.</param>
    public ChangeDCPropertiesPageEventArgs(LlPrinter callbackData)
    {
      _CallbackData = callbackData;
    }

    /// <summary>
    /// Returns or sets the DC which was passed into the Print method.
    /// </summary>
    public IntPtr Handle
    {
      set
      {
        _CallbackData.hDC = (int)value;
      }
      get
      {
        return (IntPtr)_CallbackData.hDC;
      }
    }

    /// <summary>
    /// Returns the original callback data of the underlying Win32 API callback
    /// to provide a possibility to safely access any values that might not be available in this .NET wrapper.
    /// </summary>
    public LlPrinter CallbackData
    {
      get
      {
        return _CallbackData;
      }
    }

  }

  #endregion

  #region Class ChangeDCPropertiesDocEventArgs

  /// <summary>
  /// Provides information for the <see cref="LL.ChangeDCPropertiesDoc"/> event.
  /// </summary>
  public class ChangeDCPropertiesDocEventArgs : EventArgs
  {
    private LlPrinter _CallbackData;

    /// <summary>
    /// Creates an instance of this class.
    /// </summary>
    /// <param name="callbackData">Callback data for the underlying <see cref="LL.ChangeDCPropertiesDoc"/> event.</param>
    public ChangeDCPropertiesDocEventArgs(LlPrinter callbackData)
    {
      _CallbackData = callbackData;
    }

    /// <summary>
    /// Returns or sets the DC which was passed into the Print method.
    /// </summary>
    public IntPtr Handle
    {
      set
      {
        _CallbackData.hDC = (int)value;
      }
      get
      {
        return (IntPtr)_CallbackData.hDC;
      }
    }

    /// <summary>
    /// Returns the original callback data of the underlying Win32 API callback
    /// to provide a possibility to safely access any values that might not be available in this .NET wrapper.
    /// </summary>
    public LlPrinter CallbackData
    {
      get
      {
        return _CallbackData;
      }
    }

  }

  #endregion

  #region Class InfoMeterEventArgs

  /// <summary>
  /// Provides information for the <see cref="LL.InfoMeter"/> event.
  /// </summary>
  public class InfoMeterEventArgs : EventArgs
  {
    private LlMeterInfo _CallbackData;

    /// <summary>
    /// Creates an instance of this class.
    /// </summary>
    /// <param name="callbackData">Callback data for the underlying <see cref="LL.InfoMeter"/> event.</param>
    public InfoMeterEventArgs(LlMeterInfo callbackData)
    {
      _CallbackData = callbackData;
    }
    /// <summary>
    /// Returns the original callback data of the underlying Win32 API callback
    /// to provide a possibility to safely access any values that might not be available in this .NET wrapper.
    /// </summary>
    public LlMeterInfo CallbackData
    {
      get
      {
        return _CallbackData;
      }
    }
    /// <summary>
    /// <pg>/DIALOGPARENT</pg>
    /// </summary>
    public IWin32Window DesignerWindow
    {
      get
      {
        // Each read creates a new wrapper around the callback's window handle.
        return new DesignerWindow(_CallbackData.hWnd);
      }
    }
    /// <summary>
    /// Determines for which job this callback is being fired.
    /// </summary>
    public LlMeterJob JobType
    {
      get
      {
        return (LlMeterJob)_CallbackData.nJob;
      }
    }
    /// <summary>
    /// Should be displayed as label or similar control contents: "Processing object ..."
    /// </summary>
    public int CurrentObject
    {
      get
      {
        return _CallbackData.nCurrent;
      }
    }
    /// <summary>
    /// The total number of objects to process.
    /// </summary>
    public int ObjectCount
    {
      get
      {
        return _CallbackData.nTotal;
      }
    }
    /// <summary>
    /// Should be set as show progress bar position.
    /// </summary>
    public int ProgressPercent
    {
      get
      {
        // A total of zero returns 0 instead of dividing by zero. This covers jobs that report no
        // objects.
        if (this.ObjectCount == 0)
        {
          return 0;
        }
        // The multiplication by 100 comes before the division, so integer division does not
        // truncate every partial result to 0. For example, 3 of 8 gives 300 / 8 = 37. The product
        // overflows int once the current count exceeds about 21 million.
        return (int)(100 * this.CurrentObject / this.ObjectCount);
      }
    }
  }

  #endregion

  #region Class DrawTableLineEventArgs

  /// <summary>
  /// Provides information for the <see cref="LL.DrawTableLine"/> event.
  /// </summary>
  public class DrawTableLineEventArgs : EventArgs, IDisposable
  {
    private LlTableLine _CallbackData;
    private Graphics _Graphics;

    /// <summary>
    /// Creates an instance of this class.
    /// </summary>
    /// <param name="callbackData">Callback data for the underlying <see cref="LL.DrawTableLine"/> event.</param>
    public DrawTableLineEventArgs(LlTableLine callbackData)
    {
      _CallbackData = callbackData;
      // The order matters here too: ClipRectangle depends on the callback data just stored.
      _Graphics = GDIPlusHelper.GetGraphicsFromhDC(callbackData.hPaintDC, this.ClipRectangle);
    }
    /// <summary>
    /// Disposes the <see cref="Graphics"/> member object and releases underlying resources.
    /// </summary>
    public void Dispose()
    {
      _Graphics.Dispose();
    }


    /// <summary>
    /// The Graphics object initialized with the display/printing DC and a clipping rectangle set to the table's bounds.
    /// You can suspend the clipping rectangle by calling <code>Graphics.ResetClip()</code>.
    /// </summary>
    public Graphics Graphics
    {
      get
      {
        return _Graphics;
      }
    }

    /// <summary>
    /// The rectangle to set the clipping rectangle of the Graphics object of this class The clipping rectangle will be exactly the table's bounding box.
    /// This rectangle is preset as a clipping rectangle of <see cref="Graphics"/> already, so typically you do not need to consider this property.
    /// <wrn>It is returned in screen coordinates (pixels) that you cannot use for GDI+ drawing functions directly.<wrn/>
    /// </summary>
    public Rectangle ClipRectangle
    {
      get
      {
        Rectangle r = (Rectangle)_CallbackData.rcPaint;
        return r;
      }
    }

    /// <summary>
    /// Indicator the type of line currently being painted.
    /// </summary>
    public LlTableLineType LineType
    {
      get
      {
        return (LlTableLineType)_CallbackData.nType;
      }
    }
    /// <summary>
    /// Number of the current physical table row. The first row of a table receives 1 here.
    /// </summary>
    public int PageLineIndex
    {
      get
      {
        return _CallbackData.nPageLine;
      }
    }
    /// <summary>
    /// Number of the current logical table row. The first row that is filled with table data often receives
    /// 1 here and then has the same value as nPageLine, but can be determined through SortGroupInfo of the
    /// table object and the line_type variable.
    /// </summary>
    public int LineIndex
    {
      get
      {
        return _CallbackData.nLine;
      }
    }
    /// <summary>
    /// Determines if the line that is currently being displayed is pared (true) or unpaired (false).
    /// <note>This corresponds to an even or add PageLineIndex, but can be different when lines other than just the normal
    /// table lines are passed.</note>
    /// </summary>
    public bool IsZebra
    {
      get
      {
        return _CallbackData.bZebra;
      }
    }
    /// <summary>
    /// Returns the original callback data of the underlying Win32 API callback
    /// to provide a possibility to safely access any values that might not be available in this .NET wrapper.
    /// </summary>
    public LlTableLine CallbackData
    {
      get
      {
        return _CallbackData;
      }
    }

  }

  #endregion

  #region Class DrawTableFieldEventArgs

  /// <summary>
  /// Provides information for the <see cref="LL.DrawTableField"/> event.
  /// </summary>
  public class DrawTableFieldEventArgs : EventArgs, IDisposable
  {
    private LlTableField _CallbackData;
    private Graphics _Graphics;

    /// <summary>
    /// Creates an instance of this class.
    /// </summary>
    /// <param name="callbackData">Callback data for the underlying <see cref="LL.DrawTableField"/> event.</param>
    public DrawTableFieldEventArgs(LlTableField callbackData)
    {
      _CallbackData = callbackData;
      // The order matters here too: ClipRectangle depends on the callback data just stored.
      _Graphics = GDIPlusHelper.GetGraphicsFromhDC(callbackData.hPaintDC, this.ClipRectangle);
    }
    /// <summary>
    /// Disposes the <see cref="Graphics"/> member object and releases underlying resources.
    /// </summary>
    public void Dispose()
    {
      _Graphics.Dispose();
    }

    /// <summary>
    /// The Graphics object initialized with the display/printing DC and a clipping rectangle set to the table cell's bounds
    /// minus the border width as set with the Designer (i.e. a rectangle with 4 units less width and height than the cell's actual
    /// boundaries).<br></br>
    /// You can suspend the clipping rectangle by calling <code>Graphics.ResetClip()</code>.
    /// </summary>
    public Graphics Graphics
    {
      get
      {
        return _Graphics;
      }
    }
    /// <summary>
    /// The rectangle to set the clipping rectangle of the Graphics object of this class. This is usually just the cell's boundaries
    /// minus the border. It must not be empty.
    /// This rectangle is preset as a clipping rectangle of <see cref="Graphics"/> already, so typically you do not need to consider this property.<br></br>
    /// <wrn>It is returned in screen coordinates (pixels) that you cannot use for GDI+ drawing functions directly.<wrn/></br>
    /// </summary>
    public Rectangle ClipRectangle
    {
      get
      {
        return (Rectangle)_CallbackData.rcPaint;
      }
    }

    /// <summary>
    /// Indicator the type of line currently being painted.
    /// </summary>
    public LlTableLineType LineType
    {
      get
      {
        return (LlTableLineType)_CallbackData.nType;
      }
    }
    /// <summary>
    /// The index of the column that is currently being painted. The index identifier is the one that
    /// is returned from the <see cref="TableColumn.Index"/> property of the column
    /// object - not the zero-based number of the column in the column collection (TableColumn.Position).<br></br>
    /// Negative numbers can be used for user-defined lines, where you can define your own columns that do not correspond
    /// to actual table columns.
    /// </summary>
    public int FieldIndex
    {
      get
      {
        return _CallbackData.nIndex;
      }
    }
    /// <summary>
    /// The line definition number of the current line. This number is determined by the text before the semicolon in MetaLine entries; The FieldLine in a list definition
    /// has this number set to 0
    /// </summary>
    public int LineDefinition
    {
      get
      {
        return _CallbackData.nLineDef;
      }
    }

    /// <summary>
    /// The calculated margins of the div and span spacing values. The span spacing is already subtracted from <see cref="ClipRectangle"/> and can be ignored.
    /// </summary>
    public Rectangle Spacing
    {
      get
      {
        return (Rectangle)_CallbackData.rcSpacing;
      }
    }
    /// <summary>
    /// Returns the original callback data of the underlying Win32 API callback
    /// to provide a possibility to safely access any values that might not be available in this .NET wrapper.
    /// </summary>
    public LlTableField CallbackData
    {
      get
      {
        return _CallbackData;
      }
    }
  }

  #endregion

  #region Class DrawProjectEventArgs

  /// <summary>
  /// Provides information for the <see cref="LL.DrawProject"/> event.
  /// </summary>
  public class DrawProjectEventArgs : EventArgs, IDisposable
  {
    private LlProjectStruct _CallbackData;
    private Graphics _Graphics;

    /// <summary>
    /// Creates an instance of this class.
    /// </summary>
    /// <param name="callbackData">Callback data for the underlying <see cref="LL.DrawProject"/> event.</param>
    public DrawProjectEventArgs(LlProjectStruct callbackData)
    {
      _CallbackData = callbackData;
      // The order matters here too: ClipRectangle depends on the callback data just stored.
      _Graphics = GDIPlusHelper.GetGraphicsFromhDC(callbackData.hPaintDC, this.ClipRectangle);
    }
    /// <summary>
    /// Disposes the <see cref="Graphics"/> member object and releases underlying resources.
    /// </summary>
    public void Dispose()
    {
      _Graphics.Dispose();
    }

    /// <summary>
    /// The Graphics object initialized with the display/printing DC and a clipping rectangle set to the page's bounds.
    /// You can suspend the clipping rectangle by calling <code>Graphics.ResetClip()</code>.
    /// </summary>
    public Graphics Graphics
    {
      get
      {
        return _Graphics;
      }
    }
    /// <summary>
    /// The rectangle to set the clipping rectangle of the Graphics object of this class, or <b>Rectangle.Empty</b>
    /// if everything should be drawn (<see cref="IsDesignerPreview"/> is true).
    /// This rectangle is preset as a clipping rectangle of <see cref="Graphics"/> already, so typically you do not need to consider this property.
    /// <wrn>It is returned in screen coordinates (pixels) that you cannot use for GDI+ drawing functions directly.<wrn/>
    /// </summary>
    public Rectangle ClipRectangle
    {
      get
      {
        return (Rectangle)_CallbackData.rcPaint;
      }
    }
    /// <summary>
    /// Determines if the callback is fired before paining all page objects other object was painted.
    /// </summary>
    public bool IsBeforePaint
    {
      get
      {
        return _CallbackData.bPreDraw;
      }
    }
    /// <summary>
    /// Determines if the previewer is used in the list designer and the preview of the label
    /// should be drawn up to the specified limit. It is only then that the DrawProject event is fired for the previewer.
    /// </summary>
    public bool IsDesignerPreview
    {
      get
      {
        return _CallbackData.bDesignerPreview;
      }
    }
    /// <summary>
    /// Returns the original callback data of the underlying Win32 API callback
    /// to provide a possibility to safely access any values that might not be available in this .NET wrapper.
    /// </summary>
    public LlProjectStruct CallbackData
    {
      get
      {
        return _CallbackData;
      }
    }
  }

  #endregion

  #region Class DrawPageEventArgs

  /// <summary>
  /// Provides information for the <see cref="LL.DrawPage"/> event.
  /// </summary>
  public class DrawPageEventArgs : EventArgs, IDisposable
  {
    private LlPage _CallbackData;
    private Graphics _Graphics;

    /// <summary>
    /// Creates an instance of this class.
    /// </summary>
    /// <param name="callbackData">Callback data for the underlying <see cref="LL.DrawPage"/> event.</param>
    public DrawPageEventArgs(LlPage callbackData)
    {
      _CallbackData = callbackData;
      // No clip rectangle is passed, so the page Graphics covers the whole DC surface.
      _Graphics = GDIPlusHelper.GetGraphicsFromhDC(callbackData.hPaintDC);
    }
    /// <summary>
    /// Disposes the <see cref="Graphics"/> member object and releases underlying resources.
    /// </summary>
    public void Dispose()
    {
      _Graphics.Dispose();
    }

    /// <summary>
    /// The Graphics object initialized with the display/printing DC. There is no clipping applied.
    /// You can suspend clipping by calling <code>Graphics.ResetClip()</code>.
    /// </summary>
    public Graphics Graphics
    {
      get
      {
        return _Graphics;
      }
    }

    /// <summary>
    /// Determines if the callback is fired before paining all page objects other object was painted.
    /// </summary>
    public bool IsBeforePaint
    {
      get
      {
        return _CallbackData.bPreDraw;
      }
    }
    /// <summary>
    /// Determines if the previewer is used in the list designer and the preview of the label
    /// should be drawn up to the specified limit. It is only then that the DrawPage event is fired for the previewer.
    /// </summary>
    public bool IsDesignerPreview
    {
      get
      {
        return _CallbackData.bDesignerPreview;
      }
    }
    /// <summary>
    /// Returns the original callback data of the underlying Win32 API callback
    /// to provide a possibility to safely access any values that might not be available in this .NET wrapper.
    /// </summary>
    public LlPage CallbackData
    {
      get
      {
        return _CallbackData;
      }
    }
  }

  #endregion

  #region Class DrawObjectEventArgs

  /// <summary>
  /// Provides information for the <see cref="LL.DrawObject"/> event.
  /// </summary>
  public class DrawObjectEventArgs : EventArgs, IDisposable
  {
    private LlObject _CallbackData;
    private bool _HideObject;
    private Graphics _Graphics;

    /// <summary>
    /// Creates an instance of this class.
    /// </summary>
    /// <param name="callbackData">Callback data for the underlying <see cref="LL.DrawObject"/> event.</param>
    public DrawObjectEventArgs(LlObject callbackData)
    {
      _CallbackData = callbackData;
      // The object is drawn unless a handler sets HideObject.
      _HideObject = false;
      // The order matters here too: ClipRectangle depends on the callback data just stored.
      _Graphics = GDIPlusHelper.GetGraphicsFromhDC(callbackData.hPaintDC, this.ClipRectangle);
    }
    /// <summary>
    /// Disposes the <see cref="Graphics"/> member object and releases underlying resources.
    /// </summary>
    public void Dispose()
    {
      _Graphics.Dispose();
    }

    /// <summary>
    /// The Graphics object initialized with the display/printing DC and a clipping rectangle set to the page's bounds.
    /// You can suspend the clipping rectangle by calling <code>Graphics.ResetClip()</code>.
    /// </summary>
    public Graphics Graphics
    {
      get
      {
        return _Graphics;
      }
    }

    /// <summary>
    /// The rectangle to set the clipping rectangle of the Graphics object of this class If the object should be drawn in page preview mode for most object types.
    /// This rectangle is preset as a clipping rectangle of <see cref="Graphics"/> already, so typically you do not need to consider this property.
    /// <wrn>It is returned in screen coordinates (pixels) that you cannot use for GDI+ drawing functions directly.<wrn/>
    /// </summary>
    public Rectangle ClipRectangle
    {
      get
      {
        return (Rectangle)_CallbackData.rcPaint;
      }
    }
    /// <summary>
    /// The type of the list & label object.
    /// </summary>
    public LlObjectType ObjectType
    {
      get
      {
        return (LlObjectType)_CallbackData.nType;
      }
    }
    /// <summary>
    /// The name of the list & label object that is being painted. This property can be NULL.
    /// </summary>
    public string Name
    {
      get
      {
        return _CallbackData.pszName;
      }
    }
    /// <summary>
    /// Calling this event before painting an object (IsBeforePaint is true) the Before*-Events can be
    /// used to store the GDI attributes like fonts and pens. These attributes are stored in a stack. So you can
    /// the stored values here.
    /// Calling the event after painting an object (IsBeforePaint is false) the After*-Events restore the
    /// last stored attributes. So you do not need to call Set*-Function to restore initial values.
    /// </summary>
    public bool IsBeforePaint
    {
      get
      {
        return _CallbackData.bPreDraw;
      }
    }
    /// <summary>
    /// True is the current object has been shifted down to a new row or page because of the common list & label functionality 'split to next row'
    /// or 'next page', so it should invisible (not drawn).
    /// <wrn>Do not set this to true otherwise you will cause strange errors in list &amp; label's page calculations!<wrn/>
    /// </summary>
    public bool HideObject
    {
      get
      {
        return _HideObject;
      }
      set
      {
        _HideObject = value;
      }
    }
    /// <summary>
    /// Returns the original callback data of the underlying Win32 API callback
    /// to provide a possibility to safely access any values that might not be available in this .NET wrapper.
    /// </summary>
    public LlObject CallbackData
    {
      get
      {
        return _CallbackData;
      }
    }

  }

  #endregion

  #region Class HostPrinterEventArgs

  /// <summary>
  /// Provides information for the <see cref="LL.HostPrinter"/> event.
  /// </summary>
  public class HostPrinterEventArgs : EventArgs
  {
    private LlPrinter _CallbackData;
    private int m_ResultValue;

    /// <summary>
    /// Creates an instance of this class.
    /// </summary>
    /// <param name="callbackData">Callback data for the underlying <see cref="LL.HostPrinter"/> event.</param>
    public HostPrinterEventArgs(LlPrinter callbackData)
    {
      _CallbackData = callbackData;
      // ResultValue is held only in this object and never written into the callback data, unlike
      // ResultBuffer, which goes straight into pszBuffer.
      m_ResultValue = 0;
    }

    /// <summary>
    /// Indicates the first evaluation of the output device.
    /// </summary>
    public bool IsFirstPage
    {
      get
      {
        return _CallbackData.bFirst;
      }
    }
    /// <summary>
    /// Indicates if the output is to be performed in conjunction with physical additional
    /// pages that are printed in order to enable two-sided printing.
    /// </summary>
    public bool IsPhysicalPage
    {
      get
      {
        return _CallbackData.bPhysPage;
      }
    }
    /// <summary>
    /// Determines the operation that is to be executed.
    /// </summary>
    public int CommandId
    {
      get
      {
        return _CallbackData.nCmd;
      }
    }
    /// <summary>
    /// Returns the window handle of the designer or viewer.
    /// This parameter can also be null therefore you can check if the call came from the designer or viewer or a user application.
    /// </summary>
    public IntPtr Handle
    {
      get
      {
        return _CallbackData.hWnd;
      }
    }
    /// <summary>
    /// Sets or returns a device context for an internally manufactured Windows printer.
    /// </summary>
    public IntPtr DC
    {
      set
      {
        // Same int narrowing as the other DC setters: an out-of-range 64-bit handle throws
        // OverflowException here.
        _CallbackData.hDC = (int)value;
      }
      get
      {
        return (IntPtr)_CallbackData.hDC;
      }
    }
    /// <summary>
    /// Returns the page orientation defined by the user.
    /// </summary>
    public short Orientation
    {
      set
      {
        _CallbackData.nOrientation = value;
      }
      get
      {
        return _CallbackData.nOrientation;
      }
    }
    /// <summary>
    /// Returns the paper format defined by the user.
    /// </summary>
    public int PaperFormat
    {
      set
      {
        _CallbackData.nPaperFormat = value;
      }
      get
      {
        return _CallbackData.nPaperFormat;
      }
    }
    /// <summary>
    /// Returns the horizontal paper size. The value is returned in large points (1000 per inch).
    /// </summary>
    public int PaperSizeX
    {
      set
      {
        _CallbackData.xPaperSize = value;
      }
      get
      {
        return _CallbackData.xPaperSize;
      }
    }
    /// <summary>
    /// Returns the vertical paper size. The value is returned in large points (1000 per inch).
    /// </summary>
    public int PaperSizeY
    {
      set
      {
        _CallbackData.yPaperSize = value;
      }
      get
      {
        return _CallbackData.yPaperSize;
      }
    }

    /// <summary>
    /// Please see the online documentation on NextRecordEx for the use of the following three members.
    /// </summary>
    public int UniqueNumber
    {
      get
      {
        return _CallbackData.nUniqueNumber;
      }
    }
    public int UniqueNumberCompare
    {
      get
      {
        return _CallbackData.nUniqueNumberCompare;
      }
    }

    /// <summary>
    /// Returns the char buffer to data internally supplied with <see cref="ResultBuffer"/>.
    /// Typically, you don't with <c>LlPrinterCmd.GetVersion</c> and <c>LlPrinterCmd.GetNewRecord</c>.
    /// </summary>
    public int ResultValue
    {
      set
      {
        m_ResultValue = value;
      }
      get
      {
        return m_ResultValue;
      }
    }
    /// <summary>
    /// Passes the information processed by a command. Only needed in special case functions (for example <c>LlPrinterCmd.SetWithQueryPagesAvail</c>).
    /// See the list & label's "com10.pdf" file for details.
    /// </summary>
    public string ResultBuffer
    {
      set
      {
        _CallbackData.pszBuffer = value;
      }
      get
      {
        return _CallbackData.pszBuffer;
      }
    }
    /// <summary>
    /// Returns the original callback data of the underlying Win32 API callback
    /// to provide a possibility to safely access any values that might not be available in this .NET wrapper.
    /// </summary>
    public LlPrinter CallbackData
    {
      get
      {
        return _CallbackData;
      }
    }
  }

  #endregion

  #region Class AutoDefineElementEventArgs

  /// <summary>
  /// Provides information for the <see cref="LL.AutoDefineElement"/> event.
  /// </summary>
  public class AutoDefineElementEventArgs : EventArgs
  {
    private bool _IsDesignMode;
    private string _Name;
    private Object _Value;
    private bool _Suppress;
    private int _ProgressPercent;

    /// <summary>
    /// Creates an instance of this class.
    /// </summary>
    /// <param name="isDesignMode"><see cref="IsDesignMode"/></param>
    /// <param name="name"><see cref="Name"/></param>
    /// <param name="value"><see cref="Value"/></param>
    /// <param name="progressPercent"><see cref="LL.ProgressPercent"/></param>
    public AutoDefineElementEventArgs(bool isDesignMode, string name, object value, int progressPercent)
    {
      _IsDesignMode = isDesignMode;
      _Name = name;
      _Value = value;
      // The variable is added unless a handler sets Suppress.
      _Suppress = false;
      _ProgressPercent = progressPercent;
    }

    /// <summary>
    /// Is true if no default record was used
    /// (i.e. if the calculation is run for showing a preview of the list)
    /// so that all attempts to evaluate data should be stopped.
    /// </summary>
    public bool IsDesignMode
    {
      get
      {
        return _IsDesignMode;
      }
    }
    /// <summary>
    /// The variable's name.<br></br>
    /// For changing properties of existing variables the name may be changed (i.e. for language-specific field names).
    /// </summary>
    public string Name
    {
      get
      {
        return _Name;
      }
      set
      {
        _Name = value;
      }
    }
    /// <summary>
    /// The variable's value. Set this property to the desired variable value.
    /// </summary>
    public object Value
    {
      get
      {
        return _Value;
      }
      set
      {
        _Value = value;
      }
    }
    /// <summary>
    /// Set this property to true to suppress the addition of the new variable. This can be done
    /// in order to skip, for example, record set elements that are not of basic types, such
    /// as byte[] arrays for BLOB data.
    /// </summary>
    public bool Suppress
    {
      get
      {
        return _Suppress;
      }
      set
      {
        _Suppress = value;
      }
    }
    /// <summary>
    /// Defines the amount of data displayed in the progress bar.<br></br>
    /// This is typically passed as <code>records_processed / total_number_of_records * 100</code>.<br></br>
    /// Can be used to determine when the last record is reached.
    /// </summary>
    public int ProgressPercent
    {
      get
      {
        return _ProgressPercent;
      }
      set
      {
        _ProgressPercent = value;
      }
    }
  }

  #endregion

  #region Class AutoDefineNewLineEventArgs

  /// <summary>
  /// Provides information for the <see cref="LL.AutoDefineNewLine"/> event.
  /// </summary>
  public class AutoDefineNewLineEventArgs : EventArgs
  {
    private bool _IsDesignMode;

    /// <summary>
    /// Creates an instance of this class.
    /// </summary>
    /// <param name="isDesignMode">Is true if no default record was used
    /// (i.e. if the calculation is run for showing a preview of the list) so that all attempts to evaluate data should be stopped.</param>
    public AutoDefineNewLineEventArgs(bool isDesignMode)
    {
      _IsDesignMode = isDesignMode;
    }

    /// <summary>
    /// Is true if no default record was used
    /// (i.e. if the calculation is run for showing a preview of the list)
    /// so that all attempts to evaluate data should be stopped.
    /// </summary>
    public bool IsDesignMode
    {
      get
      {
        return _IsDesignMode;
      }
    }
  }

  #endregion

  #region Class AutoDefineNewPageEventArgs

  /// <summary>
  /// Provides information for the <see cref="LL.AutoDefineNewPage"/> event.
  /// </summary>
  public class AutoDefineNewPageEventArgs : EventArgs
  {
    private bool _IsDesignMode;

    /// <summary>
    /// Creates an instance of this class.
    /// </summary>
    /// <param name="isDesignMode"><see cref="IsDesignMode"/></param>
    public AutoDefineNewPageEventArgs(bool isDesignMode)
    {
      _IsDesignMode = isDesignMode;
    }

    /// <summary>
    /// Is true if no default record was used
    /// (i.e. if the calculation is run for showing a preview of the list)
    /// so that all attempts to evaluate data should be stopped.
    /// </summary>
    public bool IsDesignMode
    {
      get
      {
        return _IsDesignMode;
      }
    }
  }

  #endregion

  #region Class CheckFunctionSyntaxEventArgs

  /// <summary>
  /// Provides information for the <see cref="DesignerFunction.CheckFunctionSyntax"/> event.
  /// </summary>
  public class CheckFunctionSyntaxEventArgs : EventArgs
  {
    private LlDesignerFunctionCall _CallbackData;

    public CheckFunctionSyntaxEventArgs(LlDesignerFunctionCall callbackData)
    {
      _CallbackData = callbackData;
    }
    /// <summary>
    /// Name of the function.
    /// </summary>
    public string Name
    {
      get
      {
        return _CallbackData.pszName;
      }
    }
    /// <summary>
    /// The values of the call's arguments, converted to the parameters' types.
    /// </summary>
    public object[] Parameters
    {
      get
      {
        return _CallbackData.pvParameters;
      }
    }
    /// <summary>
    /// Set this to a text that says what is wrong with the call to reject it.
    /// </summary>
    public string ErrorText
    {
      get
      {
        return _CallbackData.szError;
      }
      set
      {
        _CallbackData.szError = value;
      }
    }
  }

  #endregion

  #region Class EvaluateFunctionEventArgs

  /// <summary>
  /// Provides information for the <see cref="DesignerFunction.EvaluateFunction"/> event.
  /// </summary>
  public class EvaluateFunctionEventArgs : EventArgs
  {
    private LlDesignerFunctionCall _CallbackData;

    public EvaluateFunctionEventArgs(LlDesignerFunctionCall callbackData)
    {
      _CallbackData = callbackData;
    }
    public string Name
    {
      get
      {
        return _CallbackData.pszName;
      }
    }
    public object[] Parameters
    {
      get
      {
        return _CallbackData.pvParameters;
      }
    }
    /// <summary>
    /// Set this to the result of the call.
    /// </summary>
    public object ResultValue
    {
      get
      {
        return _CallbackData.pvResult;
      }
      set
      {
        _CallbackData.pvResult = value;
      }
    }
    /// <summary>
    /// Set this to a text that says why the call has no result.
    /// </summary>
    public string ErrorText
    {
      get
      {
        return _CallbackData.szError;
      }
      set
      {
        _CallbackData.szError = value;
      }
    }
  }

  #endregion

  #region Class CreateDesignerObjectEventArgs

  /// <summary>
  /// Provides information for the <see cref="DesignerObject.CreateDesignerObject"/> event.
  /// </summary>
  public class CreateDesignerObjectEventArgs : EventArgs
  {
    private LlDesignerObj _CallbackData;

    public CreateDesignerObjectEventArgs(LlDesignerObj callbackData)
    {
      _CallbackData = callbackData;
    }
    public string Name
    {
      get
      {
        return _CallbackData.pszName;
      }
    }
    /// <summary>
    /// The new object's state, which the project keeps.
    /// </summary>
    public string State
    {
      get
      {
        return _CallbackData.pszState;
      }
      set
      {
        _CallbackData.pszState = value;
      }
    }
    public IWin32Window DesignerWindow
    {
      get
      {
        return new DesignerWindow(_CallbackData.hWnd);
      }
    }
  }

  #endregion

  #region Class EditDesignerObjectEventArgs

  /// <summary>
  /// Provides information for the <see cref="DesignerObject.EditDesignerObject"/> event.
  /// </summary>
  public class EditDesignerObjectEventArgs : EventArgs
  {
    private LlDesignerObj _CallbackData;

    public EditDesignerObjectEventArgs(LlDesignerObj callbackData)
    {
      _CallbackData = callbackData;
    }
    public string Name
    {
      get
      {
        return _CallbackData.pszName;
      }
    }
    /// <summary>
    /// The object's state, which the project keeps.
    /// </summary>
    public string State
    {
      get
      {
        return _CallbackData.pszState;
      }
      set
      {
        _CallbackData.pszState = value;
      }
    }
    /// <summary>
    /// What the designer is to redraw after the edit.
    /// </summary>
    public DesignerObjectUpdateView UpdateView
    {
      get
      {
        return (DesignerObjectUpdateView)_CallbackData.nUpdateView;
      }
      set
      {
        _CallbackData.nUpdateView = (int)value;
      }
    }
    public IWin32Window DesignerWindow
    {
      get
      {
        return new DesignerWindow(_CallbackData.hWnd);
      }
    }
  }

  #endregion

  #region Class DrawDesignerObjectEventArgs

  /// <summary>
  /// Provides information for the <see cref="DesignerObject.DrawDesignerObject"/> event.
  /// </summary>
  public class DrawDesignerObjectEventArgs : EventArgs, IDisposable
  {
    private LlDesignerObj _CallbackData;
    private Graphics _Graphics;

    public DrawDesignerObjectEventArgs(LlDesignerObj callbackData)
    {
      _CallbackData = callbackData;
      _Graphics = GDIPlusHelper.GetGraphicsFromhDC(callbackData.hPaintDC, this.ClipRectangle);
    }
    public void Dispose()
    {
      _Graphics.Dispose();
    }
    public string Name
    {
      get
      {
        return _CallbackData.pszName;
      }
    }
    public string State
    {
      get
      {
        return _CallbackData.pszState;
      }
    }
    public Graphics Graphics
    {
      get
      {
        return _Graphics;
      }
    }
    public Rectangle ClipRectangle
    {
      get
      {
        return (Rectangle)_CallbackData.rcPaint;
      }
    }
    public bool IsDesignerPreview
    {
      get
      {
        return _CallbackData.bDesignerPreview;
      }
    }
  }

  #endregion

  #region Helper classes for passing window handles
  /// <summary>
  /// IWin32Window 
  ///A class that wraps the Windows Window handle for use in dialogs
  /// </summary>
  public class DesignerWindow : IWin32Window
  {
    private IntPtr _Handle;

    [DllImport("user32", ExactSpelling = true)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    static extern int GetActiveWindow();
    internal DesignerWindow()
    {
      // GetActiveWindow returns the active window attached to the calling thread, or zero if there
      // is none.
      this._Handle = (IntPtr)(GetActiveWindow());
    }

    internal DesignerWindow(IntPtr handle)
    {
      this._Handle = handle;
    }

    public IntPtr Handle
    {
      get
      {
        return this._Handle;
      }
    }
  }

  /// <summary>
  /// IWin32Window 
  ///A class that wraps the Windows Window handle for use in dialogs
  /// </summary>
  public class ViewerWindow : IWin32Window
  {
    private IntPtr _Handle;

    [DllImport("user32", ExactSpelling = true)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    static extern int GetActiveWindow();
    internal ViewerWindow()
    {
      // GetActiveWindow returns the active window attached to the calling thread, or zero if there
      // is none.
      this._Handle = (IntPtr)(GetActiveWindow());
    }

    internal ViewerWindow(IntPtr handle)
    {
      this._Handle = handle;
    }

    public IntPtr Handle
    {
      get
      {
        return this._Handle;
      }
    }
  }
  #endregion

  #region GDIPlusHelper class
  /// <summary>
  /// This is a static helper that turns raw device context handles from print callbacks into
  /// scaled, clipped GDI+ Graphics objects.
  /// </summary>
  internal class GDIPlusHelper
  {
    /// <summary>
    /// Gets the object type of hDC.
    /// </summary>
    [DllImport("gdi32.DLL", EntryPoint = "GetObjectType")]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    private static extern int _GetObjectType(int hDC);

    /// <summary>
    /// Internal helper class NOT FOR USE IN YOUR APPLICATION.
    /// </summary>
    private GDIPlusHelper() { }

    /// <summary>
    /// Builds a GDI+ Graphics object from the DC supplied with the .NET Print events.
    /// </summary>
    /// <param name="hDC">The DC for output.</param>
    /// <returns>A Graphics object that can be used in GDI+ drawing functions to draw objects.</returns>
    public static Graphics GetGraphicsFromhDC(IntPtr hDC)
    {
      // Passing Rectangle.Empty means the result has no clip.
      return GDIPlusHelper.GetGraphicsFromhDC(hDC, Rectangle.Empty);
    }

    /// <summary>
    /// Builds a GDI+ Graphics object from the DC supplied with the .NET Print events.
    /// </summary>
    /// <param name="hDC">The DC for output.</param>
    /// <param name="clipRectangle">The bounding box of the clipping region. Should not be empty.</param>
    /// <returns>A Graphics object that can be used in GDI+ drawing functions to draw objects.</returns>
    public static Graphics GetGraphicsFromhDC(IntPtr hDC, Rectangle clipRectangle)
    {
      // Passing IntPtr.Zero as the reference DC takes device parameters from hDC itself.
      return GetGraphicsFromhDC(hDC, IntPtr.Zero, clipRectangle);
    }

    /// <summary>
    /// Builds a GDI+ Graphics object from the DC supplied with the .NET Print events.
    /// </summary>
    /// <param name="hDC">The DC for output.</param>
    /// <param name="refhDC">The DC from which parameters are to be used.</param>
    /// <param name="clipRectangle">The bounding box of the clipping region. Should not be empty.</param>
    /// <returns>A Graphics object that can be used in GDI+ drawing functions to draw objects.</returns>
    public static Graphics GetGraphicsFromhDC(IntPtr hDC, IntPtr refhDC, Rectangle clipRectangle)
    {
      // Every overload ends here, so all event Graphics objects get the same display-DPI scaling
      // and inflated clip.
      Graphics g;
      if (refhDC != IntPtr.Zero)
      {
        // With a reference DC, the device parameters are taken from refhDC while drawing still
        // goes to hDC.
        g = Graphics.FromHdc(hDC, refhDC);
      }
      else
      {
        g = Graphics.FromHdc(hDC);
      }

      // A Graphics for the screen (null window handle) is created only to read the display DPI,
      // which is then used to scale the output surface to match it, and disposed after that.
      Graphics gDisplay = Graphics.FromHwnd(IntPtr.Zero);
      // The transform is cleared before scaling so the ratio below is the only transform applied,
      // whatever the DC surface started with.
      g.ResetTransform();
      // The handle is narrowed to int for the GDI call, so the type check sees only the low 32
      // bits of the handle.
      if (GDIPlusHelper._GetObjectType((int)hDC) == 12) //Metafiles require a different scaling factor
      {
        // This is the same display-to-device ratio as the other branch, multiplied by a fixed
        // factor on both axes. It applies only when the DC reports object type 12.
        g.ScaleTransform(1.042f * gDisplay.DpiX / g.DpiX, 1.042f * gDisplay.DpiY / g.DpiY);
      }
      else
      {
        // The scale maps display-resolution units onto the device. For example, a 96 DPI display
        // and a 600 DPI printer give 96 / 600 = 0.16 on each axis. Drawing done in screen-sized
        // units then lands at the same physical size on paper.
        g.ScaleTransform(gDisplay.DpiX / g.DpiX, gDisplay.DpiY / g.DpiY);
      }
      gDisplay.Dispose();

      // Rectangle.Empty means no clipping: the Graphics keeps the full surface of the DC. This is
      // the case for the single-argument overload and for page drawing.
      if (clipRectangle != Rectangle.Empty)
      {
        Rectangle r = clipRectangle;
        // The clip is grown by 2 units on every side, so edges drawn exactly on the bounds are not
        // cut off. For example, (10, 10, 100, 50) becomes (8, 8, 104, 54).
        r.Inflate(2, 2);
        // The Graphics owns the new Region through its Clip. The caller owns the returned Graphics
        // and must dispose it.
        g.Clip = new Region(r);
      }
      return g;
    }

    /// <summary>
    /// Converts a point-size font height (normal way to express the size of a font for the user)
    /// to a float that can be used with GDI+ functions.
    /// </summary>
    /// <param name="units">The measurement unit for the float parameter.</param>
    /// <param name="fontsize">The point size of the desired font.</param>
    /// <returns></returns>
    public static float GetFontSizeFromPoints(LlUnits units, float fontsize)
    {
      // The point size is converted to the unit system in use. With Inch_1_1000, 10 pt becomes 1.
      // With Millimeter_0_1, 10 pt becomes 25.4. Any other unit returns the value unchanged.
      if (LlUnits.Inch_1_1000 == units)
      {
        fontsize = fontsize / 10;
      }
      else if (LlUnits.Millimeter_0_1 == units)
      {
        fontsize = fontsize * 2.54f;
      }
      return fontsize;
    }
  }
  #endregion

}
