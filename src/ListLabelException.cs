using System;

namespace evrilix.ListLabel9
{
    /// <summary>
    /// An error that the engine reported.
    /// </summary>
    public class ListLabelException : Exception
    {
        public ListLabelException(string message) : base(message)
        {}
    }

    /// <summary>
    /// The user cancelled the designer or the print.
    /// </summary>
    public class LL_User_Aborted_Exception : ListLabelException
    {
        public LL_User_Aborted_Exception() : base("The user aborted the operation.")
        {}
    }
}
