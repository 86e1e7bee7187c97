/*
 * Defines designer functions as components and keeps them in a collection that the ListLabel
 * component owns. Before each design or print run, the component registers every function's name
 * and parameter types with the engine. When the engine asks to check or evaluate a call, the
 * component looks up the function by name and raises that function's own event with the call data.
 * A DesignerFunctionParameter holds the type and description of one argument and is edited through
 * its type converter.
 */
using System;
using System.Collections;
using System.ComponentModel;
using evrilix.ListLabel9.Design;

namespace evrilix.ListLabel9
{
    /// <summary>
    /// A function that the designer offers for expressions; the application checks and evaluates
    /// its calls in the CheckFunctionSyntax and EvaluateFunction events.
    /// </summary>
    [ToolboxItem(true)]
    public class DesignerFunction : Component
    {
        private string m_FunctionName = string.Empty;
        private string m_Description = string.Empty;
        private LlParamType m_ResultType = LlParamType.String;
        private DesignerFunctionParameter[] m_Parameters = new DesignerFunctionParameter[0];

        public DesignerFunction()
        {}

        /// <summary>
        /// This is the constructor that form-designer code uses; adding the function to the
        /// container ties its lifetime to the container.
        /// </summary>
        public DesignerFunction(IContainer container)
        {
            container.Add(this);
        }

        [Category("Function")]
        public string FunctionName
        {
            get { return m_FunctionName; }
            set { m_FunctionName = value; }
        }

        [Category("Function")]
        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        [Category("Function"), DefaultValue(LlParamType.String)]
        public LlParamType ResultType
        {
            get { return m_ResultType; }
            set { m_ResultType = value; }
        }

        [Category("Function")]
        public DesignerFunctionParameter[] Parameters
        {
            get { return m_Parameters; }
            set { m_Parameters = value; }
        }

        /// <summary>
        /// Builds a new array on each read, in the same order as Parameters, so that the engine
        /// receives the argument types by position; for example, (Numeric, "amount") and (String,
        /// "unit") give [Numeric, String].
        /// </summary>
        internal LlParamType[] ParameterTypes
        {
            get
            {
                LlParamType[] types = new LlParamType[m_Parameters.Length];
                for (int i = 0; i < types.Length; i++)
                    types[i] = m_Parameters[i].Type;
                return types;
            }
        }

        public event CheckFunctionSyntaxHandler CheckFunctionSyntax;
        public event EvaluateFunctionHandler EvaluateFunction;

        /// <summary>
        /// Raised from the component's notification callback; if nothing is subscribed, the call is
        /// ignored and the call data keeps whatever it held.
        /// </summary>
        internal void OnCheckFunctionSyntax(CheckFunctionSyntaxEventArgs e)
        {
            if (CheckFunctionSyntax != null)
                CheckFunctionSyntax(this, e);
        }

        internal void OnEvaluateFunction(EvaluateFunctionEventArgs e)
        {
            if (EvaluateFunction != null)
                EvaluateFunction(this, e);
        }
    }

    /// <summary>
    /// Type and description of one parameter of a designer function, shown as "Type, Description".
    /// </summary>
    [TypeConverter(typeof(DesignerFunctionParameterConverter))]
    public class DesignerFunctionParameter
    {
        private LlParamType m_Type = LlParamType.String;
        private string m_Description = string.Empty;

        public DesignerFunctionParameter()
        {}

        public DesignerFunctionParameter(LlParamType type, string description)
        {
            m_Type = type;
            m_Description = description;
        }

        public LlParamType Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }
    }

    public class DesignerFunctionCollection : CollectionBase
    {
        public void Add(DesignerFunction function)
        {
            List.Add(function);
        }

        public DesignerFunction this[int index]
        {
            get { return (DesignerFunction)List[index]; }
        }

        /// <summary>
        /// The search is linear and case-sensitive, and it returns the first function with a
        /// matching name, so any later duplicate is never found; it returns null when nothing
        /// matches, which the notification callback treats as an unknown function.
        /// </summary>
        public DesignerFunction this[string functionName]
        {
            get
            {
                foreach (DesignerFunction function in List)
                {
                    if (function.FunctionName == functionName)
                        return function;
                }
                return null;
            }
        }
    }
}
