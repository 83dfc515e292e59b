/*
 * Copies directory trees, encrypts and decrypts strings with DES and Base64, and holds plain data
 * for HTML pages and information entries. CopyDirectory calls itself once for each subdirectory of
 * the source. EncryptString and DecryptString build their key and IV from the key string in the
 * same way, so text is only recovered with the key string that encrypted it. The remaining classes
 * are property holders with no logic.
 */
using System;
using System.Text;

using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;

using System.Drawing.Imaging;



namespace Lanrivo.WinUI
{
    public class IO
    {
        /// <summary>
        /// Copies the files of the source, then recurses into each subdirectory under the same name
        /// in the destination. Example: copying A to an existing B with bOverwrite false keeps
        /// B/x.txt and adds only missing files. If B/sub does not exist, it is created and
        /// everything under it is copied with overwrite on.
        /// </summary>
        public static void CopyDirectory(string stSourcePath, string stDestPath, bool bOverwrite)
        {
            if (!Directory.Exists(stDestPath))
            {
                Directory.CreateDirectory(stDestPath);
                // Attributes are copied from the source directory only when the destination is
                // created here. An existing destination keeps its own attributes.
                File.SetAttributes(stDestPath, File.GetAttributes(stSourcePath));
                // A directory created just now holds no files to protect, so the overwrite branch
                // is used. The flag is also passed on to every recursive call below it.
                bOverwrite = true;
            }

            if (bOverwrite)
            {
                foreach (string stFile in Directory.GetFiles(stSourcePath))
                {
                    string targetName = Path.Combine(stDestPath, Path.GetFileName(stFile));
                    File.Copy(stFile, targetName, true);
                }
            }
            else
            {
                foreach (string stFile in Directory.GetFiles(stSourcePath))
                {
                    string targetName = Path.Combine(stDestPath, Path.GetFileName(stFile));
                    // File.Copy with overwrite false throws if the target exists, so this check
                    // skips existing files instead of failing.
                    if (!File.Exists(targetName))
                    {
                        File.Copy(stFile, targetName, false);
                    }
                }
            }

            // Recursion depth follows the depth of the source tree. Each subdirectory keeps its
            // name in the destination.
            foreach (string stDir in Directory.GetDirectories(stSourcePath))
            {
                string targetName = Path.Combine(stDestPath, Path.GetFileName(stDir));
                CopyDirectory(stDir, targetName, bOverwrite);
            }
        }
    }

    public partial class Password
    {
        /// <summary>
        /// Encrypts the UTF-8 bytes of str, held in byKey, using DES with the provider's default
        /// mode and padding. It returns the ciphertext as Base64, which DecryptString accepts.
        /// </summary>
        public static string EncryptString(string str, string key)
        {
            byte[] byKey = System.Text.Encoding.UTF8.GetBytes(str);
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(key);
            // Key and IV both come from the same UTF-8 bytes of key, fitted to the provider's
            // lengths by ResizeBytesArray. DecryptString repeats these two lines exactly, so any
            // change here must be mirrored there.
            des.Key = ResizeBytesArray(bytes, des.Key.Length);
            des.IV = ResizeBytesArray(bytes, des.IV.Length);
            MemoryStream ms = new MemoryStream();
            ICryptoTransform transform = des.CreateEncryptor();
            CryptoStream cs = new CryptoStream(ms, transform, CryptoStreamMode.Write);
            cs.Write(byKey , 0 , byKey.Length);
            // FlushFinalBlock writes the last padded block into ms. ToArray has to come after it,
            // or the final block is missing from the output.
            cs.FlushFinalBlock();
            byte[] encrypted = ms.ToArray();
            cs.Close();
            ms.Close();
            return System.Convert.ToBase64String(encrypted);
        }


        /// <summary>
        /// Reverses EncryptString: decodes Base64, decrypts with the key and IV built the same way,
        /// and reads the result as UTF-8. Input that is not valid Base64 makes
        /// Convert.FromBase64String throw FormatException. A different key may fail the padding
        /// check with a CryptographicException.
        /// </summary>
        public static string DecryptString(string str, string key)
        {
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(key);
            des.Key = ResizeBytesArray(bytes, des.Key.Length);
            des.IV = ResizeBytesArray(bytes, des.IV.Length);
            byte[] src = System.Convert.FromBase64String(str);
            MemoryStream ms = new MemoryStream(src);
            ICryptoTransform transform = des.CreateDecryptor();
            CryptoStream cs = new CryptoStream(ms, transform, CryptoStreamMode.Read);
            // Reads the whole decrypted stream with UTF-8, the encoding EncryptString used on the
            // plaintext.
            StreamReader sr = new StreamReader(cs, System.Text.Encoding.UTF8);
            string decrypt = sr.ReadToEnd();
            sr.Close();
            cs.Close();
            ms.Close();
            return decrypt;
        }
    }






    /// <summary>
    /// Holds a name, URL, message and a start/end time. Strings start empty, and the DateTime
    /// values stay DateTime.MinValue until set.
    /// </summary>
    public class CreateHtml
    {
        private string _name = "";
        private string _url = "";
        private string _message = "";
        private DateTime _startDateTime;
        private DateTime _endDateTime;

        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        public string Url
        {
            get { return this._url; }
            set { this._url = value; }
        }

        public string Message
        {
            get { return this._message; }
            set { this._message = value; }
        }


        public DateTime StartDateTime
        {
            get { return this._startDateTime; }
            set { this._startDateTime = value; }
        }

        public DateTime EndDateTime
        {
            get { return this._endDateTime; }
            set { this._endDateTime = value; }
        }
    }


    // 情報
    public class Infomation
    {
        /// <summary>
        /// Text fields start as empty strings, so unset properties read "" rather than null. There
        /// are exactly three image slots and three link slots.
        /// </summary>
        private string _subject = "";
        private string _body = "";
        private string _image1="";
        private string _image2="";
        private string _image3="";
        private string _infoPageUrl="";
        private string _prevInfoPageUrl="";
        private string _nextInfoPageUrl="";
        private string _linkPageUrl1 = "";
        private string _linkPageUrl2 = "";
        private string _linkPageUrl3 = "";

        /// <summary>
        /// Date, creation and edit times default to DateTime.MinValue until assigned.
        /// </summary>
        private DateTime _date;
        private DateTime _createdatetime;
        private DateTime _editdatetime;


        public DateTime Date
        {
            get { return this._date; }
            set { this._date = value; }
        }

        public DateTime CreateDateTime
        {
            get { return this._createdatetime; }
            set { this._createdatetime = value; }
        }

        public DateTime EditDateTime
        {
            get { return this._editdatetime; }
            set { this._editdatetime = value; }
        }

        public string Subject
        {
            get { return this._subject; }
            set { this._subject = value; }
        }

        public string Body
        {
            get { return this._body; }
            set { this._body = value; }
        }

        public string Image1
        {
            get { return this._image1; }
            set { this._image1 = value; }
        }

        public string Image2
        {
            get { return this._image2; }
            set { this._image2 = value; }
        }

        public string Image3
        {
            get { return this._image3; }
            set { this._image3 = value; }
        }

        public string InfoPageUrl
        {
            get { return this._infoPageUrl; }
            set { this._infoPageUrl = value; }
        }

        public string PrevInfoPageUrl
        {
            get { return this._prevInfoPageUrl; }
            set { this._prevInfoPageUrl = value; }
        }

        
        public string NextInfoPageUrl
        {
            get { return this._nextInfoPageUrl; }
            set { this._nextInfoPageUrl = value; }
        }

        public string LinkPageUrl1
        {
            get { return this._linkPageUrl1; }
            set { this._linkPageUrl1 = value; }
        }

        public string LinkPageUrl2
        {
            get { return this._linkPageUrl2; }
            set { this._linkPageUrl2 = value; }
        }

        public string LinkPageUrl3
        {
            get { return this._linkPageUrl3; }
            set { this._linkPageUrl3 = value; }
        }
    }


    // 情報rss
    public class InfomationRss
    {
        /// <summary>
        /// Carries a subset of Infomation's fields: subject, body, page URL and the three dates,
        /// with no images or links. Strings start empty here as well.
        /// </summary>
        private string _subject = "";
        private string _body = "";
        private string _infoPageUrl = "";
        private DateTime _date;
        private DateTime _editdatetime;
        private DateTime _createdatetime;

        public DateTime Date
        {
            get { return this._date; }
            set { this._date = value; }
        }

        public DateTime CreateDateTime
        {
            get { return this._createdatetime; }
            set { this._createdatetime= value; }
        }

        public DateTime EditDateTime
        {
            get { return this._editdatetime; }
            set { this._editdatetime = value; }
        }


        public string Subject
        {
            get { return this._subject; }
            set { this._subject = value; }
        }

        public string Body
        {
            get { return this._body; }
            set { this._body = value; }
        }

        public string InfoPageUrl
        {
            get { return this._infoPageUrl; }
            set { this._infoPageUrl = value; }
        }
    }
}
