/*
 * Keeps the table fields of list projects: each Add both stores the value by name and defines it
 * on the engine, Clear resets both sides, and enumeration wraps each stored entry as a Field.
 */
using System;
using System.Collections;

namespace evrilix.ListLabel9
{
    /// <summary>
    /// The table fields of list projects.
    /// </summary>
    public class FieldCollection : ElementBaseCollection
    {
        public FieldCollection(ListLabel ll) : base(ll)
        {}

        public override ElementBaseEnumerator GetEnumerator()
        {
            return new FieldEnumerator(m_LL, m_Values);
        }

        /// <summary>
        /// Calls LlDefineFieldStart on the engine before emptying the local dictionary, so that the
        /// engine's field list and this collection are cleared together.
        /// </summary>
        public override void Clear()
        {
            m_LL.Core.LlDefineFieldStart();
            base.Clear();
        }

        protected override void DefineElement(string name, string value)
        {
            m_LL.Core.LlDefineField(name, value);
        }

        protected override void DefineElement(string name, string value, LlFieldType lPara)
        {
            m_LL.Core.LlDefineFieldExt(name, value, lPara);
        }

        protected override void DefineElement(string name, IntPtr value, LlFieldType lPara)
        {
            m_LL.Core.LlDefineFieldExtHandle(name, value, lPara);
        }
    }


    public class FieldEnumerator : ElementBaseEnumerator
	{
        internal FieldEnumerator(ListLabel ll, IDictionary values):base(ll, values)
        {}

        /// <summary>
        /// Each read creates a new Field wrapper around the current name and value; two reads of
        /// the same entry therefore return separate objects.
        /// </summary>
        public override Element Current
        {
            get { return new Field(m_LL, Name, Value); }
        }
    }
}
