namespace evrilix.ListLabel9
{
    /// <summary>
    /// This class represents one ListLabel variable definition (VariableS are defined in <see cref="VariableCollection"/>)
    /// </summary>
    public class Variable : Element
    {
        internal Variable(ListLabel ll, string name, object value) : base(ll, name, value)
        {}

        /// <summary>
        /// Indicates whether the variable is used.
        /// </summary>
        public override bool IsUsed()
        {
	        // Asks the print engine whether the loaded report refers to this variable by name.
	        return m_LL.Core.LlPrintIsVariableUsed(m_Name);
        }
    }
}
