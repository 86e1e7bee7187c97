/*
 * Defines designer object types as components kept in the ListLabel component's collection and
 * registered with the engine by name before each run. When the engine reports that an object is
 * created, edited or drawn, the component finds the type by name and raises the matching event
 * here, passing the object's callback data.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace evrilix.ListLabel9
{
    /// <summary>
    /// An object type that the designer offers; the application creates, edits and draws its
    /// objects, whose state the project keeps.
    /// </summary>
    [ToolboxItem(true)]
    public class DesignerObject : Component
    {
        private string m_ObjectName = string.Empty;
        private string m_Description = string.Empty;

        public DesignerObject()
        {}

        public DesignerObject(IContainer container)
        {
            container.Add(this);
        }

        [Category("Object")]
        public string ObjectName
        {
            get { return m_ObjectName; }
            set { m_ObjectName = value; }
        }

        [Category("Object")]
        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        public event CreateDesignerObjectHandler CreateDesignerObject;
        public event EditDesignerObjectHandler EditDesignerObject;
        public event DrawDesignerObjectHandler DrawDesignerObject;

        /// <summary>
        /// Each On method raises its event only when a handler is attached, so with no handler the
        /// object's callback data is left unchanged.
        /// </summary>
        internal void OnCreateDesignerObject(CreateDesignerObjectEventArgs e)
        {
            if (CreateDesignerObject != null)
                CreateDesignerObject(this, e);
        }

        internal void OnEditDesignerObject(EditDesignerObjectEventArgs e)
        {
            if (EditDesignerObject != null)
                EditDesignerObject(this, e);
        }

        internal void OnDrawDesignerObject(DrawDesignerObjectEventArgs e)
        {
            if (DrawDesignerObject != null)
                DrawDesignerObject(this, e);
        }
    }

    public class DesignerObjectCollection : CollectionBase
    {
        public void Add(DesignerObject designerObject)
        {
            List.Add(designerObject);
        }

        public DesignerObject this[int index]
        {
            get { return (DesignerObject)List[index]; }
        }

        /// <summary>
        /// Returns the first object type whose name matches exactly, using an ordinal and
        /// case-sensitive comparison, or null; for a null result the callback does nothing.
        /// </summary>
        public DesignerObject this[string objectName]
        {
            get
            {
                foreach (DesignerObject designerObject in List)
                {
                    if (designerObject.ObjectName == objectName)
                        return designerObject;
                }
                return null;
            }
        }
    }
}
