/*
 * Checks whether text matches a fixed email address pattern and returns the result.
 */
using System.Text.RegularExpressions;

namespace Gartatec.Utilities
{
	public static class RegexHelper
	{
		public static bool CheckEmailAddress(string text)
		{
			Regex reg = new Regex(@"^\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$");
			return reg.IsMatch(text);
		}
	}
}
