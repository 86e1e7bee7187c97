using System.Runtime.InteropServices;

namespace evrilix.ListLabel9
{
    //struct for Ansi or Unicode dll-call
    internal struct AnsiUnicode
    {
        /// <summary>
        /// Interop declarations read this value to choose ANSI or Unicode marshalling; it is set to
        /// ANSI.
        /// </summary>
        public const CharSet charset = CharSet.Ansi;
    }
}
