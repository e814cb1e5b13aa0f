/*
 * Checks a server for a newer build of the Messages application, downloads it as a zip, unpacks it
 * next to the updater's executable and launches it. On load, the base URL and an optional proxy
 * come from config.xml, then from link.ini if that fails, else from the field defaults, and any
 * running Messages process is killed once the user agrees. NeedUpdate compares the server's
 * version.ini text with the local one, and LoadUpdate starts an asynchronous download. The
 * download's completion handler checks the file, calls Extract and then StartMessages, which
 * writes the server version into the local version.ini so the next check treats it as current.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Net;
using Ionic.Zip;
using System.Xml.Serialization;
using System.Diagnostics;

namespace MessagesUpdater
{
    public partial class UpdaterForm : Form
    {
        /// <summary>
        /// One client for the form's lifetime; its progress and completion events drive the rest of
        /// the update after LoadUpdate returns.
        /// </summary>
        private readonly WebClient webClient = new WebClient();
        /// <summary>
        /// Replaced by the server's text in NeedUpdate and later written to the local version.ini
        /// by StartMessages.
        /// </summary>
        string ServerVersion = "0.0.0.1";
        /// <summary>
        /// Base address; "/files/Messages/version.ini" and "/files/Messages/Messages.zip" are
        /// appended to it.
        /// </summary>
        string link = "http://updates.example";
        string localVersion = "0.0.0.0.1";
        public UpdaterForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Returns true when the local version.ini cannot be opened or either version text fails to
        /// parse, so any doubt leads to a download; if the server is unreachable the user is told
        /// and the process exits.
        /// </summary>
        private bool NeedUpdate()
        {
            FileStream fs=null;
            VersionChecker vc=new VersionChecker();
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(link + "/files/Messages/version.ini");
            request.ServicePoint.Expect100Continue = false;
            HttpWebResponse response=null;
            try 
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex) {
                MessageBox.Show(ex.Message + Environment.NewLine + "Попробуйте позже...", "Ошибка проверки версии...");
                this.Close();
                // Ending the process here means the code below never runs with a null response.
                Environment.Exit(0);
            }
            using (StreamReader streamreader = new StreamReader(response.GetResponseStream()))
            {
                ServerVersion = streamreader.ReadToEnd();
            }
            try
            {
                fs = new FileStream("version.ini", FileMode.Open);
                System.IO.StreamReader r = new System.IO.StreamReader(fs, Encoding.Default);
                localVersion = r.ReadToEnd();
                r.Close();
                fs.Close();
            }
            catch
            {
                // A missing or unreadable local version.ini counts as needing an update.
                return true;
            }
            try
            {
                if (vc.NewVersionExists(localVersion, ServerVersion))
                {
                    return true;
                }
                return false;
            }
            catch 
            {
                return true;
            }
        }
        private void UpdaterForm_Load(object sender, EventArgs e)
        {
            UserSettings settings=new UserSettings();
            try
            {
                // Read relative to the current working directory, while the zip and Messages.exe
                // are resolved against the executable's folder.
                FileStream fs = new FileStream("config.xml", FileMode.Open);
                StreamReader r = new StreamReader(fs, Encoding.Default);
                XmlSerializer xs = new XmlSerializer(typeof(UserSettings));
                settings = (UserSettings)xs.Deserialize(r);
                r.Close();
                fs.Close();
                // If anything in this block throws, control goes to the link.ini fallback, which
                // overwrites this value only when that file can be read.
                link = settings.Url;
                if (settings.UseProxy)
                {
                    WebProxy wProxy = null;
                    // A proxy is built only when Host is non-empty; otherwise null is assigned
                    // below and requests go without a proxy.
                    if (!String.IsNullOrEmpty(settings.ProxyInfo.Host))
                    {
                        wProxy = new WebProxy(settings.ProxyInfo.Host);
                        if (!String.IsNullOrEmpty(settings.ProxyInfo.Port))
                        {
                            // A non-numeric Port makes Convert.ToInt32 throw, which sends control
                            // to the link.ini fallback.
                            wProxy = new WebProxy(settings.ProxyInfo.Host, Convert.ToInt32(settings.ProxyInfo.Port));
                        }
                        if (!String.IsNullOrEmpty(settings.ProxyInfo.User))
                        {
                            wProxy.UseDefaultCredentials = false;
                            wProxy.Credentials = new NetworkCredential(settings.ProxyInfo.User, settings.ProxyInfo.Pass);
                        }
                    }
                    if (!settings.UseProxy)
                    {
                        wProxy = null;
                    }
                    // Becomes the default for later requests that set no proxy of their own,
                    // including the version check and the download.
                    System.Net.WebRequest.DefaultWebProxy = wProxy;
                }
            }
            catch
            {
                //Иначе ссылка берётся из файла link.ini
                try
                {
                    FileStream fl = new FileStream("link.ini", FileMode.Open);
                    System.IO.StreamReader r = new System.IO.StreamReader(fl, Encoding.Default);
                    // Trim removes surrounding whitespace and line breaks so the appended paths
                    // form a valid URL.
                    link = r.ReadToEnd().Trim();
                    r.Close();
                    fl.Close();
                }
                catch
                {
                    //Если нет - используются настройки по умолчанию.
                }
            }
            // Each matching process is offered to the user; choosing Cancel closes the form and
            // stops the load before any download.
            Process[] Processes = Process.GetProcessesByName("Messages");
            foreach (Process Proc in Processes)
            {
                if (Proc.ProcessName == "Messages")
                {
                    if (MessageBox.Show("Приложение Messages уже запущено!" + Environment.NewLine + "Закрыть приложение?", "Ошибка обновления", MessageBoxButtons.OKCancel) == DialogResult.OK)
                    {
                        Proc.Kill();
                    }
                    else {
                        this.Close();
                        return;
                    }
                }
            }
            // A newer version leads to a download; an up-to-date install with Messages.exe present
            // is launched; an up-to-date install without the exe is downloaded anyway.
            if (NeedUpdate())
            {
                lbltitle.Text = "Доступна новая версия...";
                this.LoadUpdate();
                return;
            }
            lbltitle.Text += "У вас самая последняя версия";
            if (File.Exists(Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "Messages.exe")))
            {
                StartMessages();
                return;
            }
            this.LoadUpdate();
        }
        private void LoadUpdate()
        {
            // Any leftover zip is deleted first so the new download starts from an empty target.
            Uri address = new Uri(link + "/files/Messages/Messages.zip");
            if (File.Exists(Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "Messages.zip")))
            {
                File.Delete(Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "Messages.zip"));
            }
            webClient.DownloadFileAsync(address, Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "Messages.zip"));
            webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(webClient_DownloadProgressChanged);
            webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(webClient_DownloadFileCompleted);
        }
        private void webClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // Example: 524288 of 1048576 bytes shows "512 / 1024" kilobytes and sets the bar to
            // 50.
            lblProgress.Text = String.Format("Загружено: {0} Кбайт / {1} Кбайт", (e.BytesReceived / 1024), (e.TotalBytesToReceive / 1024));
            progressBar1.Value = e.ProgressPercentage;
        }
        /// <summary>
        /// Unpacks every entry into the executable's folder, overwriting existing files; any
        /// exception is shown and false is returned.
        /// </summary>
        private bool Extract()
        {
            try
            {
                using (ZipFile zip1 = ZipFile.Read(Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "Messages.zip")))
                {
                    zip1.ExtractAll(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), ExtractExistingFileAction.OverwriteSilently);
                }
                return true;
            }
            catch (Exception e1)
            {
                MessageBox.Show(e1.Message);
                return false;
            }
        }
        private void StartMessages()
        {
            if (File.Exists(Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "Messages.exe")))
            {
                // version.ini is written only when Messages.exe exists, and the form closes in
                // either case.
                FileStream fs = new FileStream("version.ini", FileMode.Create);
                System.IO.StreamWriter w = new System.IO.StreamWriter(fs, Encoding.Default);
                w.Write(ServerVersion);
                w.Close();
                fs.Close();
                Process.Start(Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "Messages.exe"));
            }
            this.Close();
        }
        /// <summary>
        /// A download error or a zero-length file ends the update with a message; otherwise the
        /// progress display is reset, the archive is unpacked and, on success, Messages is started.
        /// </summary>
        private void webClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error!=null)
            {
                MessageBox.Show(e.Error.Message); this.Close(); return;
            }
            FileInfo fi=null;
            try { fi = new FileInfo(Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "Messages.zip")); }
            catch (Exception e1) { MessageBox.Show(e1.Message); this.Close();return;}
            if (fi.Length == 0)
            {
                MessageBox.Show("Загружен пустой файл..." + Environment.NewLine + "Попробуйте позже...", "Ошибка обновления...");
                this.Close();
                return;
            }
            progressBar1.Value = 0;
            lblProgress.Visible = false;
            if (this.Extract())
            {
                StartMessages();
                return;
            }
            MessageBox.Show("Ошибка распаковки файла...", "Возможно нужно закрыть приложение...");
            this.Close();
            return;
        }
    }
}
