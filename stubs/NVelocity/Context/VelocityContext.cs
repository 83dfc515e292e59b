// NVelocity の代替 (stubs/NVelocity): テンプレートに渡す変数の入れ物です。
// 本物の NVelocity は入手できないため、呼び出し側が使う部分だけをここで実装しています。
using System.Collections;

namespace NVelocity.Context
{
	/// <summary>
	/// テンプレートから参照される変数の入れ物です。
	/// </summary>
	public interface IContext
	{
		/// <summary>
		/// This stub's IContext has only Get and Put. NVelocity's IContext also has members such as
		/// ContainsKey, Keys and Remove, and its Put returns the previous value.
		/// </summary>
		object Get(string key);
		void Put(string key, object value);
	}
}

namespace NVelocity
{
	/// <summary>
	/// 変数の入れ物です。内側のコンテキストがあれば、見つからない名前はそちらを探します。
	/// </summary>
	public class VelocityContext : NVelocity.Context.IContext
	{
		private Hashtable values = new Hashtable();
		private NVelocity.Context.IContext innerContext;

		public VelocityContext()
		{
		}

		public VelocityContext(NVelocity.Context.IContext innerContext)
		{
			this.innerContext = innerContext;
		}

		public object Get(string key)
		{
			if (values.ContainsKey(key) || innerContext == null)
			{
				return values[key];
			}
			return innerContext.Get(key);
		}

		public void Put(string key, object value)
		{
			values[key] = value;
		}
	}
}
