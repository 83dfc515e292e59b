// TKFP の代替 (stubs/TKFP): FTP 接続です。本物の TKFP は入手できないため、
// フォームが呼ぶ部分だけを実装し、FTP の処理は FluentFTP に渡しています。
using System;
using System.Net;
using System.Text;
using FluentFTP;

namespace TKFP.Net
{
	public enum ConnectionModes
	{
		Passive
	}

	public enum ListType
	{
		Default
	}

	/// <summary>
	/// 送受信した FTP の 1 行です (改行付き)。
	/// </summary>
	public class MessageArgs : EventArgs
	{
		private string message;

		public MessageArgs(string message)
		{
			this.message = message;
		}

		public string Message
		{
			get { return message; }
		}
	}

	public delegate void MessageReceiveHandler(object sender, MessageArgs e);
	public delegate void MessageSendHandler(object sender, MessageArgs e);

	/// <summary>
	/// ユーザ名とパスワードによるログオン情報です。
	/// </summary>
	public class BasicFtpLogon
	{
		internal string User;
		internal string Password;

		public BasicFtpLogon(string user, string password)
		{
			User = user;
			Password = password;
		}
	}

	/// <summary>
	/// FTP サーバへの接続です。
	/// </summary>
	public class FtpClient
	{
		internal FluentFTP.FtpClient Client;

		public ConnectionModes ConnectionMode = ConnectionModes.Passive;
		public ListType ListType = ListType.Default;
		// FluentFTP は一覧をキャッシュせず、一覧の形式も自分で判別するため、これらは保持するだけです
		public int ListCacheValidityInterval;
		public int FileSystemCacheValidityInterval;
		public TKFP.IO.MsdosListDataLoader ListDataLoader;
		public string FileNameCharset = "sjis";

		public event MessageReceiveHandler MessageReceive;
		public event MessageSendHandler MessageSend;

		public FtpClient(BasicFtpLogon logon, IPAddress address, int port)
		{
			Client = new FluentFTP.FtpClient(address.ToString(), logon.User, logon.Password, port);
		}

		/// <summary>
		/// 接続してログオンします。サーバに届かないかログオンを拒まれたら false を返します。
		/// </summary>
		public bool Connect()
		{
			Client.Config.DataConnectionType = FtpDataConnectionType.PASV;
			Client.Config.LogUserName = true;
			Client.Config.LogDurations = false;
			Client.Encoding = Encoding.GetEncoding(FileNameCharset);
			Client.LegacyLogger = Log;
			try
			{
				Client.Connect();
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public void Close()
		{
			Client.Dispose();
		}

		// FluentFTP のログから送信行・受信行を取り出してイベントにする (複数行の応答の続きの行は空白で始める)
		private void Log(FtpTraceLevel level, string text)
		{
			if (text.StartsWith("Command:") && MessageSend != null)
			{
				MessageSend(this, new MessageArgs(text.Substring(8).Trim() + Environment.NewLine));
			}
			else if (text.StartsWith("Response:") && MessageReceive != null)
			{
				MessageReceive(this, new MessageArgs(text.Substring(9).Trim().Replace("\nResponse:", Environment.NewLine) + Environment.NewLine));
			}
		}
	}
}
