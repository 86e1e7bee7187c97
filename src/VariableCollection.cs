/*
 * Collects report variables for the print engine and forwards each definition to the matching core
 * call, choosing plain, typed or handle-based variants by overload. Clearing first restarts the
 * engine's variable definitions. User objects are added with a draw or dialog field type, and
 * their optional callbacks are stored on the owning ListLabel under the lower-cased name.
 */
using System;
using System.Collections;

namespace evrilix.ListLabel9
{
    /// <summary>
    /// Summary description for VariableCollection.
    /// </summary>
    public class VariableCollection : ElementBaseCollection
    {
        public VariableCollection(ListLabel ll) : base(ll)
        {}

        public override ElementBaseEnumerator GetEnumerator()
        {
            // Hands the shared values dictionary to an enumerator that wraps each entry as a
            // Variable.
            return new VariableEnumerator(m_LL, m_Values);
        }

        public override void Clear()
        {
            // Resets the engine's variable definitions before clearing the local list, so both
            // start empty.
            m_LL.Core.LlDefineVariableStart();
            base.Clear();
        }

        protected override void DefineElement(string name, string value)
        {
            m_LL.Core.LlDefineVariable(name, value);
        }

        // Extended version of LlDefineVariableExt
        protected override void DefineElement(string name, string value, LlFieldType lPara)
        {
            m_LL.Core.LlDefineVariableExt(name, value, lPara);
        }

        // Extended version of LlDefineVariableExt
        protected override void DefineElement(string name, IntPtr value, LlFieldType lPara)
        {
            // For values passed as a native handle rather than text.
            m_LL.Core.LlDefineVariableExtHandle(name, value, lPara);
        }

        /// <summary>
        /// Only picks the field type; no callbacks are registered on this path.
        /// </summary>
        public virtual void AddUserObject(string name, string value, bool withDialog)
        {
            if (withDialog)
            {
                AddElement(name, value, LlFieldType.Drawing_UserObject_Dialog);
                return;
            }
            AddElement(name, value, LlFieldType.Drawing_UserObject);
        }

        /// <summary>
        /// A dialog handler decides the field type: with one, the object is added as a dialog user
        /// object; with only a draw handler, or neither, it is added as a plain user object.
        /// </summary>
        public virtual void AddUserObject(string name, string value, DrawUserObjectHandler drawHandler, EditUserObjectHandler dialogHandler)
        {
            if (drawHandler != null)
            {
                // Keys are lower-cased, so "Chart" and "chart" share one entry, and a later call
                // replaces the earlier handler.
                m_LL.UserObjects[name.ToLower()] = drawHandler;
            }

            if (dialogHandler != null)
            {
                m_LL.UserObjectsDialogs[name.ToLower()] = dialogHandler;
                AddElement(name, value, LlFieldType.Drawing_UserObject_Dialog);
                return;
            }
            AddElement(name, value, LlFieldType.Drawing_UserObject);
        }
    }


    public class VariableEnumerator : ElementBaseEnumerator
	{
        internal VariableEnumerator(ListLabel ll, IDictionary values):base(ll, values)
        {}

        public override Element Current
        {
            // Creates a new Variable on every read from the current entry's name and value, so two
            // reads give distinct objects.
            get { return new Variable(m_LL, Name, Value); }
        }
    }
}
