// NVelocity の代替 (stubs/NVelocity): テンプレートファイルを読み、コンテキストと結合して書き出します。
using System;
using System.IO;
using System.Text;
using NVelocity.Context;
using NVelocity.Exception;
using NVelocity.Runtime;

namespace NVelocity.App
{
	/// <summary>
	/// テンプレートエンジンの入口です。Init() の後に MergeTemplate() を呼びます。
	/// </summary>
	public class Velocity
	{
		private static Parser parser;

		public static void Init()
		{
			parser = new Parser();
		}

		/// <summary>
		/// templateName (作業フォルダからの相対パス) を encoding で読み、context と結合して writer に書き込みます。
		/// </summary>
		public static void MergeTemplate(string templateName, string encoding, IContext context, TextWriter writer)
		{
			// MergeTemplate returns nothing in this stub, unlike NVelocity, where it returns a
			// bool. Here a failure shows only as an exception.
			if (parser == null)
			{
				throw new InvalidOperationException("Velocity.Init() が呼ばれていません");
			}
			if (!File.Exists(templateName))
			{
				throw new ResourceNotFoundException("テンプレート [" + templateName + "] が見つかりません");
			}
			string template = File.ReadAllText(templateName, Encoding.GetEncoding(encoding));
			parser.Parse(template).Render(context, writer);
		}
	}
}
