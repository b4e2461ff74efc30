// Stand-in for DevExpress.Data.Filtering.CriteriaOperator: parses "[Field] op value" terms joined with
// And/Or (Not, brackets, Contains/StartsWith([Field], 'x'), "Is Null") and evaluates them against an
// object's public properties ([A.B] follows a property path) or, for other names, its IFilterColumnValues.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace DevExpress.Data.Filtering
{
    /// <summary>Gives the value of a filter column that is not a property, as a query's join would.</summary>
    internal interface IFilterColumnValues
    {
        object GetFilterColumnValue(string name);
    }

    public abstract class CriteriaOperator
    {
        private string m_text;

        /// <summary>Null for an empty string; throws FormatException on a malformed one.</summary>
        public static CriteriaOperator Parse(string criteria)
        {
            if (string.IsNullOrWhiteSpace(criteria))
            {
                return null;
            }
            var parser = new Parser(criteria);
            var result = parser.ParseOr();
            if (!parser.AtEnd)
            {
                throw new FormatException("Unexpected text in criteria: " + criteria);
            }
            result.m_text = criteria;
            return result;
        }

        /// <summary>
        /// DevExpress's CriteriaOperator has no Fit method; there objects are tested with an
        /// ExpressionEvaluator, whereas here each parsed operator tests an object itself through
        /// the delegates the parser builds.
        /// </summary>
        public abstract bool Fit(object obj);

        /// <summary>
        /// Gives back the exact text passed to Parse; DevExpress instead rebuilds the text from the
        /// parsed operators, so its spacing and keyword case can differ from the input.
        /// </summary>
        public override string ToString() => m_text ?? base.ToString();

        internal static object GetValue(object obj, string path)
        {
            foreach (var part in path.Split('.'))
            {
                if (obj == null)
                {
                    return null;
                }
                var property = obj.GetType().GetProperty(part);
                obj = property != null ? property.GetValue(obj) : (obj as IFilterColumnValues)?.GetFilterColumnValue(part);
            }
            return obj;
        }

        internal static int Compare(object left, object right)
        {
            if (left == null || right == null)
            {
                return left == null ? (right == null ? 0 : -1) : 1;
            }
            if (left is Enum)
            {
                left = right is string ? left.ToString() : (object)Convert.ToInt64(left);
            }
            if (left is IComparable comparable)
            {
                try
                {
                    return comparable.CompareTo(Convert.ChangeType(right, left.GetType(), CultureInfo.InvariantCulture));
                }
                catch (Exception ex) when (ex is InvalidCastException || ex is FormatException || ex is ArgumentException)
                {
                }
            }
            return string.Compare(Convert.ToString(left, CultureInfo.InvariantCulture), Convert.ToString(right, CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase);
        }

        private sealed class Func : CriteriaOperator
        {
            private readonly Func<object, bool> m_func;

            public Func(Func<object, bool> func)
            {
                m_func = func;
            }

            public override bool Fit(object obj) => m_func(obj);
        }

        private sealed class Parser
        {
            private static readonly Regex s_token = new Regex(@"\s*(\[[^\]]*\]|'(?:[^']|'')*'|#[^#]*#|<>|<=|>=|!=|[=<>(),!]|[^\s\[\]'#<>=(),!]+)");
            private readonly List<string> m_tokens = new List<string>();
            private int m_pos;

            public Parser(string text)
            {
                int index = 0;
                while (index < text.Length && !string.IsNullOrWhiteSpace(text.Substring(index)))
                {
                    var match = s_token.Match(text, index);
                    if (!match.Success || match.Index != index)
                    {
                        throw new FormatException("Cannot read criteria: " + text);
                    }
                    m_tokens.Add(match.Groups[1].Value);
                    index += match.Length;
                }
            }

            public bool AtEnd => m_pos >= m_tokens.Count;

            private string Peek => AtEnd ? null : m_tokens[m_pos];

            private bool Accept(string token)
            {
                if (!AtEnd && string.Equals(Peek, token, StringComparison.OrdinalIgnoreCase))
                {
                    m_pos++;
                    return true;
                }
                return false;
            }

            private string Next()
            {
                if (AtEnd)
                {
                    throw new FormatException("Criteria ends too early.");
                }
                return m_tokens[m_pos++];
            }

            private void Expect(string token)
            {
                if (!Accept(token))
                {
                    throw new FormatException("Expected '" + token + "' in criteria.");
                }
            }

            public CriteriaOperator ParseOr()
            {
                var left = ParseAnd();
                while (Accept("Or") || Accept("||"))
                {
                    var a = left;
                    var b = ParseAnd();
                    left = new Func(o => a.Fit(o) || b.Fit(o));
                }
                return left;
            }

            private CriteriaOperator ParseAnd()
            {
                var left = ParseUnary();
                while (Accept("And") || Accept("&&"))
                {
                    var a = left;
                    var b = ParseUnary();
                    left = new Func(o => a.Fit(o) && b.Fit(o));
                }
                return left;
            }

            private CriteriaOperator ParseUnary()
            {
                if (Accept("Not") || Accept("!"))
                {
                    var inner = ParseUnary();
                    return new Func(o => !inner.Fit(o));
                }
                if (Accept("("))
                {
                    var inner = ParseOr();
                    Expect(")");
                    return inner;
                }
                var token = Next();
                // Only Contains and StartsWith are read as functions here; DevExpress also accepts
                // others such as EndsWith, In, Between and Like, which this stub rejects with a
                // FormatException.
                if (token.Equals("Contains", StringComparison.OrdinalIgnoreCase) || token.Equals("StartsWith", StringComparison.OrdinalIgnoreCase))
                {
                    Expect("(");
                    var path = Field(Next());
                    Expect(",");
                    var text = Convert.ToString(Value(Next()), CultureInfo.InvariantCulture) ?? string.Empty;
                    Expect(")");
                    bool contains = token.Equals("Contains", StringComparison.OrdinalIgnoreCase);
                    return new Func(o =>
                    {
                        var value = Convert.ToString(GetValue(o, path), CultureInfo.CurrentCulture) ?? string.Empty;
                        return contains ? value.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0 : value.StartsWith(text, StringComparison.OrdinalIgnoreCase);
                    });
                }
                var field = Field(token);
                if (Accept("Is"))
                {
                    bool not = Accept("Not");
                    Expect("Null");
                    return new Func(o => (GetValue(o, field) == null) != not);
                }
                var op = Next();
                var constant = Value(Next());
                switch (op)
                {
                    case "=":
                        return new Func(o => Compare(GetValue(o, field), constant) == 0);
                    case "<>":
                    case "!=":
                        return new Func(o => Compare(GetValue(o, field), constant) != 0);
                    case "<":
                        return new Func(o => GetValue(o, field) != null && Compare(GetValue(o, field), constant) < 0);
                    case "<=":
                        return new Func(o => GetValue(o, field) != null && Compare(GetValue(o, field), constant) <= 0);
                    case ">":
                        return new Func(o => Compare(GetValue(o, field), constant) > 0);
                    case ">=":
                        return new Func(o => Compare(GetValue(o, field), constant) >= 0);
                    default:
                        throw new FormatException("Unknown operator '" + op + "' in criteria.");
                }
            }

            private static string Field(string token)
            {
                if (token.Length < 2 || token[0] != '[')
                {
                    throw new FormatException("Expected [Field] in criteria, found " + token);
                }
                return token.Substring(1, token.Length - 2);
            }

            private static object Value(string token)
            {
                if (token.StartsWith("'"))
                {
                    return token.Substring(1, token.Length - 2).Replace("''", "'");
                }
                if (token.StartsWith("#"))
                {
                    return DateTime.Parse(token.Substring(1, token.Length - 2), CultureInfo.InvariantCulture);
                }
                if (token.Equals("True", StringComparison.OrdinalIgnoreCase) || token.Equals("False", StringComparison.OrdinalIgnoreCase))
                {
                    return bool.Parse(token);
                }
                if (token.Equals("Null", StringComparison.OrdinalIgnoreCase))
                {
                    return null;
                }
                // Every number literal becomes a decimal here, while DevExpress gives an integer
                // literal such as 5 the type int.
                if (decimal.TryParse(token, NumberStyles.Number, CultureInfo.InvariantCulture, out var number))
                {
                    return number;
                }
                throw new FormatException("Cannot read value " + token + " in criteria.");
            }
        }
    }
}
