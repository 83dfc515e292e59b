// TKFP の代替 (stubs/TKFP): FTP サーバ上のフォルダとファイルです。処理は FluentFTP に渡しています。
using System.IO;
using FluentFTP;

namespace TKFP.IO
{
	/// <summary>
	/// MS-DOS 形式の一覧を読む指定です (一覧の形式は FluentFTP が判別します)。
	/// </summary>
	public class MsdosListDataLoader
	{
	}

	/// <summary>
	/// FTP サーバ上のフォルダです。
	/// </summary>
	public class DirectoryInfo
	{
		private TKFP.Net.FtpClient ftpClient;
		private string path;
		private bool exists;

		public DirectoryInfo(TKFP.Net.FtpClient ftpClient, string path)
		{
			this.ftpClient = ftpClient;
			this.path = path;
			Refresh();
		}

		// 末尾が "/" のフルパス
		public string FullName
		{
			get { return path.TrimEnd('/') + "/"; }
		}

		public TKFP.Net.FtpClient FtpClient
		{
			get { return ftpClient; }
		}

		public bool Exists
		{
			get { return exists; }
		}

		public void Create()
		{
			ftpClient.Client.CreateDirectory(path);
			Refresh();
		}

		public void Refresh()
		{
			exists = ftpClient.Client.DirectoryExists(path);
		}
	}

	/// <summary>
	/// FTP サーバ上のファイルです。
	/// </summary>
	public class FileInfo
	{
		private TKFP.Net.FtpClient ftpClient;
		private string fullName;

		public FileInfo(TKFP.Net.FtpClient ftpClient, string fullName)
		{
			this.ftpClient = ftpClient;
			this.fullName = fullName;
		}

		/// <summary>
		/// ローカルのファイルをこのファイルとしてアップロードします。
		/// </summary>
		public void ReadFrom(string localPath)
		{
			if (ftpClient.Client.UploadFile(localPath, fullName, FtpRemoteExists.Overwrite) == FtpStatus.Failed)
			{
				throw new IOException("[" + fullName + "] のアップロードに失敗しました");
			}
		}
	}
}
