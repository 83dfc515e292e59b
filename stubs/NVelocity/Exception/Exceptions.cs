// NVelocity の代替 (stubs/NVelocity): MergeTemplate が投げる例外です。
namespace NVelocity.Exception
{
	/// <summary>
	/// テンプレートファイルが見つからない場合の例外です。
	/// </summary>
	public class ResourceNotFoundException : System.Exception
	{
		public ResourceNotFoundException(string message) : base(message)
		{
		}
	}

	/// <summary>
	/// テンプレートの構文に誤りがある場合の例外です。
	/// </summary>
	public class ParseErrorException : System.Exception
	{
		public ParseErrorException(string message) : base(message)
		{
		}
	}
}
