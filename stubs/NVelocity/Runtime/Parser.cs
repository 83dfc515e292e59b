// NVelocity の代替 (stubs/NVelocity): Velocity Template Language の一部を解析し、構文木として描画します。
// 対応する構文: $name ${name} $!name、$a.B.C、$a.M("x", 1)、#foreach($x in $list) … #end、
//               #if(…) #elseif(…) #else #end (参照、!参照、== と !=)、## 行コメント
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using NVelocity.Context;
using NVelocity.Exception;

namespace NVelocity.Runtime
{
	/// <summary>
	/// 構文木の節です。
	/// </summary>
	public abstract class Node
	{
		public abstract void Render(IContext context, TextWriter writer);
	}

	/// <summary>
	/// 節の並びです。
	/// </summary>
	public class BlockNode : Node
	{
		public List<Node> Children = new List<Node>();

		public override void Render(IContext context, TextWriter writer)
		{
			foreach (Node child in Children)
			{
				child.Render(context, writer);
			}
		}
	}

	class TextNode : Node
	{
		private string text;

		public TextNode(string text)
		{
			this.text = text;
		}

		public override void Render(IContext context, TextWriter writer)
		{
			writer.Write(text);
		}
	}

	/// <summary>
	/// 値を持つ式です (参照・リテラル・比較・否定)。
	/// </summary>
	abstract class Expression : Node
	{
		public abstract object Evaluate(IContext context);

		public override void Render(IContext context, TextWriter writer)
		{
			writer.Write(Evaluate(context));
		}

		// null と false 以外は真
		public static bool IsTrue(object value)
		{
			return value != null && !(value is bool && !(bool)value);
		}
	}

	class Literal : Expression
	{
		private object value;

		public Literal(object value)
		{
			this.value = value;
		}

		public override object Evaluate(IContext context)
		{
			return value;
		}
	}

	class Not : Expression
	{
		private Expression operand;

		public Not(Expression operand)
		{
			this.operand = operand;
		}

		public override object Evaluate(IContext context)
		{
			return !IsTrue(operand.Evaluate(context));
		}
	}

	class Comparison : Expression
	{
		private Expression left;
		private Expression right;
		private bool notEqual;

		public Comparison(Expression left, Expression right, bool notEqual)
		{
			this.left = left;
			this.right = right;
			this.notEqual = notEqual;
		}

		public override object Evaluate(IContext context)
		{
			object leftValue = left.Evaluate(context);
			object rightValue = right.Evaluate(context);
			bool equal = leftValue == null || rightValue == null
				? leftValue == rightValue
				: leftValue.Equals(rightValue) || leftValue.ToString() == rightValue.ToString();
			return equal != notEqual;
		}
	}

	/// <summary>
	/// $name.Property.Method(引数) の参照です。解決できなければ書かれたまま ($! なら何も) 出力します。
	/// </summary>
	class Reference : Expression
	{
		public string Source;
		private bool silent;
		private string name;
		private List<string> memberNames = new List<string>();
		private List<List<Expression>> memberArguments = new List<List<Expression>>();	// null はプロパティ

		public Reference(string name, bool silent)
		{
			this.name = name;
			this.silent = silent;
		}

		public void AddMember(string memberName, List<Expression> arguments)
		{
			memberNames.Add(memberName);
			memberArguments.Add(arguments);
		}

		public override object Evaluate(IContext context)
		{
			object value = context.Get(name);
			for (int i = 0; i < memberNames.Count && value != null; i++)
			{
				if (memberArguments[i] == null)
				{
					PropertyInfo property = value.GetType().GetProperty(memberNames[i], BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
					value = property == null ? null : property.GetValue(value, null);
				}
				else
				{
					object[] arguments = new object[memberArguments[i].Count];
					for (int j = 0; j < arguments.Length; j++)
					{
						arguments[j] = memberArguments[i][j].Evaluate(context);
					}
					value = Invoke(value, memberNames[i], arguments);
				}
			}
			return value;
		}

		public override void Render(IContext context, TextWriter writer)
		{
			object value = Evaluate(context);
			if (value != null)
			{
				writer.Write(value.ToString());
			}
			else if (!silent)
			{
				writer.Write(Source);
			}
		}

		// 名前と引数の数・型が合う最初の公開メソッドを呼ぶ (見つからなければ null)
		private static object Invoke(object target, string methodName, object[] arguments)
		{
			foreach (MethodInfo method in target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
			{
				ParameterInfo[] parameters = method.GetParameters();
				if (string.Compare(method.Name, methodName, true) != 0 || parameters.Length != arguments.Length)
				{
					continue;
				}
				object[] converted = new object[arguments.Length];
				bool fits = true;
				for (int i = 0; i < arguments.Length && fits; i++)
				{
					Type type = parameters[i].ParameterType;
					if (arguments[i] == null || type.IsInstanceOfType(arguments[i]))
					{
						converted[i] = arguments[i];
					}
					else if (type.IsPrimitive && arguments[i] is int)
					{
						converted[i] = Convert.ChangeType(arguments[i], type);
					}
					else
					{
						fits = false;
					}
				}
				if (fits)
				{
					return method.Invoke(target, converted);
				}
			}
			return null;
		}
	}

	class ForeachNode : Node
	{
		private string variable;
		private Expression list;
		public BlockNode Body = new BlockNode();

		public ForeachNode(string variable, Expression list)
		{
			this.variable = variable;
			this.list = list;
		}

		public override void Render(IContext context, TextWriter writer)
		{
			IEnumerable items = list.Evaluate(context) as IEnumerable;
			if (items == null || items is string)
			{
				return;
			}
			foreach (object item in items)
			{
				// Each iteration binds only the loop variable; NVelocity also puts $velocityCount
				// into the loop context, which this stub does not.
				VelocityContext loopContext = new VelocityContext(context);
				loopContext.Put(variable, item);
				Body.Render(loopContext, writer);
			}
		}
	}

	class IfNode : Node
	{
		public List<Expression> Conditions = new List<Expression>();
		public List<BlockNode> Bodies = new List<BlockNode>();
		public BlockNode ElseBody;

		public override void Render(IContext context, TextWriter writer)
		{
			for (int i = 0; i < Conditions.Count; i++)
			{
				if (Expression.IsTrue(Conditions[i].Evaluate(context)))
				{
					Bodies[i].Render(context, writer);
					return;
				}
			}
			if (ElseBody != null)
			{
				ElseBody.Render(context, writer);
			}
		}
	}

	/// <summary>
	/// テンプレート文字列を構文木にします。構文の誤りは ParseErrorException になります。
	/// </summary>
	public class Parser
	{
		private string text;
		private int pos;

		public Node Parse(string template)
		{
			text = template;
			pos = 0;
			BlockNode block = new BlockNode();
			string end = ParseBlock(block);
			if (end != null)
			{
				throw Error("対応する #if / #foreach のない #" + end + " があります");
			}
			return block;
		}

		// #end / #else / #elseif か終わりまで読み、止まった語を返す (終わりなら null)
		private string ParseBlock(BlockNode block)
		{
			StringBuilder buffer = new StringBuilder();
			while (pos < text.Length)
			{
				int start = pos;
				Node node = null;
				string word = null;
				// Only ## line comments are dropped here; a #* … *# block comment is written out
				// as text, whereas NVelocity removes it.
				if (text[pos] == '#' && Peek(1) == '#')
				{
					int lineEnd = text.IndexOf('\n', pos);
					pos = lineEnd < 0 ? text.Length : lineEnd + 1;
					continue;
				}
				if (text[pos] == '#')
				{
					word = ReadDirective();
				}
				else if (text[pos] == '$')
				{
					node = ParseReference();
				}
				if (word == null && node == null)
				{
					pos = start;
					buffer.Append(text[pos++]);
					continue;
				}
				if (buffer.Length > 0)
				{
					block.Children.Add(new TextNode(buffer.ToString()));
					buffer.Length = 0;
				}
				if (word == "foreach")
				{
					node = ParseForeach();
				}
				else if (word == "if")
				{
					node = ParseIf();
				}
				else if (word != null)
				{
					return word;
				}
				block.Children.Add(node);
			}
			if (buffer.Length > 0)
			{
				block.Children.Add(new TextNode(buffer.ToString()));
			}
			return null;
		}

		// #foreach #if #elseif #else #end (#{…} も可) を読む。違えば null
		private string ReadDirective()
		{
			pos++;
			bool braced = Peek(0) == '{';
			if (braced)
			{
				pos++;
			}
			string word = ReadIdentifier();
			// Any other directive, such as #set, #macro, #parse or #include, is left as plain text
			// in this stub, whereas NVelocity executes it.
			if (Array.IndexOf(new string[] { "foreach", "if", "elseif", "else", "end" }, word) < 0 || (braced && Peek(0) != '}'))
			{
				return null;
			}
			if (braced)
			{
				pos++;
			}
			return word;
		}

		private Node ParseForeach()
		{
			Expect('(');
			Expect('$');
			string variable = ReadIdentifier();
			SkipSpaces();
			if (ReadIdentifier() != "in")
			{
				throw Error("#foreach には ($変数 in $リスト) が必要です");
			}
			ForeachNode node = new ForeachNode(variable, ParseOperand());
			Expect(')');
			if (ParseBlock(node.Body) != "end")
			{
				throw Error("#foreach が #end で閉じられていません");
			}
			return node;
		}

		private Node ParseIf()
		{
			IfNode node = new IfNode();
			string end = "elseif";
			while (end == "elseif")
			{
				Expect('(');
				node.Conditions.Add(ParseCondition());
				Expect(')');
				BlockNode body = new BlockNode();
				node.Bodies.Add(body);
				end = ParseBlock(body);
			}
			if (end == "else")
			{
				node.ElseBody = new BlockNode();
				end = ParseBlock(node.ElseBody);
			}
			if (end != "end")
			{
				throw Error("#if が #end で閉じられていません");
			}
			return node;
		}

		// 式 [== 式 | != 式]、式は !式 か値
		private Expression ParseCondition()
		{
			Expression left = ParseUnary();
			SkipSpaces();
			// Only == and != are recognized; <, >, <=, >=, && and || make the following
			// Expect(')') throw ParseErrorException here, whereas NVelocity evaluates them.
			if ((Peek(0) == '=' || Peek(0) == '!') && Peek(1) == '=')
			{
				bool notEqual = Peek(0) == '!';
				pos += 2;
				return new Comparison(left, ParseUnary(), notEqual);
			}
			return left;
		}

		private Expression ParseUnary()
		{
			SkipSpaces();
			if (Peek(0) == '!')
			{
				pos++;
				return new Not(ParseUnary());
			}
			return ParseOperand();
		}

		// 参照、"文字列"、'文字列'、整数、true / false / null
		private Expression ParseOperand()
		{
			SkipSpaces();
			char c = Peek(0);
			if (c == '$')
			{
				Reference reference = ParseReference();
				if (reference != null)
				{
					return reference;
				}
			}
			else if (c == '"' || c == '\'')
			{
				int close = text.IndexOf(c, pos + 1);
				if (close < 0)
				{
					throw Error("文字列が閉じられていません");
				}
				// The quoted text is kept as written; NVelocity replaces $references inside a
				// double-quoted string, and this stub does not.
				string value = text.Substring(pos + 1, close - pos - 1);
				pos = close + 1;
				return new Literal(value);
			}
			else if (char.IsDigit(c) || (c == '-' && char.IsDigit(Peek(1))))
			{
				int start = pos++;
				while (char.IsDigit(Peek(0)))
				{
					pos++;
				}
				return new Literal(int.Parse(text.Substring(start, pos - start)));
			}
			else
			{
				string word = ReadIdentifier();
				if (word == "true" || word == "false")
				{
					return new Literal(word == "true");
				}
				if (word == "null")
				{
					return new Literal(null);
				}
			}
			// Range literals such as [1..3] and list literals such as ["a", "b"] end here with
			// ParseErrorException, whereas NVelocity accepts them as operands.
			throw Error("式を解析できません");
		}

		// $ の位置から参照を読む。参照でなければ null
		private Reference ParseReference()
		{
			int start = pos++;
			bool silent = Peek(0) == '!';
			if (silent)
			{
				pos++;
			}
			bool braced = Peek(0) == '{';
			if (braced)
			{
				pos++;
			}
			string name = ReadIdentifier();
			if (name == "")
			{
				return null;
			}
			Reference reference = new Reference(name, silent);
			while (Peek(0) == '.' && IsIdentifierStart(Peek(1)))
			{
				pos++;
				string memberName = ReadIdentifier();
				List<Expression> arguments = null;
				if (Peek(0) == '(')
				{
					pos++;
					arguments = new List<Expression>();
					SkipSpaces();
					while (Peek(0) != ')')
					{
						arguments.Add(ParseOperand());
						SkipSpaces();
						if (Peek(0) == ',')
						{
							pos++;
						}
						else if (Peek(0) != ')')
						{
							throw Error("メソッドの引数が閉じられていません");
						}
					}
					pos++;
				}
				reference.AddMember(memberName, arguments);
			}
			if (braced)
			{
				if (Peek(0) != '}')
				{
					return null;
				}
				pos++;
			}
			reference.Source = text.Substring(start, pos - start);
			return reference;
		}

		private string ReadIdentifier()
		{
			int start = pos;
			if (IsIdentifierStart(Peek(0)))
			{
				while (IsIdentifierStart(Peek(0)) || char.IsDigit(Peek(0)))
				{
					pos++;
				}
			}
			return text.Substring(start, pos - start);
		}

		private static bool IsIdentifierStart(char c)
		{
			return (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || c == '_';
		}

		private void Expect(char c)
		{
			SkipSpaces();
			if (Peek(0) != c)
			{
				throw Error("'" + c + "' が必要です");
			}
			pos++;
		}

		private void SkipSpaces()
		{
			while (pos < text.Length && char.IsWhiteSpace(text[pos]))
			{
				pos++;
			}
		}

		private char Peek(int offset)
		{
			return pos + offset < text.Length ? text[pos + offset] : '\0';
		}

		private ParseErrorException Error(string message)
		{
			int line = text.Substring(0, Math.Min(pos, text.Length)).Split('\n').Length;
			return new ParseErrorException(message + " (" + line + " 行目)");
		}
	}
}
