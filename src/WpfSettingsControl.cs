/*
 * Binds one WPF control, or a plain string or bool value, to a named setting of a Ruleset and
 * moves the value both ways. Read loads the stored value into the control and Write saves the
 * control's state with AppData, while ReadToString, WriteToString and WriteStringValue carry the
 * same values as text. Alt tunes the mapping: a true bool inverts CheckBox and RadioButton state,
 * and an int[] maps a fixed ComboBox's positions to stored codes. Editable ComboBoxes keep their
 * current text and a history in one '|' joined string, built by CmbToString and split by
 * CmbFromString.
 */
using System;
using System.Linq;
using System.Windows.Controls;

namespace ImportFiles.Rul
{
	class WpfSettingsControl
	{
		/// <summary>
		/// Either a control or a boxed string or bool; for the value kinds Read replaces it with
		/// the stored value, so a later Write saves that value back.
		/// </summary>
		object TheControl;
		string KeyName;
		object Alt;

		internal WpfSettingsControl(object oControl, string strKeyName, object oAlt=null)
		{
			TheControl = oControl;
			KeyName = strKeyName;
			Alt = oAlt;
		}

		internal void Read(Ruleset RS)
		{
			#region verify input parameters
			// With no control, key or ruleset nothing is read and the control keeps its current
			// state.
			if (null == TheControl || null == KeyName || null == RS)
			{
				return;
			}
			#endregion

			#region read settings into control
			if (TheControl is TextBox)
			{
				(TheControl as TextBox).Text = RS.AppString(KeyName);
			}
			else if (TheControl is string)
			{
				TheControl = RS.AppString(KeyName);
			}
			else if (TheControl is bool)
			{
				TheControl = RS.AppBool(KeyName);
			}
			else if (TheControl is CheckBox)
			{
				(TheControl as CheckBox).IsChecked = (null != Alt && Alt is bool && (bool)Alt)?!RS.AppBool(KeyName):RS.AppBool(KeyName);
			}
			else if (TheControl is RadioButton)
			{
				(TheControl as RadioButton).IsChecked = (null != Alt && Alt is bool && (bool)Alt)?!RS.AppBool(KeyName):RS.AppBool(KeyName);
			}
			else if (TheControl is ComboBox)
			{
				ComboBox cmb = TheControl as ComboBox;
				if (cmb.IsEditable)
				{
					CmbFromString(cmb, RS.AppString(KeyName));
				}
				else
				{
					// For a fixed list the stored value is a code; with an Alt table it is turned
					// into its position, e.g. Alt {2,4,6,8,10} and stored 6 give index 2.
					int i = RS.AppInt(KeyName);
					if (null != Alt && Alt is int[])
					{
						// Alt arrays are eg. ["2","4","6","8","10"], and code is eg. (2=TheMaxCount, so value is 2, index = 0)
						// Alt arrays are eg. ["250","500","750","1,000",2,500], and code is eg. (750=TheMaxCount, so value is 750, index = 2)
						int[] arr = Alt as int[];
						for (int x = 0; x < arr.Length; x++) // so run through Alt array looking for value of Code
						{
							if (arr[x] == i)
							{
								i = x;
								break;
							}
						}
					}
					// A negative value leaves the current selection as it is.
					if (-1 < i)
					{
						cmb.SelectedIndex = i;
					}
				}
			}
			#endregion
		}

		internal void Write(Ruleset RS)
		{
			#region verify input parameters
			if (null == TheControl || null == KeyName || null == RS)
			{
				return;
			}
			#endregion

			#region write settings from control
			if (TheControl is TextBox)
			{
				RS.AppData(KeyName, (TheControl as TextBox).Text);
			}
			else if (TheControl is string)
			{
				RS.AppData(KeyName, TheControl);
			}
			else if (TheControl is bool)
			{
				RS.AppData(KeyName, TheControl);
			}
			else if (TheControl is CheckBox)
			{
				CheckBox cb = (CheckBox)TheControl;
				// A null (indeterminate) state is saved as null even when Alt inverts the value.
				RS.AppData(KeyName, (null == Alt || !(Alt is bool) || !((bool)Alt)) ? cb.IsChecked : cb.IsChecked==null?null:!cb.IsChecked);
			}
			else if (TheControl is RadioButton)
			{
				RadioButton rb = (RadioButton)TheControl;
				RS.AppData(KeyName, (null == Alt || !(Alt is bool) || !((bool)Alt)) ? rb.IsChecked : rb.IsChecked==null?null:!rb.IsChecked);
			}
			else if (TheControl is ComboBox)
			{
				ComboBox cmb = TheControl as ComboBox;
				if (cmb.IsEditable)
				{
					RS.AppData(KeyName, CmbToString(cmb));
				}
				else
				{
					int i = cmb.SelectedIndex;
					if (null != Alt && Alt is int[])
					{
						// Alt arrays contain corresponding code, for which ruleset syntax is eg. TheMaxCount = 2
						// Alt arrays are eg. ["2","4","6","8","10"], and code is eg. (2=TheMaxCount, so value is 2, index = 0)
						// Alt arrays are eg. ["250","500","750","1,000",2,500], and code is eg. (750=TheMaxCount, so value is 750, index = 2)
						int[] arr = Alt as int[];
						// Position 2 of {2,4,6,8,10} saves 6; no selection (-1) or a position past
						// the table saves 0, not a code.
						i = (0 > i || i >= arr.Length) ? 0 : arr[i];
					}
					RS.AppData(KeyName, i);
				}
			}
			#endregion
		}

		internal void WriteStringValue(Ruleset RS, string strValue)
		{
			#region verify input parameters
			if (null == TheControl || null == KeyName || null == RS)
			{
				return;
			}
			#endregion

			if (TheControl is TextBox)
			{
				RS.AppData(KeyName, strValue);
			}
			else if (TheControl is string)
			{
				RS.AppData(KeyName, strValue);
			}
			else if (TheControl is bool)
			{
				bool b = false;
				// Text that is not true or false (case ignored) stores false.
				if (!bool.TryParse(strValue, out b))
				{
					b = false;
				}
				RS.AppData(KeyName, b);
			}
			else if (TheControl is CheckBox)
			{
				bool b = false;
				if (!bool.TryParse(strValue, out b))
				{
					b = false;
				}
				RS.AppData(KeyName, b);
			}
			else if (TheControl is RadioButton)
			{
				bool b = false;
				if (!bool.TryParse(strValue, out b))
				{
					b = false;
				}
				RS.AppData(KeyName, b);
			}
			else if (TheControl is ComboBox)
			{
				ComboBox cmb = TheControl as ComboBox;
				if (cmb.IsEditable)
				{
					RS.AppData(KeyName, strValue);
				}
				else
				{
					// Unparsable text stores -1; a number is stored as given, without going
					// through the Alt code table.
					int i = -1;
					if (!int.TryParse(strValue, out i))
					{
						i = -1;
					}
					RS.AppData(KeyName, i);
				}
			}
		}

		internal string ReadToString(Ruleset RS)
		{
			#region verify input parameters
			if (null == TheControl || null == KeyName || null == RS)
			{
				return "";
			}
			#endregion

			string str = "";
			if (TheControl is TextBox)
			{
				str = RS.AppString(KeyName);
			}
			else if (TheControl is string)
			{
				str = RS.AppString(KeyName);
			}
			else if (TheControl is bool)
			{
				bool b = RS.AppBool(KeyName);
				str = b.ToString();
			}
			else if (TheControl is CheckBox)
			{
				// The stored value is returned as is, with no Alt inversion, as "True" or "False",
				// which WriteStringValue parses back.
				bool? b = RS.AppBool(KeyName);
				str = b.ToString();
			}
			else if (TheControl is RadioButton)
			{
				bool? b = RS.AppBool(KeyName);
				str = b.ToString();
			}
			else if (TheControl is ComboBox)
			{
				str = (TheControl as ComboBox).IsEditable ? RS.AppString(KeyName) : RS.AppInt(KeyName).ToString();
			}
			return str;
		}

		internal string WriteToString(Ruleset RS)
		{
			#region verify input parameters
			if (null == TheControl)
			{
				return "";
			}
			#endregion

			string str = "";
			if (TheControl is TextBox)
			{
				str = (TheControl as TextBox).Text;
			}
			else if (TheControl is string)
			{
				str = (string)TheControl;
			}
			else if (TheControl is bool)
			{
				str = TheControl.ToString();
			}
			else if (TheControl is CheckBox)
			{
				CheckBox cb = (CheckBox)TheControl;
				// Same inversion rule as Write, so the text matches what Write would store.
				bool? b = (null == Alt || !(Alt is bool) || !(bool)Alt) ? cb.IsChecked : cb.IsChecked == null ? null : !cb.IsChecked;
				str = b.ToString();
			}
			else if (TheControl is RadioButton)
			{
				RadioButton rb = (RadioButton)TheControl;
				bool? b = (null == Alt || !(Alt is bool) || !(bool)Alt) ? rb.IsChecked : rb.IsChecked == null ? null : !rb.IsChecked;
				str = b.ToString();
			}
			else if (TheControl is ComboBox)
			{
				ComboBox cmb = TheControl as ComboBox;
				if (cmb.IsEditable)
				{
					str = CmbToString(cmb);
				}
				else
				{
					int i = cmb.SelectedIndex;
					if (null != Alt && Alt is int[])
					{
						// Alt arrays contain corresponding code, for which ruleset syntax is eg. TheMaxCount = 2
						// Alt arrays are eg. ["2","4","6","8","10"], and code is eg. (2=TheMaxCount, so value is 2, index = 0)
						// Alt arrays are eg. ["250","500","750","1,000",2,500], and code is eg. (750=TheMaxCount, so value is 750, index = 2)
						int[] arr = Alt as int[];
						i = (0 > i || i >= arr.Length) ? 0 : arr[i];
					}
					str = i.ToString();
				}
				
			}
			return str;
		}

		/// <summary>
		/// Returns the current text followed by up to 10 list entries, e.g. Text "a" with Items
		/// {"b"} inserts "a" first and yields "a|a|b".
		/// </summary>
		private string CmbToString(ComboBox cmb)
		{
			string str = cmb.Text;
			bool bCurrentNotSaved = true;
			for (int i = 0; bCurrentNotSaved && i < cmb.Items.Count; i++)
			{
				if (str == (string)(cmb.Items[i]))
				{
					bCurrentNotSaved = false;
				}
			}
			if (bCurrentNotSaved)
			{
				// Inserted at the top, so it falls within the first 10 entries that are kept; the
				// list itself is changed, not just the result.
				cmb.Items.Insert(0, str);
			}
			// retain last 10 entries in combobox + '|' delimited in string ruleset setting
			int cnt = Math.Min(10, cmb.Items.Count);
			for (int i = 0; i < cnt; i++)
			{
				str += "|" + cmb.Items[i];
			}
			return str;
		}

		private void CmbFromString(ComboBox cmb, string strValues)
		{
			string[] stringSeparators = new string[] { "|" };

			// Empty parts are dropped, so the first nonempty part becomes the text, e.g. "a|a|b"
			// gives text "a" and adds list items "a" and "b".
			string[] str = strValues.Split(stringSeparators, StringSplitOptions.RemoveEmptyEntries);
			string strValue = 0 < str.Length ? str[0] : "";
			for (int i = 1; i < str.Length; i++)
			{
				// Entries are appended to whatever the list already holds.
				cmb.Items.Add(str[i]);
			}
			cmb.Text = strValue;
		}
	}
}
