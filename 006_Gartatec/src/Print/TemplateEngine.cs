/*
 * Evaluates binding strings against print objects. A binding is an expression the object evaluates
 * itself, a format string with {…} placeholders, or a single path; each path splits at '|' into a
 * dotted property path and ';'-separated converters. Paths start from a predefined root or the
 * object's DataContext and walk properties or [key] indexers via reflection. Converters are
 * one-argument methods on the document's DataContext, cached by name, or @property#filter
 * selections over collections. Pen, font and colour lookups try the document's named resources
 * before evaluating.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Collections;

namespace Gartatec.Print
{
    class TemplateEngine
    {
        /// <summary>
        /// Source of named pens, fonts and colours, of the document roots, and of the DataContext
        /// whose methods serve as converters. When null, pen and font lookups return null.
        /// </summary>
        PrintDocument _doc;
        /// <summary>
        /// Root names are matched case-insensitively after trimming. The plain names give a
        /// DataContext; the $ forms give the document or print object itself.
        /// </summary>
        const string _documentDataContext = "document";
        const string _documentShortDataContext = "doc";
        const string _documentSelf = "document$";
        const string _documentSelfShort = "doc$";
        const string _printObjDataContext = "this";
        const string _printObjSelf = "this$";

        public TemplateEngine(PrintDocument doc)
        {
            _doc = doc;
        }

        /// <summary>
        /// Tries str as a document pen name first. Otherwise it evaluates str as a binding and
        /// accepts either a PrintPen or a string naming a document pen; anything else gives null.
        /// </summary>
        public virtual PrintPen EvaluateBindingPen(string str, PrintObj obj)
        {
            if (_doc == null) return null;

            PrintPen ppdoc = _doc.GetPen(str);
            if (ppdoc != null) return ppdoc;

            object value = EvaluateBindingValue(str, obj);
            if (value == null) return null;
            if (value is PrintPen) return value as PrintPen;
            if (value is string) return _doc.GetPen(value as string);
            return null;
        }

        /// <summary>
        /// Same resolution order as the pen lookup, applied to the document's fonts.
        /// </summary>
        public virtual PrintFont EvaluateBindingFont(string str, PrintObj obj)
        {
            if (_doc == null) return null;
            PrintFont fdoc = _doc.GetFont(str);
            if (fdoc != null) return fdoc;
            object value = EvaluateBindingValue(str, obj);
            if (value == null) return null;
            if (value is PrintFont) return value as PrintFont;
            if (value is string) return _doc.GetFont(value as string);
            return null;
        }

        /// <summary>
        /// Works without a document, because built-in colour names still resolve. Integer results
        /// become colours directly; an int is reinterpreted as uint, so -1 gives 0xFFFFFFFF.
        /// </summary>
        public virtual PrintColor EvaluateBindingColor(string str, PrintObj obj)
        {
            PrintColor doccolor = GetDocPredefinedColor(str);
            if (doccolor != null) return doccolor;
            object value = EvaluateBindingValue(str, obj);
            if (value == null) return null;
            if (value is PrintColor) return value as PrintColor;
            if (value is uint) return new PrintColor((uint)value);
            if (value is int) return new PrintColor((uint)(int)value);
            if (value is string) return GetDocPredefinedColor(value as string);
            return null;
        }

        /// <summary>
        /// A document-defined colour wins over a built-in PrintColor of the same name.
        /// </summary>
        PrintColor GetDocPredefinedColor(string str)
        {
            PrintColor doccolor = _doc == null ? null : _doc.GetColor(str);
            if (doccolor != null) return doccolor;
            uint? builtcolor = PrintColor.GetPredefined(str);
            if (builtcolor != null) return new PrintColor(builtcolor.Value);
            return null;
        }

        /// <summary>
        /// Tries the object's own expression evaluator, then format strings, then a single path.
        /// Example: "{Qty} x {Price|Money}" becomes "{0} x {1}" filled with the two values. If
        /// every placeholder is null the result is null; otherwise null arguments format as empty
        /// text.
        /// </summary>
        public virtual object EvaluateBindingValue(string str, PrintObj obj)
        {
            object rt;
            if (obj.EvaluateExpression(str, out rt)) return rt;
            string fmt;
            List<string> fmtPara;
            if (ParseStringFormat(str, out fmt, out fmtPara))
            {
                bool bAllNull = true;
                object[] args = new object[fmtPara.Count];
                for (int i = 0; i < fmtPara.Count; ++i)
                {
                    args[i] = GetBindingValue(fmtPara[i], obj);
                    if (args[i] != null) bAllNull = false;
                }
                return bAllNull ? null : string.Format(fmt, args);
            }
            else
            {
                return GetBindingValue(str, obj);
            }
        }

        /// <summary>
        /// Rewrites each non-empty {...} as a numbered placeholder and collects its content, e.g.
        /// "Total: {Amount} of {Count}" gives "Total: {0} of {1}" and ["Amount","Count"]. A '{'
        /// with no later '}' ends scanning, and the rest is copied unchanged. Returns false, with
        /// both outputs null, when no placeholder has content.
        /// </summary>
        protected bool ParseStringFormat(string str, out string strFmt, out List<string> fmtParas)
        {
            strFmt = null; fmtParas = null;
            if (string.IsNullOrEmpty(str)) return false;
            int nPrePareEnd = 0;
            int nParaBegin = str.IndexOf('{');
            if (-1 == nParaBegin) return false;//需要有至少一个参数
            int nParaEnd = str.IndexOf('}', nParaBegin);
            if (-1 == nParaEnd) return false;
            StringBuilder sb = new StringBuilder();
            List<string> paras = new List<string>();
            while (true)
            {
                // An empty pair {} adds no parameter. The text between the previous placeholder
                // and it is skipped too, because the start of the next copied chunk moves past it.
                if (nParaEnd > nParaBegin + 1)
                {
                    sb.Append(str.Substring(nPrePareEnd, nParaBegin - nPrePareEnd));
                    sb.Append('{');
                    sb.Append(paras.Count.ToString());
                    sb.Append('}');
                    paras.Add(str.Substring(nParaBegin + 1, nParaEnd - nParaBegin - 1));
                }
                nPrePareEnd = nParaEnd + 1;
                nParaBegin = str.IndexOf('{', nPrePareEnd);
                if (-1 == nParaBegin)
                {
                    break;
                }
                nParaEnd = str.IndexOf('}', nParaBegin);
                if (-1 == nParaEnd)
                {
                    break;
                }
            }
            if (paras.Count == 0) return false;
            sb.Append(str.Substring(nPrePareEnd));
            strFmt = sb.ToString();
            fmtParas = paras;
            return true;
        }

        /// <summary>
        /// Resolves the property path, then pipes the result through the converters; a null path
        /// result skips conversion.
        /// </summary>
        protected object GetBindingValue(string str, PrintObj obj)
        {
            string property;
            string[] fun;
            ParseBindingStr(str, out property, out fun);
            object value = EvaluateBindingProperties(property, obj);
            if (value == null) return null;
            return Convert(value, fun);
        }

        /// <summary>
        /// Example: "Amount|Round;ToText" gives property "Amount" and converters
        /// ["Round","ToText"]. Text after a second '|' is ignored; with no '|' the converter array
        /// stays null.
        /// </summary>
        protected void ParseBindingStr(string str, out string property, out string[] convertMethods)
        {
            property = null; convertMethods = null;
            if (str == null) return;

            string[] parts = str.Split('|');
            if (parts.Length == 0) return;
            property = parts[0];
            if (parts.Length == 1) return;

            str = parts[1];
            convertMethods = parts[1].Split(';');
        }

        /// <summary>
        /// An empty path yields the object's DataContext. A leading predefined root replaces the
        /// DataContext as the start and is consumed, e.g. "doc.Title" reads Title from the
        /// document's DataContext. A segment that cannot be resolved is logged at Info and ends the
        /// walk with null.
        /// </summary>
        protected virtual object EvaluateBindingProperties(string properties, PrintObj obj)
        {
            if (obj == null) return null;
            if (string.IsNullOrEmpty(properties)) return obj.DataContext;
            string[] segments = properties.Split('.');
            if (segments.Length == 0) return obj.DataContext;

            object rt;
            int nBegin = 0;
            if (GetPredefinedValue(segments[0], obj, out rt))
            {
                nBegin = 1;
            }
            else
            {
                rt = obj.DataContext;
            }

            for (int i = nBegin; i < segments.Length; ++i)
            {
                if (!GetPropertyValue(rt, segments[i], obj, out rt))
                {
                    LogPrint.LogInfo("Property Binding " + properties + " can not be evaluated on " + obj.ToString());
                    break;
                }
            }
            return rt;
        }

        /// <summary>
        /// Returns true only for the six root names. "document" and "doc" read the document's
        /// DataContext, and "this" gives null when obj is null.
        /// </summary>
        protected bool GetPredefinedValue(string property, PrintObj obj, out object value)
        {
            value = null;
            const string docDataContect = _documentDataContext;
            const string docShrotDataContext = _documentShortDataContext;
            const string docSelf = _documentSelf;
            const string docShortSelf = _documentSelfShort;
            const string objDataContext = _printObjDataContext;
            const string objSelf = _printObjSelf;
            string strPro = property.Trim().ToLower();
            switch (strPro)
            {
                case docSelf:
                case docShortSelf:
                    value = _doc;
                    return true;
                case docDataContect:
                case docShrotDataContext:
                    value = _doc.DataContext;
                    return true;
                case objSelf:
                    value = obj;
                    return true;
                case objDataContext:
                    value = obj == null ? null : obj.DataContext;
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// A null current value or an empty segment passes the value through as success, so a null
        /// in the middle of a path gives null rather than failure. Indexer segments in brackets are
        /// tried before named properties, which include non-public instance properties.
        /// </summary>
        protected bool GetPropertyValue(object obj, string property, PrintObj printObj, out object value)
        {
            if (obj == null || string.IsNullOrEmpty(property))
            {
                value = obj;
                return true;
            }
            value = null;
            PropertyInfo pi;
            if (GetIndexPropertyValue(obj, property, printObj, out value)) return true;
            pi = obj.GetType().GetProperty(property.Trim(),
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (null == pi) return false;
            value = pi.GetValue(obj, null);
            return true;
        }

        /// <summary>
        /// Handles segments like ['Key'] and [Expr]. A quoted key of at least one character is
        /// taken literally. Anything else, including '', is evaluated as a binding on printObj, and
        /// it is null when printObj is null.
        /// </summary>
        protected bool GetIndexPropertyValue(object obj, string property, PrintObj printObj, out object value)
        {
            value = null;
            if (property.Length < 3) return false;
            if (property[0] != '[' || property[property.Length - 1] != ']')
                return false;
            string strIdxPara = property.Substring(1, property.Length - 2).Trim();
            object objIdxPara;
            if (strIdxPara.Length >= 3 && strIdxPara[0] == '\'' && strIdxPara[strIdxPara.Length - 1] == '\'')
                    objIdxPara = strIdxPara.Substring(1, strIdxPara.Length - 2);
            else
                    objIdxPara = printObj == null ? null : EvaluateBindingValue(strIdxPara, printObj);
            // For dictionary-like types with ContainsKey(string), a missing key fails here instead
            // of reaching the indexer.
            MethodInfo miContailKey = obj.GetType().GetMethod("ContainsKey", new Type[] { typeof(string) });
            if (null != miContailKey && null != objIdxPara)
            {
                object rt = miContailKey.Invoke(obj, new object[] { objIdxPara });
                if (rt != null && rt is bool && (bool)rt == false) return false;
            }
            PropertyInfo piIdx = obj.GetType().GetProperty("Item");
            if (null == piIdx) return false;
            // Indexer exceptions, such as an out-of-range position or a wrong key type, are logged
            // as warnings and reported as failure.
            try
            {
                value = piIdx.GetValue(obj, new object[] { objIdxPara });
            }
            catch (Exception ex)
            {
                    LogPrint.LogWarn(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Applies converters left to right, each receiving the previous result; a null result
        /// stops the chain and is returned.
        /// </summary>
        protected object Convert(object value, string[] convertMethods)
        {
            if (value == null) return null;
            if (convertMethods == null || convertMethods.Length == 0) return value;
            foreach (string s in convertMethods)
            {
                value = Convert(value, s);
                if (value == null) break;
            }
            return value;
        }

        /// <summary>
        /// A converter starting with '@' filters an enumerable value. Any other name is looked up
        /// on the document's DataContext and invoked on that instance with the value; an unknown
        /// name leaves the value unchanged.
        /// </summary>
        protected object Convert(object value, string convertMethod)
        {
            if (value == null) return null;
            if (string.IsNullOrEmpty(convertMethod)) return value;
            if (convertMethod[0] == '@' && value is IEnumerable)
            {
                return ConvertEnumerableFilter(value as IEnumerable, convertMethod);
            }
            else
            {
                MethodInfo convert = GetConvertMethod(convertMethod);
                if (null == convert) return value;
                return convert.Invoke(_doc.DataContext, new object[] { value });
            }
        }

        protected object ConvertEnumerableFilter(IEnumerable value, string convertMethod)
        {
            if (value == null) return null;
            if (string.IsNullOrEmpty(convertMethod) || convertMethod[0] != '@' || convertMethod.IndexOf('#') == -1) return value;
            string[] args = convertMethod.Substring(1).Split(EnumerableFilter);
            if (args.Length == 0 || args.Length > 2) return value;
            string property;
            string fileter;
            if (args.Length < 2)
            {
                property = null; fileter = args[0];
            }
            else
            {
                property = args[0]; fileter = args[1];
            }
            return FilterEnumerable(value, property, fileter);
        }

        /// <summary>
        /// This is an iterator, so filtering runs lazily when the result is enumerated, not when
        /// the binding is evaluated. IsNull-style names compare case-insensitively; IsIn and
        /// IsNotIn are matched case-sensitively at the start.
        /// </summary>
        protected IEnumerable FilterEnumerable(IEnumerable value, string property, string fileter)
        {
            bool isNull = string.Compare(fileter, IsNull, true) == 0;
            bool isNullOrEmpty = string.Compare(fileter, IsNullOrEmpty, true) == 0;
            bool isNotNull = string.Compare(fileter, IsNotNull, true) == 0;
            bool isNotNullOrEmpty = string.Compare(fileter, IsNotNullOrEmpty, true) == 0;
            bool isIn = fileter.IndexOf(IsIn) == 0;
            bool isNotIn = fileter.IndexOf(IsNotIn) == 0;
            string[] inSet = null;
            if (isIn | isNotIn)
            {
                // For IsIn('A','B'), the text after the name, ('A','B'), splits on parentheses,
                // commas and quotes into A and B. An entry spelled null matches null values.
                inSet = fileter.Substring(IsIn.Length).Split(StringInSpliter, StringSplitOptions.RemoveEmptyEntries);
                for (int ind = 0; ind < inSet.Length; ++ind)
                {
                    if (string.Compare(inSet[ind], "null", true) == 0)
                        inSet[ind] = null;
                }
            }
            string[] propertyies = property == null ? null : property.Split('.');
            // Items whose property path cannot be resolved are skipped; values are compared by
            // their ToString text.
            foreach (object obj in value)
            {
                object propertyValue = obj;
                if (!string.IsNullOrEmpty(property))
                {
                    bool propertyValueOK = true;
                    foreach (string pty in propertyies)
                    {
                        if (!GetPropertyValue(propertyValue, pty, null, out propertyValue))
                        {
                            propertyValueOK = false; break;
                        }
                    }
                    if (!propertyValueOK)
                    {
                        continue;
                    }
                }
                string propertyStr = propertyValue == null ? null : propertyValue.ToString();
                if (isNull && propertyValue == null) yield return obj;
                if (isNullOrEmpty && string.IsNullOrEmpty(propertyStr)) yield return obj;
                if (isNotNull && propertyValue != null) yield return obj;
                if (isNotNullOrEmpty && !string.IsNullOrEmpty(propertyStr)) yield return obj;
                if (isIn)
                {
                    // Each matching set entry yields the item again, so a repeated entry yields it
                    // more than once.
                    foreach (string strIn in inSet)
                        if (strIn == propertyStr) yield return obj;
                }
                if (isNotIn)
                {
                    bool found = false;
                    foreach (string strIn in inSet)
                    {
                        if (strIn == propertyStr)
                        {
                            found = true; break;
                        }
                    }
                    if (!found) yield return obj;
                }
            }
        }


        /// <summary>
        /// Cache of converter lookups by trimmed name. A name that resolves to nothing is cached as
        /// null and not looked up again.
        /// </summary>
        protected Dictionary<string, MethodInfo> _convertFuns = new Dictionary<string, MethodInfo>();
        MethodInfo GetConvertMethod(string methodName)
        {
            if (string.IsNullOrEmpty(methodName)) return null;
            methodName = methodName.Trim();
            MethodInfo fun;
            if (_convertFuns.TryGetValue(methodName, out fun)) return fun;
            try
            {
                if (_doc != null && _doc.DataContext != null)
                {
                    // Only a public method taking exactly one parameter qualifies; GetMethod
                    // throws when the name is overloaded, which is logged below.
                    MethodInfo method = _doc.DataContext.GetType().GetMethod(methodName);
                    if (null != method && method.GetParameters().Length == 1)
                        fun = method;
                }
            }
            catch (Exception ex)
            {
                LogPrint.LogWarn("Convert function " + methodName + " no exists.");
                LogPrint.LogWarn(ex);
            }
            _convertFuns[methodName] = fun;
            return fun;
        }

        static readonly char[] EnumerableFilter = new char[] { '@', '#' };
        static readonly string IsNull = "IsNull";
        static readonly string IsNullOrEmpty = "IsNullOrEmpty";
        static readonly string IsNotNull = "IsNotNull";
        static readonly string IsNotNullOrEmpty = "IsNotNullOrEmpty";
        static readonly string IsIn = "IsIn";
        static readonly string IsNotIn = "IsNotIn";
        /// <summary>
        /// Separators for the IsIn set; the quotes leave empty entries, which the split removes.
        /// </summary>
        static readonly char[] StringInSpliter = new char[] { '(', ')', ',', '\'' };
    }
}
