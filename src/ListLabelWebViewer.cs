/*
 * Emits an ASP.NET web control as an HTML object element that loads an ActiveX viewer from a CAB
 * download and hands it a file URL plus a set of True/False switches. Every setting lives in
 * ViewState under a fixed key: the constructor seeds defaults, each property reads and writes its
 * own key, and Render reads the properties back to build the attributes and param elements. The
 * markup is assembled into one string and written in a single call, with the fallback HTML nested
 * inside the object element.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace evrilix.ListLabel9
{
	/// <summary>
	/// This ASP.NET control represents a List & Label viewer control that will be rendered as and ActiveX object
	/// </summary>
	[DefaultProperty("FileURL"), 
	ToolboxData("<{0}:ListLabelWebViewer runat=server></{0}:ListLabelWebViewer>")]
	public class ListLabelWebViewer : System.Web.UI.WebControls.WebControl
	{
		/// <summary>
		/// Seeds every ViewState key that the property getters read, guarded by the IsInit flag so
		/// the block runs only while that flag is absent.
		/// </summary>
		public ListLabelWebViewer()
		{
            // get the tag only one, then set properties as viewstate values
            if(ViewState["IsInit"] == null)
            {
	            // An empty FileURL still renders a FileURL param, just with an empty value.
	            this.ViewState["FileURL"] = "";
                // Together with CabFileVersion this forms the codebase attribute in Render.
                this.ViewState["CabFileURL"] = "cm32l9v.cab";
                this.ViewState["CabFileVersion"] = "9,0,0,0";
                // Stored as raw HTML and written into the object body unchanged.
                this.ViewState["ActiveXNotSupportedText"] = "<p>ActiveX support disabled. Unable to show plugin...</p>";
                this.ViewState["AsyncDownload"] = false;

                // These five flags each become a param element of the same name in Render.
                this.ViewState["ToolBarEnabled"] = true;
                this.ViewState["ZoomEnabled"] = true;
                this.ViewState["PrintEnabled"] = true;
                this.ViewState["SaveAsEnabled"] = true;
                this.ViewState["SendToEnabled"] = true;
	            // Width and Height are stored as Unit structs because the overridden getters cast
	            // them back to Unit; that cast throws if the key is missing, so these two defaults
	            // must be present.
	            this.ViewState["Width"] = new Unit("400");
	            this.ViewState["Height"] = new Unit("300");

                // Set last so the flag marks the defaults as already written.
                this.ViewState["IsInit"] = true;
            }
		}

		/// <summary>
		/// URL to the List & Label file shown in the viewer
		/// </summary>
		[Category("Viewer"), 
		Description("URL to a List & Label file (*.LL)"), 
		DefaultValue(""), 
		PersistenceMode(PersistenceMode.Attribute)]
		public string FileURL
		{
            get
            {
                // A direct cast, so a missing key yields null rather than a default string.
                return (string)this.ViewState["FileURL"];
            }
            set
            {
                this.ViewState["FileURL"] = value;
            }
		}

        /// <summary>
        /// URL to the viewer CAB file
        /// </summary>
        [Category("Viewer"), 
        Description("URL to the Viewer CAB file"), 
        DefaultValue("cm32l9v.cab"), 
        PersistenceMode(PersistenceMode.Attribute)]
        public string CabFileURL
        {
            get
            {
                // Concatenated as-is in front of the version suffix in the codebase attribute.
                return (string)this.ViewState["CabFileURL"];
            }
            set
            {
                this.ViewState["CabFileURL"] = value;
            }
        }

        /// <summary>
        /// Version of the viewer CAB file
        /// </summary>
        [Category("Viewer"), 
        Description("Version of the Viewer CAB file"), 
        DefaultValue("9,0,0,1"), 
        PersistenceMode(PersistenceMode.Attribute)]
        public string CabFileVersion
        {
            get
            {
                // Appended after "#version=" in the codebase attribute, so it keeps the
                // comma-separated form of the default, e.g. "9,0,0,0".
                return (string)this.ViewState["CabFileVersion"];
            }
            set
            {
                this.ViewState["CabFileVersion"] = value;
            }
        }

        /// <summary>
        /// Text shown in the browser if ActiveX support is disabled
        /// </summary>
        [Category("Viewer"), 
        Description("Text showed in the browser if ActiveX support is disabled"), 
        DefaultValue("<p>It seems as if you have ActiveX support disabled in your Browser's security page.</p>"), 
        PersistenceMode(PersistenceMode.Attribute)]
        public string ActiveXNotSupportedText
        {
            get
            {
                return (string)this.ViewState["ActiveXNotSupportedText"];
            }
            set
            {
                this.ViewState["ActiveXNotSupportedText"] = value;
            }
        }

        /// <summary>
        /// Whether the viewer downloads the file asynchronously; Render passes it as an
        /// AsyncDownload param reading True or False.
        /// </summary>
        [Category("Viewer"), 
        DefaultValue(false), 
        PersistenceMode(PersistenceMode.Attribute)]
        public bool AsyncDownload
        {
            get
            {
                // Convert.ToBoolean turns a null entry into false, so a missing key reads as
                // disabled rather than throwing.
                return Convert.ToBoolean(this.ViewState["AsyncDownload"]);
            }
            set
            {
                this.ViewState["AsyncDownload"] = value;
            }
        }

        /// <summary>
        /// Overrides the base Width so the value is kept under this control's own "Width" ViewState
        /// key, the one the constructor seeds.
        /// </summary>
        [Category("Appearance"),
        DefaultValue("400"),
        PersistenceMode(PersistenceMode.Attribute)]
        public override Unit Width
        {
            get
            {
                // Unboxing to the Unit struct fails on null, so this getter depends on the
                // constructor having stored a Unit.
                return (Unit)this.ViewState["Width"];
            }
            set
            {
                this.ViewState["Width"]=value;
            }
        }

        /// <summary>
        /// Same storage scheme as Width, under the "Height" key.
        /// </summary>
        [Category("Appearance"),
        DefaultValue("300"),
        PersistenceMode(PersistenceMode.Attribute)]
        public override Unit Height
        {
            get
            {
                return (Unit)this.ViewState["Height"];
            }
            set
            {
                this.ViewState["Height"]=value;
            }
        }

        /// <summary>
        /// Like the other four feature flags below, a missing key reads as false through
        /// Convert.ToBoolean.
        /// </summary>
        [Category("Appearance"),
        DefaultValue(true),
        PersistenceMode(PersistenceMode.Attribute)]
        public bool ToolBarEnabled
        {
            get
            {
                return Convert.ToBoolean(this.ViewState["ToolBarEnabled"]);
            }
            set
            {
                this.ViewState["ToolBarEnabled"] = value;
            }
        }

        [Category("Appearance"),
        DefaultValue(true),
        PersistenceMode(PersistenceMode.Attribute)]
        public bool ZoomEnabled
        {
            get
            {
                return Convert.ToBoolean(this.ViewState["ZoomEnabled"]);
            }
            set
            {
                this.ViewState["ZoomEnabled"] = value;
            }
        }

        [Category("Appearance"),
        DefaultValue(true),
        PersistenceMode(PersistenceMode.Attribute)]
        public bool PrintEnabled
        {
            get
            {
                return Convert.ToBoolean(this.ViewState["PrintEnabled"]);
            }
            set
            {
                this.ViewState["PrintEnabled"] = value;
            }
        }

        [Category("Appearance"),
        DefaultValue(true),
        PersistenceMode(PersistenceMode.Attribute)]
        public bool SaveAsEnabled
        {
            get
            {
                return Convert.ToBoolean(this.ViewState["SaveAsEnabled"]);
            }
            set
            {
                this.ViewState["SaveAsEnabled"] = value;
            }
        }

        [Category("Appearance"),
        DefaultValue(true),
        PersistenceMode(PersistenceMode.Attribute)]
        public bool SendToEnabled
        {
            get
            {
                return Convert.ToBoolean(this.ViewState["SendToEnabled"]);
            }
            set
            {
                this.ViewState["SendToEnabled"] = value;
            }
        }

		/// <summary>
		/// Render this control to the output parameter specified.
		/// </summary>
		/// <param name="output"> The HTML writer to write out to </param>
		protected override void Render(HtmlTextWriter output) 
		{
          // Builds the whole object element as one string, then writes it once at the end.
          string strOut="";

          strOut+="<object \n";
          // The control ID serves as both id and name, so script can reach the object by either.
          strOut+=" id=\"" + ID + "\"\n";
          strOut+=" name=\"" + ID + "\"\n";
          strOut+=" classid=\"CLSID:28EBE213-E7C7-11D0-B183-0040E994B580\"\n";
          // With the defaults this yields codebase="cm32l9v.cab#version=9,0,0,0", i.e. CAB
          // location, then the version suffix.
          strOut+=" codebase=\"" + CabFileURL + "#version=" + CabFileVersion + "\"\n";
          // BorderWidth and CssClass come from the WebControl base, not from the ViewState keys
          // seeded in the constructor.
          strOut+=" border=\"" + BorderWidth + "\"\n";
          // Width and Height go through Unit's string form, so the attribute carries the unit's
          // text rather than a bare number.
          strOut+=" width=\"" + Width + "\"\n";
          strOut+=" height=\"" + Height + "\"\n";
          strOut+=" class=\"" + CssClass + "\"\n";
          strOut+=">\n";

          strOut+="\n";
          strOut+=" <param name=\"FileURL\" value=\"" + FileURL + "\">\n";
          // Booleans are spelled out as the literal strings True or False rather than left to
          // default formatting.
          strOut+=" <param name=\"AsyncDownload\" value=\"" + (AsyncDownload ? "True":"False") + "\">\n";

          strOut+=" <param name=\"ToolBarEnabled\" value=\"" + (ToolBarEnabled ? "True":"False") + "\">\n";
          strOut+=" <param name=\"ZoomEnabled\" value=\"" + (ZoomEnabled ? "True":"False") + "\">\n";
          strOut+=" <param name=\"PrintEnabled\" value=\"" + (PrintEnabled ? "True":"False") + "\">\n";
          strOut+=" <param name=\"SaveAsEnabled\" value=\"" + (SaveAsEnabled ? "True":"False") + "\">\n";
          strOut+=" <param name=\"SendToEnabled\" value=\"" + (SendToEnabled ? "True":"False") + "\">\n";

          // Enabled is the inherited WebControl property, forwarded to the viewer as its own
          // param.
          strOut+=" <param name=\"Enabled\" value=\"" + (Enabled ? "True":"False") + "\">\n";

          // Browsers without the plugin show the object's content instead.
          strOut+=ActiveXNotSupportedText + "\n";
          strOut+="</object>\n";
          // The only write to the output, so nothing from the base rendering appears around the
          // object element.
          output.Write(strOut);
		}
	}
}
