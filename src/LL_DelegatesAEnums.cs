/*
 * Declares the event handler signatures of the List & Label component and the enumerations passed
 * with its calls and events. Each delegate takes a sender and one event-argument object. Fields
 * and variables share an argument type for definition and another for auto-definition. Every enum
 * except the flags enum DesignerObjectUpdateView numbers its members from 1, so a default value of
 * 0 matches no member.
 */
using System;
using System.Windows.Forms;

/*
//****************************************************************

	Delegates and Enumerationtypes

//*****************************************************************
*/

namespace evrilix.ListLabel9
{
    // Delegates
    public delegate void DefinePrintOptionsHandler(object sender, EventArgs e);

    public delegate void DrawObjectHandler(object sender, DrawObjectEventArgs e);

    public delegate void DrawProjectHandler(object sender, DrawProjectEventArgs e);

    public delegate void DrawPageHandler(object sender, DrawPageEventArgs e);

    public delegate void DrawDesignerObjectHandler(object sender, DrawDesignerObjectEventArgs e);

    public delegate void EvaluateHandler(object sender, EvaluateEventArgs e);

    public delegate void EvaluateFunctionHandler(object sender, EvaluateFunctionEventArgs e);

    public delegate void CheckFunctionSyntaxHandler(object sender, CheckFunctionSyntaxEventArgs e);

    /// <summary>
    /// This delegate and DefineVariablesHandler take the same DefineElementsEventArgs, so one
    /// method can handle both events.
    /// </summary>
    public delegate void DefineFieldsHandler(object sender, DefineElementsEventArgs e);

    public delegate void DefineVariablesHandler(object sender, DefineElementsEventArgs e);

    /// <summary>
    /// The same pairing holds for auto-definition: fields and variables share
    /// AutoDefineElementEventArgs.
    /// </summary>
    public delegate void AutoDefineFieldHandler(object sender, AutoDefineElementEventArgs e);

    public delegate void AutoDefineVariableHandler(object sender, AutoDefineElementEventArgs e);

    public delegate void AutoDefineNewLineHandler(object sender, AutoDefineNewLineEventArgs e);

    public delegate void AutoDefineNewPageHandler(object sender, AutoDefineNewPageEventArgs e);

    public delegate void EditUserObjectHandler(object sender, EditUserObjectEventArgs e);

    public delegate void EditDesignerObjectHandler(object sender, EditDesignerObjectEventArgs e);

    public delegate void DrawTableLineHandler(object sender, DrawTableLineEventArgs e);

    public delegate void DrawTableFieldHandler(object sender, DrawTableFieldEventArgs e);

    public delegate void DrawUserObjectHandler(object sender, DrawUserObjectEventArgs e);

    public delegate void CreateDesignerObjectHandler(object sender, CreateDesignerObjectEventArgs e);

    public delegate void EnableMenuHandler(object sender, EnableMenuEventArgs e);

    public delegate void ChangeDCPropertiesPageHandler(object sender, ChangeDCPropertiesPageEventArgs e);

    public delegate void ChangeDCPropertiesCreateHandler(object sender, ChangeDCPropertiesCreateEventArgs e);

    public delegate void ChangeDCPropertiesDocHandler(object sender, ChangeDCPropertiesDocEventArgs e);

    public delegate void ModifyMenuHandler(object sender, ModifyMenuEventArgs e);

    public delegate void SelectMenuHandler(object sender, SelectMenuEventArgs e);

    public delegate void ShowHelpHandler(object sender, ShowHelpEventArgs e);

    public delegate void VariableHelpTextHandler(object sender, VariableHelpTextEventArgs e);

    public delegate void ViewerButtonStateHandler(object sender, ViewerButtonStateEventArgs e);

    public delegate void ViewerButtonClickedHandler(object sender, ViewerButtonClickedEventArgs e);

    public delegate void ExpressionErrorHandler(object sender, ExpressionErrorEventArgs e);

    public delegate void InfoMeterHandler(object sender, InfoMeterEventArgs e);

    public delegate void HostPrinterHandler(object sender, HostPrinterEventArgs e);

    /// <summary>
    /// Flags allows combining members, e.g. AllObjects | ObjectChanged is 3, while None (0) asks
    /// for no update.
    /// </summary>
    [Flags]
    public enum DesignerObjectUpdateView
    {
        None = 0, // LL_UPDATEVIEW_NONE
        AllObjects = 1, // LL_UPDATEVIEW_ALLOBJECTS
        ObjectChanged = 2 // LL_UPDATEVIEW_OBJECTCHANGED
    }

    /// <summary>
    /// Type of a variable or field, given to the engine with its definition.
    /// </summary>
    public enum LlFieldType
    {
        /// <summary>
        /// Each member has an explicit number, so adding or reordering members does not shift the
        /// numbers of existing ones.
        /// </summary>
        Text = 1,
        Numeric = 2,
        Date = 3,
        Boolean = 4,
        Drawing_hBitmap = 5,
        Drawing_UserObject = 6,
        Drawing_UserObject_Dialog = 7
    }

    /// <summary>
    /// Kind of project that is designed or printed.
    /// </summary>
    public enum LlProject
    {
        /// <summary>
        /// DesignerFileEditor chooses its file filter from these three; a value of 0 or any other
        /// number gets only the "All files" entry.
        /// </summary>
        List = 1,
        Label = 2,
        Card = 3
    }

    /// <summary>
    /// Type of a designer function's result or parameter.
    /// </summary>
    public enum LlParamType
    {
        /// <summary>
        /// DesignerFunctionParameterConverter parses these member names from text such as "Date,
        /// due date", so renaming a member breaks stored text that uses the old name.
        /// </summary>
        String = 1,
        Double = 2,
        Date = 3,
        Bool = 4
    }

    public enum LlHelpType
    {
        /// <summary>
        /// Holds a single member, so default(LlHelpType), which is 0, is not Context.
        /// </summary>
        Context = 1
    }

    public enum LlViewerButtonState
    {
        /// <summary>
        /// Neither state is 0, so an unset value is neither Enabled nor Disabled.
        /// </summary>
        Enabled = 1,
        Disabled = 2
    }

    public enum LlMeterJob
    {
        Print = 1
    }

    public enum LlTableLineType
    {
        /// <summary>
        /// Two line kinds with values 1 and 2; 0 is neither.
        /// </summary>
        Header = 1,
        Body = 2
    }

    public enum LlObjectType
    {
        Text = 1,
        Table = 2,
        UserObject = 3,
        DesignerObject = 4
    }

    public enum LlUnits
    {
        Inch_1_1000 = 1,
        Millimeter_0_1 = 2
    }
}
