namespace evrilix.ListLabel9
{
    /// <summary>
    /// This class represents one ListLabel field definition (Fields are defined in <see cref="FieldCollection"/>)
    /// </summary>
    public class Field : Element
    {
        internal Field(ListLabel ll, string name, object value) : base(ll, name, value)
        {}

        /// <summary>
        /// Indicates whether the field is used.
        /// </summary>
        public override bool IsUsed()
        {
	        return m_LL.Core.LlPrintIsFieldUsed(m_Name);
        }
    }
}
