// Stand-in for the workflow host's ruleset base class: it keeps one ruleset's settings in memory
// and hands the ruleset's events on to whoever hosts it. The real host is not rebuilt here.
using System;
using System.Collections.Generic;

namespace TDCOLib
{
	public abstract class RulesetBase
	{
		private readonly Dictionary<string, object> settings = new Dictionary<string, object>();
		private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		/// <summary>
		/// Raised by FireEvent with the event's name and value, for the host to handle.
		/// </summary>
		public event Action<string, object> RulesetEvent;

		public abstract string GetRuleset();
		public abstract int ShowRuleset();
		public abstract object GetRulesetControl();
		public abstract object GetUIResult();
		public abstract bool CanCloseRS();
		public abstract void OnNewMapOnOpen(string strRuleID, string strNewMapOnOpen);
		public abstract void OnNewMapOnClose(string strRuleID, string strNewMapOnClose);
		public abstract string GetRuleMapOnOpen(string strRuleID);
		public abstract string GetRuleMapOnClose(string strRuleID);

		public void AppData(string strKey, object oValue)
		{
			settings[strKey] = oValue;
		}

		public string AppString(string strKey)
		{
			object oValue;
			settings.TryGetValue(strKey, out oValue);
			return Convert.ToString(oValue);
		}

		public bool AppBool(string strKey)
		{
			object oValue;
			settings.TryGetValue(strKey, out oValue);
			return oValue is bool ? (bool)oValue : "True" == oValue as string;
		}

		public int AppInt(string strKey)
		{
			int i;
			return int.TryParse(AppString(strKey), out i) ? i : 0;
		}

		public void FireEvent(string strName, object oValue)
		{
			RulesetEvent?.Invoke(strName, oValue);
		}

		public virtual void OnSet(string strName, object oValue)
		{
			properties[strName] = oValue;
		}

		public virtual object OnGet(string strName)
		{
			object oValue;
			properties.TryGetValue(strName, out oValue);
			return oValue;
		}
	}
}
