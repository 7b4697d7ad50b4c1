using System;
using System.Collections.Generic;
using System.Linq;
using TDCOLib;

namespace ImportFiles.Rul
{
	/// <summary>
	/// Builds the import ruleset text from stored settings and hosts the WPF editor for the
	/// workflow host.
	/// </summary>
	public class Ruleset : RulesetBase
	{
		private wpfRSUI rulesetGUI = null;

		private object UIResult = null;
		internal object Result { get { return this.UIResult; } set { this.UIResult = value; } }

		// filetype values to rule
		private bool bfiletype = true; // true when no specific file type is selected

		private bool bsortmode = true;

		// maxcount value to rule
		private bool bmaxdocs = true;

		// metadata ruleset settings

		private bool bmetadata = true;

		/// <summary>
		/// The folders are always emitted as these application-path tokens and never as
		/// user-entered values.
		/// </summary>
		private string SourceFolder = "@APPPATH(vscanimagedir)";
		private string CopyFolder = "@APPPATH(copyimagedir)";
		private string ProblemFolder = "@APPPATH(problemimagedir)";

		#region destructor, creator, statics, core properties
		/// <summary>
		/// Destructor
		/// Destroy the object clearing all memory references
		///
		/// A) Directed by Client
		/// </summary>
		~Ruleset()
		{
			rulesetGUI = null;
		}

		// static methods

		internal static string FirstValue(string strComboBoxValues)
		{
			string[] stringSeparators = new string[] { "|" };

			string[] str = strComboBoxValues.Split(stringSeparators, StringSplitOptions.RemoveEmptyEntries);
			return 0 < str.Length ? str[0] : "";
		}
		#endregion

		#region core methods
		/// <summary>
		/// GetRuleset
		/// Get a selective merge with the default template
		///
		/// A) Directed by Client
		/// </summary>
		public override string GetRuleset()
		{
			#region build ruleset text asset by merging RS settngs into default ruleset template asset
			string strRule = Properties.Resources.VScan;

			// The order of these arguments must match the numbered {n} placeholders in the VScan
			// template. FileTypes, MaxDocs and SortMethod are evaluated before the flag that
			// follows each of them, which is why each flag reflects its own call.
			strRule = string.Format(strRule,
				Properties.Resources.RulesetName,
				AppString("RuleOpen"),
				SourceFolder, // always #SourceFolder, not AppString()
				FileTypes(),
				bfiletype,
				AppBool("IgnoreSub"),
				AppBool("DeleteSub"),
				MaxDocs(),
				bmaxdocs,
				!AppBool("Multipage"),
				SortMethod(),
				bsortmode,
				AppString("MetaData"),
				bmetadata,
				ProblemFolder,  // always #ProblemFolder, not AppString()
				!AppBool("ProblemFolder"),
				CopyFolder,  // always #CopyFolder, not AppString()
				!AppBool("CopyFolder"),
				Properties.Resources.Rulesetqi
			);
			#endregion
			return strRule;
		}

		private string FileTypes()
		{
			string str = "";
			bfiletype = true;
			// "All types" returns "*" at once and ignores every other type box.
			if (AppBool("TypeAll"))
			{
				bfiletype = false;
				return "*";
			}
			if (AppBool("TypeJPEG"))
			{
				str += "jpeg,jpg,";
			}
			if (AppBool("TypePDF"))
			{
				str += "pdf,";
			}
			if (AppBool("TypeZIP"))
			{
				str += "zip,";
			}
			if (AppBool("TypeDOC"))
			{
				str += "doc,docx,";
			}
			if (AppBool("TypeTXT"))
			{
				str += "txt,";
			}
			if (AppBool("TypeRTF"))
			{
				str += "rtf,";
			}
			if (AppBool("TypeMSG"))
			{
				str += "msg,";
			}
			if (AppBool("TypePNG"))
			{
				str += "png,";
			}
			if (AppBool("TypeGIF"))
			{
				str += "gif,";
			}
			if (AppBool("TypeXLS"))
			{
				str += "xls,xlsx,";
			}
			if (AppBool("TypeHTML"))
			{
				str += "htm,html,";
			}
			if (AppBool("TypeCustom"))
			{
				str += AppString("TypeCustomValue"); // eg. "dwg" or other custom of their choosing
				// A trailing comma is kept here so that prepending the tiff types and trimming at
				// the end stay uniform.
				if (!str.EndsWith(","))
				{
					str += ",";
				}
			}
			if (0 != str.Length)
			{
				bfiletype = false;
			}
			// When nothing was picked the flag stays true and the list falls back to "tiff,tif".
			// Example: only PDF checked gives "tiff,tif,pdf" when TIFF is checked, or "pdf" alone
			// when it is not.
			if (AppBool("TypeTIFF") || bfiletype) // make sure we have at least one file type
			{
				str = "tiff,tif," + str;
			}

			str = str.Trim();
			if (str.EndsWith(","))
			{
				str = str.Remove(str.Length - 1);
			}

			return str;
		}

		/// <summary>
		/// Later checks win when more than one box is set; the flag is true only for 100, which is
		/// also the default.
		/// </summary>
		private string MaxDocs()
		{
			string str = "100";
			bmaxdocs = false;
			if (AppBool("Count01"))
			{
				str = "1";
			}
			if (AppBool("Count10"))
			{
				str = "10";
			}
			if (AppBool("Count25"))
			{
				str = "25";
			}
			if (AppBool("Count50"))
			{
				str = "50";
			}
			if (AppBool("Count100"))
			{
				str = "100";
				bmaxdocs = true;
			}
			if (AppBool("CountAll"))
			{
				str = "32767"; // max allowed by vscan
			}
			if (AppBool("CountCustom"))
			{
				// A custom count is passed through as entered, without any check.
				str = AppString("MaxDocs");
			}
			return str;
		}

		private string SortMethod()
		{
			string str = "Date";
			bsortmode = true;
			if (AppBool("SortName"))
			{
				bsortmode = false;
				str = "Name";
			}
			return str;
		}

		/// <summary>
		/// ShowRuleset
		/// Show the ruleset editor dialog
		///
		/// A) Directed by Client
		/// </summary>
		/// <returns>Task execution state</returns>
		public override int ShowRuleset()
		{
			Frame frame = new Frame(this);
			// Returns 1 only when the dialog closed with true; cancel or a null result returns 2.
			if (frame.ShowDialog() == true)
			{
				return 1;
			}
			return 2;
		}

		/// <summary>
		/// GetRulesetControl
		/// Get the whole usercontrol for embedding on a workflow
		///
		/// A) Directed by Client
		/// </summary>
		/// <returns>Control object</returns>
		public override object GetRulesetControl()
		{
			// retain avoid creating more than once
			if (null == rulesetGUI)
			{
				rulesetGUI = new wpfRSUI(this);
			}
			return rulesetGUI;
		}

		/// <summary>
		/// GetUIResult
		/// Get a result from the UI for the operation to return from the task execution
		///
		/// A) Directed by Client
		/// </summary>
		public override object GetUIResult()
		{
			return Result;
		}

		/// <summary>
		/// CanCloseRS
		///
		/// A) Directed by Client
		/// </summary>
		public override bool CanCloseRS()
		{
			// Requires the editor to have been created by GetRulesetControl first.
			return rulesetGUI.CanCloseRS();
		}

		#endregion

		#region new map callback
		/// <summary>
		/// OnNewMapOnOpen
		///
		/// A) Directed by Client
		/// </summary>
		public override void OnNewMapOnOpen(string strRuleID, string strNewMapOnOpen)
		{
			if ("RuleID" == strRuleID)
			{
				AppData("RuleOpen", strNewMapOnOpen);
			}
		}

		/// <summary>
		/// OnNewMapOnClose
		///
		/// A) Directed by Client
		/// </summary>
		public override void OnNewMapOnClose(string strRuleID, string strNewMapOnClose)
		{
			if ("RuleID" == strRuleID)
			{
				AppData("RuleClose", strNewMapOnClose);
			}
		}

		/// <summary>
		/// GetRuleMapOnOpen
		///
		/// A) Directed by Client
		/// </summary>
		public override string GetRuleMapOnOpen(string strRuleID)
		{
			if ("RuleID" == strRuleID)
			{
				return AppString("RuleOpen");
			}
			return null;
		}

		/// <summary>
		/// GetRuleMapOnClose
		///
		/// A) Directed by Client
		/// </summary>
		public override string GetRuleMapOnClose(string strRuleID)
		{
			if ("RuleID" == strRuleID)
			{
				return AppString("RuleClose");
			}
			return null;
		}
		#endregion

		#region IRulesetSettings implementation
		/// <summary>
		/// OnSet
		/// Serve write requests from Apple for new values to public var or control etc in the IRulesetSettings implementation
		/// </summary>
		public override void OnSet(string strName, object oValue)
		{
			// The base is updated first, and UI updates are skipped while no editor exists.
			base.OnSet(strName, oValue);
			switch (strName)
			{
				case "SetupDCO":
					if (null != oValue && oValue is IDCOSetup && null != rulesetGUI)
					{
						rulesetGUI.SetSetupDCO((IDCOSetup)oValue);
					}
					break;
				case "DCO":
					if (null != oValue && oValue is IDCO && null != rulesetGUI)
					{
						rulesetGUI.SetDCO((IDCO)oValue);
					}
					break;
				case "CurrentSetupDCO":
					if (null != oValue && oValue is IDCOSetupNode && null != rulesetGUI)
					{
						rulesetGUI.SetCurrentSetupDCO((IDCOSetupNode)oValue);
					}
					break;
				case "CurrentDCO":
					if (null != oValue && oValue is IDCO && null != rulesetGUI)
					{
						rulesetGUI.SetCurrentDCO((IDCO)oValue);
					}
					break;
				case "DCOLocked":
					if (null != rulesetGUI)
					{
						rulesetGUI.SetDCOLocked(true);
					}
					break;
				case "DCOUnlocked":
					if (null != rulesetGUI)
					{
						rulesetGUI.SetDCOLocked(false);
					}
					break;
				case "Application":
					if (null != oValue && oValue is DCAppleLib.IDCAppInfo && null != rulesetGUI)
					{
						rulesetGUI.SetApplicationName(((DCAppleLib.IDCAppInfo)oValue).Name);
					}
					break;
				case "Workflow":
					if (null != oValue && oValue is string && null != rulesetGUI)
					{
						rulesetGUI.SetWorkflowName((string)oValue);
					}
					break;
				case "RRState":
					break;
				// following cases are general request actions or events
				case "Save":
					if (null != rulesetGUI)
					{
						// save the UI into the ruleset
						rulesetGUI.OnSaveRS();
					}
					break;
				case "ShowAll":
					// this is handled in the UI directly
					break;
				case "Close":
					if (null != rulesetGUI)
					{
						// discard unsaved UI changes
						rulesetGUI.DiscardChanges();
					}
					break;
			}
		}

		/// <summary>
		/// OnGet
		/// Serve read requests from Apple for public vars in the IRulesetSettings implementation
		/// </summary>
		public override object OnGet(string strName)
		{
			return base.OnGet(strName);
		}

		#endregion
	}
}
