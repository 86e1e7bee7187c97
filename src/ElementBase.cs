using System;
using System.Collections;
using System.Globalization;

namespace evrilix.ListLabel9
{
    /// <summary>
    /// Base of one variable or field definition.
    /// </summary>
    public abstract class Element
    {
        protected ListLabel m_LL;
        protected string m_Name;
        protected object m_Value;

        internal Element(ListLabel ll, string name, object value)
        {
            m_LL = ll;
            m_Name = name;
            m_Value = value;
        }

        public string Name
        {
            get { return m_Name; }
        }

        public object Value
        {
            get { return m_Value; }
        }

        /// <summary>
        /// Indicates whether the loaded project uses the element.
        /// </summary>
        public abstract bool IsUsed();
    }

    /// <summary>
    /// Base of the variable and field collections: keeps the values by name and defines each one on
    /// the engine as it is added.
    /// </summary>
    public abstract class ElementBaseCollection : IEnumerable
    {
        protected ListLabel m_LL;
        protected IDictionary m_Values = new Hashtable();

        public ElementBaseCollection(ListLabel ll)
        {
            m_LL = ll;
        }

        public abstract ElementBaseEnumerator GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public virtual void Clear()
        {
            m_Values.Clear();
        }

        protected abstract void DefineElement(string name, string value);

        protected abstract void DefineElement(string name, string value, LlFieldType lPara);

        protected abstract void DefineElement(string name, IntPtr value, LlFieldType lPara);

        public void Add(string name, string value)
        {
            m_Values[name] = value;
            DefineElement(name, value);
        }

        /// <summary>
        /// Adds a .NET value; its type gives the field type (see <see cref="GetFieldType"/>).
        /// </summary>
        public void Add(string name, object value)
        {
            AddElement(name, ToText(value), GetFieldType(value));
        }

        public void Add(string name, string value, LlFieldType fieldType)
        {
            AddElement(name, value, fieldType);
        }

        public void Add(string name, IntPtr handle, LlFieldType fieldType)
        {
            m_Values[name] = handle;
            DefineElement(name, handle, fieldType);
        }

        protected void AddElement(string name, string value, LlFieldType fieldType)
        {
            m_Values[name] = value;
            DefineElement(name, value, fieldType);
        }

        /// <summary>
        /// Strings, null and DBNull are text, numbers numeric, DateTime a date and bool a boolean;
        /// any other value is given as text.
        /// </summary>
        internal static LlFieldType GetFieldType(object value)
        {
            if (value is bool)
                return LlFieldType.Boolean;
            if (value is DateTime)
                return LlFieldType.Date;
            TypeCode code = value == null ? TypeCode.Empty : Type.GetTypeCode(value.GetType());
            if (code >= TypeCode.SByte && code <= TypeCode.Decimal)
                return LlFieldType.Numeric;
            return LlFieldType.Text;
        }

        internal static string ToText(object value)
        {
            if (value == null || value is DBNull)
                return "";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Base of the variable and field enumerators; Current wraps the entry as an element.
    /// </summary>
    public abstract class ElementBaseEnumerator : IEnumerator
    {
        protected ListLabel m_LL;
        private IDictionaryEnumerator m_Enumerator;

        internal ElementBaseEnumerator(ListLabel ll, IDictionary values)
        {
            m_LL = ll;
            m_Enumerator = values.GetEnumerator();
        }

        protected string Name
        {
            get { return (string)m_Enumerator.Key; }
        }

        protected object Value
        {
            get { return m_Enumerator.Value; }
        }

        public abstract Element Current { get; }

        object IEnumerator.Current
        {
            get { return Current; }
        }

        public bool MoveNext()
        {
            return m_Enumerator.MoveNext();
        }

        public void Reset()
        {
            m_Enumerator.Reset();
        }
    }
}
