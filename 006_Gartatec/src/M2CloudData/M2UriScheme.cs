/*
 * Builds and parses a custom URI text of the form m2Uri:action=Name&key=value&..., holding one
 * action and a set of string parameters. ToString writes the scheme, the action's symbol and each
 * parameter. FromString resets the instance and refills it from such a text. Actions map to
 * symbols through a static list filled in the static constructor and searched linearly in both
 * directions.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Gartatec.M2CloudData
{
	public class M2UriScheme
	{
		static M2UriScheme()
		{
			_actionSymbols = new List<KeyValuePair<M2UriAction, string>>();
			_actionSymbols.Add(new KeyValuePair<M2UriAction, string>(M2UriAction.Login, "Login"));
			_actionSymbols.Add(new KeyValuePair<M2UriAction, string>(M2UriAction.AcceptProjectShare, "AcceptProject"));
			_actionSymbols.Add(new KeyValuePair<M2UriAction, string>(M2UriAction.AcceptPDBShare, "AcceptProductDB"));
			_actionSymbols.Add(new KeyValuePair<M2UriAction, string>(M2UriAction.AcceptHtmlFormShare, "AcceptHtmlForm"));
			_actionSymbols.Add(new KeyValuePair<M2UriAction, string>(M2UriAction.AcceptPrintTemplateShare, "AcceptPrintTemplate"));
			_actionSymbols.Add(new KeyValuePair<M2UriAction, string>(M2UriAction.ProjectAccess, "ProjectAccess"));
		}

		private static List<KeyValuePair<M2UriAction, string>> _actionSymbols;

		/// <summary>
		/// None, and any action not in the list such as Unknown, produces an empty symbol, so
		/// ToString then writes "action=" with nothing after it.
		/// </summary>
		private static string ActionToString(M2UriAction action)
		{
			if (action == M2UriAction.None)
				return string.Empty;
			else
			{
				foreach (KeyValuePair<M2UriAction, string> pair in _actionSymbols)
				{
					if (pair.Key == action)
						return pair.Value;
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Matching is case-insensitive after trimming, so " acceptproject " gives
		/// AcceptProjectShare. Null or empty text gives None, and any other unmatched text gives
		/// Unknown.
		/// </summary>
		private static M2UriAction ActionFromString(string action)
		{
			if (string.IsNullOrEmpty(action))
				return M2UriAction.None;
			else
			{
				action = action.Trim().ToLower();
				foreach (KeyValuePair<M2UriAction, string> pair in _actionSymbols)
				{
					if (string.Compare(pair.Value, action, true) == 0)
						return pair.Key;
				}
				return M2UriAction.Unknown;
			}
		}

		private readonly string s_scheme = "m2Uri";
		public string Scheme
		{
			get { return s_scheme; }
		}

		private readonly string s_action = "action";
		private Dictionary<string, string> _parameters = new Dictionary<string, string>();
		private M2UriAction _m2Action = M2UriAction.None;
		public M2UriAction Action
		{
			get { return _m2Action; }
			set { _m2Action = value; }
		}

		public M2UriScheme()
		{
		}

		public M2UriScheme(M2UriAction action)
		{
			_m2Action = action;
		}

		public string this[string key]
		{
			// A missing key returns null instead of throwing.
			get
			{
				string value;
				_parameters.TryGetValue(key, out value);
				return value;
			}
			set
			{
				_parameters[key] = value;
			}
		}

		/// <summary>
		/// Stores a random number under the key "a", replacing any earlier value there.
		/// </summary>
		public void AddRandomPara()
		{
			_parameters["a"] = new Random(Environment.TickCount).Next().ToString();
		}

		/// <summary>
		/// Example: Action Login with the parameter id=5 yields "m2Uri:action=Login&amp;id=5".
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(s_scheme);
			sb.Append(':');
			sb.Append(s_action);
			sb.Append('=');
			sb.Append(ActionToString(_m2Action));
			foreach(KeyValuePair<string, string> pair in _parameters)
			{
				sb.Append('&');
				sb.Append(pair.Key);
				sb.Append('=');
				sb.Append(pair.Value);
			}
			return sb.ToString();
		}

		public void FromString(string str)
		{
			_m2Action = M2UriAction.None;
			_parameters.Clear();
			if (string.IsNullOrEmpty(str))
				return;
			// Entities are decoded before splitting, so an encoded "&amp;" separates parameters
			// just like '&'.
			str = HtmlDecode(str.Trim());
			// The scheme prefix is matched case-insensitively. Text without it leaves the instance
			// empty with Action set to None.
			if(!str.StartsWith(s_scheme + ":", StringComparison.InvariantCultureIgnoreCase))
				return;
			string[] paras = str.Substring(s_scheme.Length + 1).Split('&');
			foreach(string para in paras)
			{
				// Only the first two pieces count, so "k=a=b" stores k as "a", and a piece with no
				// '=' is skipped. A later duplicate key overwrites an earlier one, and an "action"
				// key in any case sets the action instead of a parameter.
				string[] pair = para.Split('=');
				if(pair.Length < 2)
					continue;
				if (string.Compare(pair[0], s_action, true) == 0)
					_m2Action = ActionFromString(pair[1]);
				else
					_parameters[pair[0]] = pair[1];
			}
		}

		private static string HtmlEncode(string value)
		{
			return value.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", "&apos;");
		}

		private static string HtmlDecode(string value)
		{
			return value.Replace("&amp;", "&").Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"").Replace("&apos;", "'");
		}

	}
}
