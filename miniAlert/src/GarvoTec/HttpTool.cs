/*
 * Wraps HttpWebRequest calls for downloading text and files, posting form data and sending
 * multipart uploads, and shows Windows Forms message boxes for most failures. Several synchronous
 * methods follow 302 redirects by hand, sending the Basic authorization header only while
 * IsSameServer says the hop stays on the first host. They treat marker strings such as
 * _%INCORRECTPASSWORD%_ in the body as failures. Multipart upload is split in two:
 * WriteTempPostData builds the body in temppost.dat under sMainPath, then HTTPPostAsync sends that
 * file in 4096-byte chunks, blocking the UI thread on the static allDone event that the
 * asynchronous callbacks set. DownloadFileAsync instead returns at once and lets ResponseCallback
 * and ReadCallBack stream the body to disk, keeping xstate so CancelDownload can abort it.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Net;
using System.Text.RegularExpressions;
using System.Net.Security; //SSL 支持
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Threading;

namespace GarvoTec
{
    /// <summary>
    /// Holds per-instance state for one upload or one asynchronous download at a time: xstate for
    /// the last DownloadFileAsync, IsCancel for HTTPPostAsync, and the Windows identity read at
    /// construction for the NTLM checks. The async upload also relies on the static allDone event,
    /// so every instance shares the event created by the latest constructor call.
    /// </summary>
    public class HttpTool
    {
        /// <summary>
        /// Request state of the most recent DownloadFileAsync call; each call replaces it, so
        /// CancelDownload can only abort the latest download.
        /// </summary>
        private RequestState xstate;
        /// <summary>
        /// Identity of the process user, captured once in the constructor; its AuthenticationType
        /// is compared with NTLM before each download to refuse requests made with an empty
        /// password.
        /// </summary>
        private WindowsIdentity id;
        /// <summary>
        /// Set by cancel() and read between chunks of HTTPPostAsync; that method clears it again
        /// after aborting, so one cancel stops one upload.
        /// </summary>
        private bool IsCancel;
        //所有一下线程可以访问的共享变量，当所有线程都完成的时候，设置此状态
        //使程序继续运行
        public static ManualResetEvent allDone;
        /// <summary>
        /// Folder of the running assembly; WriteTempPostData joins it with a backslash and
        /// temppost.dat to get the path of the prepared upload body.
        /// </summary>
        public string sMainPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
        /// <summary>
        /// Appended directly after an exception message when the host name can't be resolved or the
        /// connection fails, which is why it starts with its own blank lines.
        /// </summary>
        public const string HttpError_ConnectFail_Suggestion = "\n\n解决方法：\n1、请仔细检查上述网址是否正确，有没有写错？如果发现写错了，请到系统配置中重新设置正确的网址。\n2、如果网址是正确，请检查现在是否能够正常上网？";
        public const string HttpError_Timeout = "连接超时\n\n说明：服务器在一段时间内都没有回应，所以系统停止了连接。\n\n如果您确认现在能够正常上网，那可能服务器只是暂时关闭，请稍候再试。";
        public const string HttpError_FileNotFound = "错误：指定的内容或文件不存在，可能是网址输入有误，请确认。";
        public const string HttpError_ServerError = "内部服务器错误，可能是因为程序被修改所导致的。请联系管理员检查。";
        public const string NetworkError = "网络连接似乎遇到一点问题，您确认现在能正常上网吗？如果能，请检查小秘书的系统设置中服务器地址是否正确；又或者联系管理员协助解决";
        //初始化
        public HttpTool()
        {
            IsCancel = false;
            // allDone is static, so this assignment replaces the event seen by every HttpTool
            // instance and by the static callbacks; it starts unsignalled and is reset after each
            // wait in HTTPPostAsync.
            allDone = new ManualResetEvent(false);
            id = System.Security.Principal.WindowsIdentity.GetCurrent();
        }

        /// <summary>
        /// Accepts a server certificate only when the SSL policy check reported no errors. HTTPGet
        /// installs it on ServicePointManager, which is process-wide, so it then applies to every
        /// later HTTPS request of the process, not just to those made by this class.
        /// </summary>
        public static bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        //跳转后的地址是否仍然是原来的服务器（允许同一服务器由http转为https）
        private static bool IsSameServer(string sFirst, string sNext)
        {
            // Identical strings return true before any parsing, so even two equal relative strings
            // count as the same server.
            if (sFirst == sNext)
                return true;
            Uri a, b;
            // If either string fails to parse as an absolute URI, the hop counts as a different
            // server and the credentials are withheld.
            if (!Uri.TryCreate(sFirst, UriKind.Absolute, out a) || !Uri.TryCreate(sNext, UriKind.Absolute, out b))
                return false;
            if (!string.Equals(a.Host, b.Host, StringComparison.OrdinalIgnoreCase))
                return false;
            return (string.Equals(a.Scheme, b.Scheme, StringComparison.OrdinalIgnoreCase) && a.Port == b.Port) || b.Scheme == Uri.UriSchemeHttps;
        }

        /// <summary>
        /// Shows sText under a fixed title. Only sType "info" gives the information icon; any other
        /// value, including the empty string every caller in this class passes, gives the error
        /// icon.
        /// </summary>
        public void msgbox(string sText, string sType)
        {
            string sTitle;
            sTitle = "小秘书";
            if (sType == "info")
                System.Windows.Forms.MessageBox.Show(sText, sTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                System.Windows.Forms.MessageBox.Show(sText, sTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Only raises the flag. The upload loop in HTTPPostAsync sees it before sending the next
        /// chunk, then aborts the request and returns USER_CANCELED. No other method reads
        /// IsCancel.
        /// </summary>
        public void cancel()
        {
            IsCancel = true;
        }

        /// <summary>
        /// Fetches sUrl as text without any message box. An NTLM user without a password, any
        /// exception, or a body holding the wrong-password or not-authorized marker all yield the
        /// empty string, so a caller can't tell an error from an empty page.
        /// </summary>
        public string DownloadStringSilent(string sUrl, string sUserName, string sPassword)
        {
            System.IO.Stream rs = null;
            System.Net.HttpWebRequest re = null;
            System.Net.HttpWebResponse resp = null;
            StreamReader sr;
            string sNext;
            string sTmp;
            sTmp = "";
            sNext = sUrl;

            // When the process user signed on through NTLM and no password was given, no request
            // is sent at all.
            if ((sPassword == "") && (id.AuthenticationType == "NTLM"))
                return "";

            while (true)
            {
                try
                {
                    re = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(sNext);
                    // Automatic redirects are off so that each hop is a fresh request built in
                    // this loop, with its Authorization header decided again by IsSameServer.
                    re.AllowAutoRedirect = false;
                    re.Timeout = 30000;

                    // Basic credentials go only to the host of the original URL. For example, user
                    // u and password p give the header value Basic dTpw, the Base64 of u:p;
                    // Encoding.ASCII turns characters outside ASCII into question marks before
                    // encoding.
                    if ((sUserName != "") && (sPassword != "") && IsSameServer(sUrl, sNext))
                    {
                        string sAuthorization;
                        sAuthorization = "Basic " + Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(sUserName + ":" + sPassword));
                        re.Headers.Add("Authorization", sAuthorization);
                    }

                    // DefaultCredentials are set as well, so the server can also authenticate the
                    // logged-on Windows account besides reading the Basic header.
                    re.Credentials = System.Net.CredentialCache.DefaultCredentials;
                    re.Method = "GET";
                    resp = (System.Net.HttpWebResponse)re.GetResponse();
                    if (resp.StatusCode == HttpStatusCode.Redirect)
                    {
                        sNext = new Uri(re.RequestUri, resp.Headers["Location"]).AbsoluteUri;
                        resp.Close();
                        continue;
                    }
                    rs = resp.GetResponseStream();
                    // The body is always decoded as GB2312, whatever charset the server declares.
                    sr = new StreamReader(rs, System.Text.Encoding.GetEncoding("GB2312"));
                    sTmp = sr.ReadToEnd();
                    sr.Close();
                    resp.Close();
                    // These markers are text that the server puts in its page rather than HTTP
                    // status codes, so they are searched for anywhere in the decoded body.
                    if (sTmp.IndexOf("_%INCORRECTPASSWORD%_") != -1)
                        return "";
                    if (sTmp.IndexOf("_%NOTAUTHORIZE%_") != -1)
                        return "";
                    return sTmp;
                }
                catch
                {
                    // Any exception ends the loop with the empty string, including a timeout after
                    // 30000 ms and HTTP error statuses, which HttpWebRequest raises as
                    // WebException.
                    return "";
                }
            }
        }

        //静默方式、不更新进度条
        public bool DownloadFileSilent(string sUrl, string sLocalFileName, string sUserName, string sPassword)
        {
            // Uses the same request loop as DownloadStringSilent, but streams the body to
            // sLocalFileName and returns a bool. The redirect continue still passes through the
            // finally below; at that point only resp is set, and it has already been closed.
            System.IO.Stream rs = null;
            System.IO.FileStream fs = null;
            System.Net.HttpWebRequest re = null;
            System.Net.HttpWebResponse resp = null;
            int n = 0;
            int nBufferSize = 4096;
            byte[] buf = new byte[nBufferSize];
            string sFirstBlock = "";
            string sNext;
            sNext = sUrl;

            if ((sPassword == "") && (id.AuthenticationType == "NTLM"))
                return false;

            while (true)
            {
                try
                {
                    re = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(sNext);
                    re.AllowAutoRedirect = false;
                    re.Timeout = 30000;

                    if ((sUserName != "") && (sPassword != "") && IsSameServer(sUrl, sNext))
                    {
                        string sAuthorization;
                        sAuthorization = "Basic " + Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(sUserName + ":" + sPassword));
                        re.Headers.Add("Authorization", sAuthorization);
                    }

                    re.Credentials = System.Net.CredentialCache.DefaultCredentials;
                    re.Method = "GET";
                    resp = (System.Net.HttpWebResponse)re.GetResponse();
                    if (resp.StatusCode == HttpStatusCode.Redirect)
                    {
                        sNext = new Uri(re.RequestUri, resp.Headers["Location"]).AbsoluteUri;
                        resp.Close();
                        continue;
                    }
                    rs = resp.GetResponseStream();
                    // FileMode.Create truncates an existing file, so a download that stops partway
                    // leaves a partial or empty file in place of the old one.
                    fs = new System.IO.FileStream(sLocalFileName, System.IO.FileMode.Create);
                    n = rs.Read(buf, 0, nBufferSize);
                    // Only the first read, at most 4096 bytes, is kept as text for the marker
                    // check. The whole buffer is decoded with Encoding.Default, so bytes past n
                    // are still the zeros of the new buffer.
                    if (n > 0)
                        sFirstBlock = System.Text.Encoding.Default.GetString(buf);
                    while (n > 0)
                    {
                        fs.Write(buf, 0, n);
                        n = rs.Read(buf, 0, nBufferSize);
                    }

                    fs.Flush();
                    fs.Dispose();
                    rs.Dispose();
                    rs.Close();
                    fs.Close();
                    resp.Close();
                    // A marker page has already been saved to disk by this point; it is still
                    // reported as false, and the file stays.
                    if (sFirstBlock.IndexOf("_%INCORRECTPASSWORD%_") != -1)
                        return false;
                    if (sFirstBlock.IndexOf("_%NOTAUTHORIZE%_") != -1)
                        return false;
                }
                catch
                {
                    return false;
                }
                finally
                {
                    CloseDownload(fs, rs, resp);    // a failed read or write leaves nothing open either
                }
                break;
            }
            return true;
        }

        //关闭下载用到的本地文件、响应流和响应（已经关闭的再关一次也没有问题）
        private static void CloseDownload(System.IO.FileStream fs, System.IO.Stream rs, System.Net.HttpWebResponse resp)
        {
            // Each argument may be null, as it is when the failure came before the file or stream
            // was created.
            if (fs != null)
                fs.Close();
            if (rs != null)
                rs.Close();
            if (resp != null)
                resp.Close();
        }

        //下载文件 ，在指定的progressbar中显示下载进度
        //sUrl----要下载的网址
        //sLocalFileName----保存到本地的文件名
        //sDisplayName---显示用的文件名
        //sUserName---下载时用的用户名
        //sPassword---下载时用的密码
        //progressbar---显示进度条的控件 
        //fSilent---错误处理方式，如果为静默方式的话，出错则不弹框，只是返回假
        public bool DownloadFile(string sUrl, string sLocalFileName, string sDisplayName, string sUserName, string sPassword, ProgressBar p,bool fSilent)
        {
            System.IO.Stream rs = null;
            System.IO.FileStream fs = null;
            System.Net.HttpWebRequest re = null;
            System.Net.HttpWebResponse resp = null;
            int n = 0;
            int nBufferSize = 4096;
            long nLength = 0;
            byte[] buf = new byte[nBufferSize];
            string sFirstBlock = "";
            string sNext;
            sNext = sUrl;
            // This is the interactive form of DownloadFileSilent. It uses the same NTLM refusal,
            // redirect loop and marker checks, and adds a progress bar and, unless fSilent is set,
            // a message box naming the cause of each failure.
            if ((sPassword == "") && (id.AuthenticationType == "NTLM"))
            {
                if (!fSilent)
                {
                    System.Windows.Forms.MessageBox.Show("不能获取访问服务器的密码，请首先使用“设置密码”功能设置您的登录密码\n\n※提示※\n在小秘书的主菜单中选择“修改密码”功能即可。", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
                return false;
            }
            while (true)
            {
                try
                {
                    re = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(sNext);
                    // KeepAlive is left on for this download, while the async upload and the async
                    // download turn it off.
                    re.KeepAlive = true;
                    re.AllowAutoRedirect = false;
                    re.Timeout = 30000;
                    if ((sUserName != "") && (sPassword != "") && IsSameServer(sUrl, sNext))
                    {
                        string sAuthorization;
                        sAuthorization = "Basic " + Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(sUserName + ":" + sPassword));
                        re.Headers.Add("Authorization", sAuthorization);
                    }
                    re.Credentials = System.Net.CredentialCache.DefaultCredentials;
                    re.Method = "GET";
                    resp = (System.Net.HttpWebResponse)re.GetResponse();
                    if (resp.StatusCode == HttpStatusCode.Redirect)
                    {
                        sNext = new Uri(re.RequestUri, resp.Headers["Location"]).AbsoluteUri;
                        resp.Close();
                        continue;
                    }

                    rs = resp.GetResponseStream();
                    fs = new System.IO.FileStream(sLocalFileName, System.IO.FileMode.Create);
                    n = rs.Read(buf, 0, nBufferSize);
                    if (n > 0)
                        sFirstBlock = System.Text.Encoding.Default.GetString(buf);

                    while (n > 0)
                    {
                        fs.Write(buf, 0, n);
                        // n is the size of the block just written, and it is added before the next
                        // read. The progress percentage is computed only when the server sent a
                        // positive Content-Length, and it is cast to int for the 0-100 bar. For
                        // example, 2048 of 8192 bytes gives 25.
                        nLength = nLength + n;
                        n = rs.Read(buf, 0, nBufferSize);
                        if ((p != null) && (resp.ContentLength > 0))
                            p.Value = (int)(100 * nLength / resp.ContentLength);
                    }
                    fs.Close();
                    fs.Dispose();
                    rs.Close();
                    rs.Dispose();
                    resp.Close();
                    // sDisplayName appears only in these marker messages. The checks run after the
                    // file is written, so the saved page remains on disk.
                    if (sFirstBlock.IndexOf("_%INCORRECTPASSWORD%_") != -1)
                    {
                        if (!fSilent)
                        {
                            msgbox("下载【" + sDisplayName + "】的时候出错，原因是：密码不正确。\n\n请确认您的登录密码最近是否修改过？\n\n如果是，请选择菜单里面的“设置密码”功能重新设置您的密码，然后按刷新按钮重试。", "");
                        }
                        return false;
                    }
                    else if (sFirstBlock.IndexOf("_%NOTAUTHORIZE%_") != -1)
                    {
                        if (!fSilent)
                        {
                            msgbox("下载【" + sDisplayName + "】的时候出错，原因是：权限不够。请确认您设置的用户名是否正确并且用户相应的权限。如果用户名正确，那就可能是文件已经被收回", "");
                        }
                        return false;
                    }
                }
                catch (WebException e)
                {
                    // Status is tested before Response. A timeout or connect failure gets its own
                    // text, protocol errors such as 404 and 500 are read from e.Response, and a
                    // failed host-name lookup gets the suggestion text appended.
                    if (!fSilent)
                    {
                        if (e.Status == WebExceptionStatus.Timeout)
                        {
                            msgbox(HttpError_Timeout, "");
                        }
                        else if (e.Status == WebExceptionStatus.ConnectFailure)
                        {
                            msgbox("系统无法连接到服务器，可能是网络暂时中断，又或者服务器暂时停机。", "");
                        }
                        else if (e.Response != null)
                        {
                            HttpWebResponse response = (HttpWebResponse)e.Response;
                            if (response.StatusCode == HttpStatusCode.NotFound)
                            {
                                msgbox("错误：指定的内容或文件不存在，可能是网址输入有误，请确认。\n\n网址为：" + response.ResponseUri.ToString(), "");
                            }
                            else if (response.StatusCode == HttpStatusCode.InternalServerError)
                            {
                                msgbox(HttpTool.HttpError_ServerError, "");
                            }
                            else
                            {
                                msgbox(e.Message + "\n\n" + HttpTool.NetworkError, "");
                            }
                        }
                        else
                        {
                            if (e.Status == WebExceptionStatus.NameResolutionFailure)
                            {
                                msgbox(e.Message + HttpError_ConnectFail_Suggestion, "");
                            }
                            else
                            {
                                msgbox(e.Message + "\n\n" + HttpTool.NetworkError, "");

                            }
                        }
                    }
                    return false;
                }
                catch (Exception exp)
                {
                    // Other exceptions, such as an IO error while creating the local file, show
                    // only their message.
                    if (!fSilent)
                    {
                        msgbox(exp.Message, "");
                    }

                    return false;
                }
                finally
                {
                    CloseDownload(fs, rs, resp);    // a failed read or write leaves nothing open either
                }
                break;
            }
            return true;
        }

        #region 异步发送上传附件的POST请求
        //异步方式
        public string HTTPPostAsync(string sUrl, string sTempFileName, string sUserName, string sPassword, ProgressBar progressBar, Label label)
        {
            // Sends the prepared multipart file sTempFileName as one POST and returns the server's
            // reply text, FAIL or USER_CANCELED. Every wait blocks the calling thread on allDone,
            // and Application.DoEvents between steps keeps the form painting and lets cancel()
            // run. The steps must run in this order: request stream, chunk writes, close, then
            // response.
            string retStr = "";
            HttpWebRequest req = null;
            int nCount, n;
            int nBuffSize = 4096;
            long nLength = 0;           // 已经下载的数据长度
            long nFileLength = 0;       // 文件总长度
            string strTransferInfo = "";

            System.IO.FileStream fs = null;
            byte[] SendBuff = new byte[nBuffSize];
            try
            {
                // FileMode.Open without an access argument opens the file for reading and writing;
                // a missing file throws and is reported by the catch below.
                fs = new FileStream(sTempFileName, FileMode.Open);
                // The file length drives the Content-Length and the progress math; 5120 bytes, for
                // example, is shown as 5.00(KB) with the current culture's decimal mark.
                nFileLength = fs.Length;
                // 转换为 KB
                strTransferInfo = String.Format("{0:F}", nFileLength / 1024f) + "(KB)";
                // 打开请求
                req = (HttpWebRequest)WebRequest.Create(sUrl);
                // 设置安全凭证
                if ((sUserName != "") && (sPassword != ""))
                {
                    // Unlike the GET loops, the POST methods add the Basic header without the NTLM
                    // check or IsSameServer, because they follow no redirects by hand.
                    string sAuthorization;
                    sAuthorization = "Basic " + Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(sUserName + ":" + sPassword));
                    req.Headers.Add("Authorization", sAuthorization);
                }

                req.Credentials = System.Net.CredentialCache.DefaultCredentials;
                req.Method = "POST";
                req.ContentType = "multipart/form-data; boundary=renvono_fengexian";
                req.Accept = "*/*";
                // ContentLength is the size of the prepared temp file. The file must already hold
                // the complete multipart body with the renvono_fengexian boundary, as
                // WriteTempPostData writes it.
                req.ContentLength = nFileLength;
                req.AllowWriteStreamBuffering = true;
                req.KeepAlive = false;
                // A fresh RequestState per upload carries the request, the request stream, the
                // timeout flag, the wait handle and the reply between this thread and the
                // callbacks.
                RequestState state = new RequestState();        // 处理异步对象
                state.request = req;

                if (label != null)
                    label.Text = "请等待，正在获取服务器回应......";
                Application.DoEvents();
                req.BeginGetRequestStream(new AsyncCallback(GetRequestStreamCallback), state); // 发送连接请求
                // GetRequestStreamCallback sets allDone whether or not it got the stream, so this
                // wait ends either way. A null dataStream then means the error has already been
                // shown, and FAIL is returned.
                allDone.WaitOne();                                                              // 等待线程
                allDone.Reset();
                if (state.dataStream == null)
                {
                    return "FAIL";
                }
                if (label != null)
                    label.Text = "已经连接，开始发送数据......";
                Application.DoEvents();
                // 开始发送数据到服务器
                AsyncCallback ac = new AsyncCallback(AsyncWriteCallback);
                // Reads and sends one block of up to 4096 bytes at a time. The next read into the
                // same SendBuff waits until the BeginWrite of the previous block has finished.
                n = fs.Read(SendBuff, 0, nBuffSize); // 读出一块发送一块
                // An empty file skips the loop, so the percentage division by nFileLength never
                // runs with zero.
                while ((n > 0) && (state.IsTimeout == false) && (IsCancel == false))
                {
                    state.dataStream.BeginWrite(SendBuff, 0, n, ac, state); // 发送数据
                    // Watches allDone once, with a 20000 ms limit. If AsyncWriteCallback does not
                    // signal in time, TimeoutCallback aborts the request and sets IsTimeout, which
                    // ends this loop.
                    RegisteredWaitHandle waitHandle = ThreadPool.RegisterWaitForSingleObject(allDone, new WaitOrTimerCallback(TimeoutCallback), state, 20000, true);
                    state.waitHandle = waitHandle;
                    allDone.WaitOne();                                          // 等待发送数据
                    // The write is done: the wait is dropped here too, because under Mono it may miss the
                    // signal reset just below, and would then hold a pool thread and abort the request
                    // after 20000 ms.
                    waitHandle.Unregister(null);
                    allDone.Reset();
                    nLength += n;
                    // Percent of the file sent so far: 8192 of 16384 bytes, for example, gives 50.
                    // The label shows whole KB sent, 8 in that case, against strTransferInfo.
                    nCount = (int)(100 * (nLength) / nFileLength);
                    if (progressBar != null)
                        progressBar.Value = nCount;
                    if (label != null)
                        label.Text = "传输进度：" + (nLength / 1024).ToString() + "/" + strTransferInfo;
                    Application.DoEvents();
                    n = fs.Read(SendBuff, 0, nBuffSize); // 读出一块发送一块
                }
                // Cancel is checked before timeout, so when both flags are set the result is
                // USER_CANCELED. IsCancel is cleared here so that the same instance can upload
                // again.
                if (IsCancel)
                {
                    state.request.Abort();
                    IsCancel = false;
                    return "USER_CANCELED";
                }
                else if (state.IsTimeout)
                {
                    // A write failure in AsyncWriteCallback also sets IsTimeout, so it too ends
                    // here with this timeout text, after that callback's own error box.
                    MessageBox.Show("在指定的时限内得不到服务器的回应，已经终止了连接。请稍后尝试重新操作。", "网络超时", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return "FAIL";
                }
                // Closing the request stream completes the body of ContentLength bytes; only after
                // that is the response requested.
                state.dataStream.Close();
                if (label != null)
                    label.Text = "等待回应......";
                Application.DoEvents();
                // Started without the UI thread's SynchronizationContext: under Mono the request posts its
                // completion to that context, and the UI thread is blocked in WaitOne below.
                SynchronizationContext uiContext = SynchronizationContext.Current;
                SynchronizationContext.SetSynchronizationContext(null);
                req.BeginGetResponse(new AsyncCallback(GetResponseCallback), state);    // 获取服务器响应
                SynchronizationContext.SetSynchronizationContext(uiContext);
                allDone.WaitOne();
                allDone.Reset();
                if (label != null)
                    label.Text = "完成！";
                Application.DoEvents();
                // GetResponseCallback has stored either the reply text or FAIL, after showing the
                // error, before it set allDone.
                retStr = state.sResult;
            }
            catch (Exception exp)
            {
                // Exceptions raised on this thread, such as a missing temp file or an invalid URL,
                // are shown here and give FAIL; failures inside the callbacks are handled there.
                System.Windows.Forms.MessageBox.Show(exp.Message + "\n\n请检查网络是否连通（即能不能上网），或者查看系统设置的服务器地址是否正确。", "小秘书", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                retStr = "FAIL";
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }

            return retStr;
        }
        #endregion

        #region 异步下载文件
        // 下载网络文件
        // sUrl ：要下载的URL , sLocal  ： 要保存的本地文件 , sUserName,sPassword进行文件下载时传递的身份验证
        // progressBar 用于在界面上显示进度的滚动条 label 用于显示进度或描述信息的标签
        //传入过 label或者progressBar为空，则不进行滚动或者不颞示提示信息，这样安排，可以让适合使用者
        //既可以静默使用。也可以向用户传输描述信息
        public string DownloadFileAsync(string sUrl, string sLocal, string sUserName, string sPassword, ProgressBar progressBar, Label label)
        {
            // Starts a GET and returns at once: the empty string when the request has started,
            // FAIL if starting it throws. The body is written later by ResponseCallback and
            // ReadCallBack, which report their own errors; this method gives the caller no
            // completion signal.
            string retStr = "";
            HttpWebRequest req = null;
            try
            {
                req = (HttpWebRequest)WebRequest.Create(sUrl);	// 发请求
                // 设置进行网络文件下载时传递的身份验证

                if ((sUserName != "") && (sPassword != ""))
                {
                    string sAuthorization;
                    sAuthorization = "Basic " + Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(sUserName + ":" + sPassword));
                    req.Headers.Add("Authorization", sAuthorization);
                }

                req.Credentials = System.Net.CredentialCache.DefaultCredentials;
                req.Method = "GET";
                // Redirects are followed by HttpWebRequest itself here, not by a hand-written loop
                // as in the synchronous GET methods.
                req.AllowAutoRedirect = true;
                req.KeepAlive = false;
                // Kept in a field rather than a local so that CancelDownload can reach the
                // request; a second call replaces it.
                xstate = new RequestState();
                xstate.FilePath = sLocal;
                xstate.request = req;
                //利用异常模式开始线程接受数据
                req.BeginGetResponse(
                    new AsyncCallback(ResponseCallback),
                    xstate);
            }
            catch (Exception exp)
            {
                System.Windows.Forms.MessageBox.Show(exp.Message + "\n\n请检查网络是否连通（即能不能上网），或者查看系统设置的服务器地址是否正确。", "小秘书", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                retStr = "FAIL";
            }
            return retStr;
        }

        /// <summary>
        /// Does nothing if no download has been started. Otherwise aborting makes the pending
        /// asynchronous call fail, so the error box of ResponseCallback or ReadCallBack appears.
        /// </summary>
        public void CancelDownload()
        {
            if ((xstate != null) && (xstate.request != null))
            {
                xstate.request.Abort();
            }
        }

        //超时处理
        private static void TimeoutCallback2(object state, bool timedOut)
        {
            // Expects the HttpWebRequest itself as state, unlike TimeoutCallback, which takes a
            // RequestState. Any other state object is ignored, and a signal that is not a timeout
            // does nothing.
            if (timedOut)
            {
                HttpWebRequest request = state as HttpWebRequest;
                if (request != null)
                {
                    request.Abort();
                }
            }
        }

        //用于下载文件 的异步处理过程，请求
        private static void ResponseCallback(IAsyncResult asyncResult)
        {
            try
            {
                // 取得RequestState
                RequestState state = (RequestState)asyncResult.AsyncState;
                // Runs on a pool thread once the response headers arrive. It stores the response
                // and its stream in the shared state and starts the first read into state.buffer,
                // handing off to ReadCallBack.
                HttpWebRequest request = state.request;
                // 取得response,这样request连接的资源被下载到本地
                state.response =
                   (HttpWebResponse)request.EndGetResponse(asyncResult);

                // 取得response里的读取流
                Stream responseStream =
                    state.response.GetResponseStream();
                state.dataStream = responseStream;
                // 开始一个异步的读操作
                responseStream.BeginRead(
                    state.buffer, 0, RequestState.BufferSize,
                    new AsyncCallback(ReadCallBack),
                    state);
            }
            catch (WebException e)
            {
                // Only WebException is caught here, and the message box is shown from the callback
                // thread, not from the UI thread.
                System.Windows.Forms.MessageBox.Show(e.Message + " " + e.Status + "\n\n" + e.StackTrace, "错误", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        //用于下载文件 的异步处理过程，接受数据到文件
        private static void ReadCallBack(IAsyncResult asyncResult)
        {
            // 取得RequestState
            RequestState state = (RequestState)asyncResult.AsyncState;
            // Each completion writes what was read and starts the next read with itself as the
            // callback, so the chain continues until EndRead returns 0.
            try
            {
                // 取得在ResponseCallBack里得带的读流
                Stream responseStream = state.dataStream;
                // 结束读取操作，返回值是读到的字节数
                int read = responseStream.EndRead(asyncResult);

                // The local file is opened on the first non-empty block. A body with no bytes
                // therefore creates no file, and an existing file is truncated only once data
                // arrives.
                if (read > 0)
                {
                    // 如果读到的字节数大于零
                    if (state.fs == null)
                        state.fs =
                          new FileStream(state.FilePath, FileMode.Create, FileAccess.Write);
                    // The same buffer is reused; this works because the next BeginRead starts only
                    // after this write returns.
                    state.fs.Write(state.buffer, 0, read);
                    // 继续开始读取操作
                    responseStream.BeginRead(
                        state.buffer, 0, RequestState.BufferSize,
                        new AsyncCallback(ReadCallBack),
                        state);
                }
                else
                {
                    // 读操作已完成
                    // 关闭文件流
                    if (state.fs != null)
                        state.fs.Close();
                    // 关闭读取流
                    responseStream.Close();
                    // 关闭response
                    state.response.Close();
                }
            }
            catch (Exception e)
            {
                // A network error or an IO failure on the local file: the file is closed and the
                // error shown, on this thread-pool callback.
                if (state.fs != null)
                {
                    state.fs.Close();
                    state.fs = null;
                }
                // The null-conditional cast adds the status for a WebException and nothing for
                // other exceptions.
                System.Windows.Forms.MessageBox.Show(e.Message + " " + (e as WebException)?.Status + "\n\n" + e.StackTrace, "错误", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        //用于上传文件的异步处理过程，请求超时
        public static void TimeoutCallback(object state, bool timeout)
        {
            // Used as the wait callback for each upload chunk. When timeout is true, the request
            // is aborted and IsTimeout set, which stops the send loop. When it is false, allDone
            // was signalled in time, and the registration stored in waitHandle is dropped if it
            // was assigned by then.
            RequestState st = (RequestState)state;
            if (timeout)
            {
                if (st != null)
                {
                    st.request.Abort();
                    st.IsTimeout = true;
                }
            }
            else
            {
                if (st.waitHandle != null)
                {
                    st.waitHandle.Unregister(null);
                    st.waitHandle = null;
                }
            }

        }

        //异步请求的回调函数『 开始向服务器发送上传文件 』
        private static void AsyncWriteCallback(IAsyncResult asyncResult)
        {
            // Completes one chunk write. allDone is set after success and after failure alike, so
            // HTTPPostAsync wakes either way.
            RequestState state = (RequestState)asyncResult.AsyncState;
            try
            {
                state.dataStream.EndWrite(asyncResult);
            }
            catch (Exception exp)
            {
                System.Windows.Forms.MessageBox.Show(exp.Message, "错误", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                state.IsTimeout = true;   // 写入失败，停止发送
            }
            allDone.Set();
        }

        //异步请求的回调函数『 请求初始化向服务器发送数据 』
        private static void GetRequestStreamCallback(IAsyncResult asyncResult)
        {
            // Stores the request stream. On any failure dataStream stays null and a message is
            // shown, with a hint about a mistyped address when the host name could not be
            // resolved.
            try
            {
                RequestState state = (RequestState)asyncResult.AsyncState;
                state.dataStream = state.request.EndGetRequestStream(asyncResult);                 
            }
            catch (WebException e)
            {
                if (e.Status == WebExceptionStatus.NameResolutionFailure)
                {
                    System.Windows.Forms.MessageBox.Show(e.Message + "\n\n说明：系统无法连上这个网络地址，如果您的电脑现在可以正常上网，那很有可能就是这个地址写错了，请到系统设置中修改。", "错误", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(e.Message, "错误", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
            catch (Exception exp)
            {
                System.Windows.Forms.MessageBox.Show(exp.Message, "错误", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            // Set after every outcome, because HTTPPostAsync waits on it with no timeout.
            allDone.Set();
        }

        //异步请求的回调函数『 应答服务器 的响应 』
        private static void GetResponseCallback(IAsyncResult asyncResult)
        {
            System.IO.Stream reader = null;
            System.IO.StreamReader sr = null;
            // Reads the whole reply with Encoding.Default into sResult, or stores FAIL on error,
            // and then sets allDone for the waiting upload.
            RequestState state = (RequestState)asyncResult.AsyncState;
            try
            {
                HttpWebResponse resp = (HttpWebResponse)state.request.EndGetResponse(asyncResult);
                reader = resp.GetResponseStream();
                sr = new StreamReader(reader, System.Text.Encoding.Default);
                string sTemp = sr.ReadToEnd();
                sr.Close();
                reader.Close();
                resp.Close();

                state.sResult = sTemp;
            }
            catch (Exception exp)
            {
                System.Windows.Forms.MessageBox.Show(exp.Message);
                state.sResult = "FAIL";
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                if (sr != null)
                    sr.Close();
            }
            allDone.Set();
        }
        #endregion

        #region 多附件上传，单一正文，替代的未完成的方法
        //页面处理问题未解决，不再传递Boundary,统一使用--renvono_fengexian的Boundary
        public string HTTPPost2(string sUrl, string[] aFieldName, string[] aFieldValue, string[] aFileList, string sBodyFieldName, ProgressBar progressBar, Label label, string sUserName, string sPassword)
        {
            // Builds a multipart body on the fly and sends it synchronously: the field parts
            // first, then for each file a part header, its bytes and a CRLF, then the closing
            // marker. Content-Length must be known before GetRequestStream, so the length is
            // summed in a first pass with the same encodings as the writes. Failures return the
            // exception text, except a missing attachment, which returns FAIL.
            string retStr = "";
            int n;
            int nBuffSize = 4096;
            int nAdded = 0;
            System.IO.FileInfo fi;
            System.IO.FileStream fs1 = null;
            System.IO.Stream rs;
            System.Net.HttpWebResponse resp;
            System.Net.HttpWebRequest re;
            byte[] lineBreak = { 13, 10 };				//换行
            byte[] bPostData;
            byte[] SendBuff = new byte[nBuffSize];
            int nCount, n2;
            long nFileLength = 0;		// 文件总长度
            long nAddLength = 0;		// 已经读取的数据长度
            string strBoundary = "renvono_fengexian";
            //
            //--分割线--
            string strTemp = string.Format("--{0}--\r\n", strBoundary);
            // Format for one plain field: {0} is the boundary, {1} the name, {2} the value. Name a
            // and value 1, for example, give the boundary line, a Content-Disposition line with
            // name="a", an empty line and 1, each ended by CRLF.
            string strBoundary3 = "--{0}\r\n";			//每个input都会有分割线                            	
            strBoundary3 = strBoundary3 + "Content-Disposition: form-data; name=\"{1}\"\r\n";
            strBoundary3 = strBoundary3 + "\r\n";
            strBoundary3 = strBoundary3 + "{2}\r\n";
            string sTmp = "";
            //处理文件名中含有的'+'符号问题，使文件名可以出错
            //由WC.UploadFiles方法改为HTTPPOST方法
            System.Text.StringBuilder sbFieldValue = new System.Text.StringBuilder();
            // 准备数据		
            if (aFileList != null)
            {
                // Every attachment is checked for existence before any byte is sent, so one
                // missing file cancels the whole upload.
                for (int i = 0; i < aFileList.Length; i++)
                {
                    if (File.Exists(aFileList[i]) == false)
                    {
                        MessageBox.Show("无法访问要上传的附件： " + aFileList[i] + " ，操作取消。");
                        return "FAIL";
                    }
                }
            }
            // aFieldValue is indexed with the same i, so it needs at least as many entries as
            // aFieldName.
            for (int i = 0; i < aFieldName.Length; i++)
            {
                sbFieldValue.Append(string.Format(strBoundary3, strBoundary, aFieldName[i], aFieldValue[i]));
            }
            bPostData = System.Text.Encoding.Default.GetBytes(sbFieldValue.ToString());
            nFileLength = bPostData.Length;
            if (aFileList != null)
            {
                for (int i = 0; i < aFileList.Length; i++)
                {
                    fi = new System.IO.FileInfo(aFileList[i]);
                    sTmp = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\" filename=\"{2}\"\r\nContent-Type: text/plain\r\n\r\n",
                        strBoundary, sBodyFieldName, aFileList[i]);
                    // Each file adds its header bytes, its size from FileInfo and 2 for the CRLF
                    // written after the data; the filename in the header is the path exactly as
                    // passed. For example, a 100-byte field block, one file with a 120-byte header
                    // and 1000 data bytes, and the 23-byte closing marker give 100 + 120 + 1000 +
                    // 2 + 23 = 1245.
                    nFileLength = nFileLength + System.Text.Encoding.Default.GetBytes(sTmp).Length + fi.Length + 2;
                }
            }
            // The closing marker "--renvono_fengexian--\r\n" is ASCII, so its char count (23)
            // equals its byte count.
            nFileLength = nFileLength + strTemp.Length;
            try
            {
                string strTransferInfo;
                // Totals above 1 MB are shown as KB with two decimals, so 2097152 bytes gives
                // 2048.00(KB); smaller totals are shown as a plain byte count.
                if (nFileLength > 1024 * 1024)
                    strTransferInfo = String.Format("{0:F}", nFileLength / 1024f) + "(KB)";
                else
                    strTransferInfo = nFileLength.ToString();
                // 打开请求
                re = (System.Net.HttpWebRequest)WebRequest.Create(sUrl);
                // 设置安全凭证
                if ((sUserName != "") && (sPassword != ""))
                {
                    string sAuthorization;
                    sAuthorization = "Basic " + Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(sUserName + ":" + sPassword));
                    re.Headers.Add("Authorization", sAuthorization);
                }
                re.Credentials = System.Net.CredentialCache.DefaultCredentials;
                re.Method = "POST";
                re.ContentType = "multipart/form-data; boundary=renvono_fengexian";
                re.Accept = "*/*";
                re.AllowWriteStreamBuffering = true;
                // The attachments must not change size between the length pass above and the copy
                // below, since the written bytes have to add up to this value.
                re.ContentLength = nFileLength;
                // 开始发送数据到服务器

                rs = re.GetRequestStream();
                // 要上传的表单里的所有字段（除了文件字段）
                rs.Write(bPostData, 0, bPostData.Length);	// 写入 POST 数据
                nAdded = bPostData.Length;
                nAddLength = nAdded;
                // The first progress value covers only the field block: with the numbers above,
                // 100 of 1245 bytes gives 8.
                nCount = (int)(100 * (nAddLength) / nFileLength);
                if (progressBar != null)
                    progressBar.Value = nCount;

                if (aFileList != null)
                {
                    for (int i = 0; i < aFileList.Length; i++)
                    {
                        // 单文件处理开始
                        sTmp = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\" filename=\"{2}\"\r\nContent-Type: text/plain\r\n\r\n",
                        strBoundary, sBodyFieldName, aFileList[i]);
                        bPostData = System.Text.Encoding.Default.GetBytes(sTmp);
                        rs.Write(bPostData, 0, bPostData.Length);
                        nAddLength = nAddLength + bPostData.Length;
                        //单文件，分块写入
                        fs1 = new System.IO.FileStream(aFileList[i], System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                        n = fs1.Read(SendBuff, 0, nBuffSize);
                        while (n > 0)
                        {
                            rs.Write(SendBuff, 0, n);
                            nAddLength = nAddLength + n;
                            nAdded += n; // 已经发送
                            nCount = (int)(100 * (nAddLength) / nFileLength);
                            if (progressBar != null)
                                progressBar.Value = nCount;
                            if (label != null)
                                label.Text = "传输进度：" + (nAddLength / 1024).ToString() + "/" + strTransferInfo;
                            Application.DoEvents();
                            n = fs1.Read(SendBuff, 0, nBuffSize); // 读出一块发送一块		
                        }
                        fs1.Close();
                        // This CRLF ends the file part before the next boundary line; it is the 2
                        // bytes counted per file in the length pass.
                        rs.Write(lineBreak, 0, lineBreak.Length);
                        nAddLength = nAddLength + lineBreak.Length;
                        // 单文件处理完毕
                    }
                }
                bPostData = System.Text.Encoding.ASCII.GetBytes(strTemp);
                rs.Write(bPostData, 0, bPostData.Length);
                nAddLength = nAddLength + bPostData.Length;
                rs.Close();
                // 读取服务器响应
                resp = (System.Net.HttpWebResponse)re.GetResponse();
                rs = resp.GetResponseStream();
                n2 = rs.Read(SendBuff, 0, nBuffSize);
                // Only the first read, at most 4096 bytes, becomes the return value, decoded with
                // Encoding.Default; a reply with no bytes gives the empty string.
                retStr = System.Text.Encoding.Default.GetString(SendBuff, 0, n2); // 获得返回值			
                resp.Close();
            }
            catch (Exception exp)
            {
                // Unlike the other upload methods, this one returns the exception message itself
                // and shows no message box; fs1 is still closed below.
                retStr = exp.Message;
            }
            finally
            {
                if (fs1 != null)
                    fs1.Close();
            }
            return retStr;
        }
        #endregion
        #region HttpGet方式读取密码验证文件
        /// <summary>
        /// Fetches sUrl as GB2312 text for a password check, following 302 redirects by hand as
        /// DownloadStringSilent does, and returns the body, or FAIL after a message box. The
        /// not-authorized marker is checked before the password tests, so a page holding both
        /// reports the permission error.
        /// </summary>
        public string HTTPGet(string sUrl, string sUserName, string sPassword)
        {
            string tmp;
            string host = sUrl.ToLower().Replace("http://", "").Replace("https://", "");
            int nSlash = host.IndexOf('/');
            if (nSlash >= 0)
                host = host.Substring(0, nSlash);
            tmp = "";

            System.IO.Stream rs = null;
            System.Net.HttpWebRequest re = null;
            System.Net.HttpWebResponse resp = null;

            Regex reg = null;

            // 发送请求 开始
            string sNext = sUrl;
            try
            {
                while (true)
                {
                    // Installed again on every pass. The assignment replaces any earlier global
                    // callback, so from here on HTTPS certificates with policy errors are rejected
                    // process-wide.
                    ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(CheckValidationResult);
                    re = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(sNext);
                    re.Timeout = 30000;
                    re.AllowAutoRedirect = false;
                    // As in the other GET loops, the Basic header is added only while IsSameServer
                    // holds for the current hop.
                    if ((sUserName != "") && (sPassword != "") && IsSameServer(sUrl, sNext))
                    {
                        string sAuthorization;
                        sAuthorization = "Basic " + Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(sUserName + ":" + sPassword));
                        re.Headers.Add("Authorization", sAuthorization);
                    }
                    // 设置安全凭证
                    re.Credentials = System.Net.CredentialCache.DefaultCredentials;
                    re.Method = "GET";
                    Application.DoEvents();
                    //发送这个请求
                    resp = (System.Net.HttpWebResponse)re.GetResponse();
                    if (resp.StatusCode == HttpStatusCode.Redirect)
                    {
                        sNext = new Uri(re.RequestUri, resp.Headers["Location"]).AbsoluteUri;
                        resp.Close();
                        Application.DoEvents();
                        continue;
                    }
                    rs = resp.GetResponseStream();		// 读取服务器响应
                    StreamReader sr = new System.IO.StreamReader(rs, Encoding.GetEncoding("gb2312"));
                    tmp = sr.ReadToEnd();
                    sr.Close();
                    resp.Close();
                    //检查错误页面的样式 开始
                    reg = new Regex(@"names\.nsf\?login",   // Don't you love regular expressions
                    RegexOptions.IgnoreCase);  // Lowercase matches allowed also
                    //验证的时候错误了
                    // 检查错误页面的样式 结束
                    if (tmp.IndexOf("_%NOTAUTHORIZE%_") != -1)
                    {
                        // 跳出对话框 开始
                        msgbox("错误：权限不够。请确认您设置的用户名是否正确，并且您有相应的权限查看相关文件。\n\n如果都正确，那有可能是文件的权限已经改变了。", "");
                        return "FAIL";
                        // 跳出对话框 结束
                    }

                    // A page containing names.nsf?login in any letter case, or the wrong-password
                    // or expired marker, counts as a failed login.
                    if ((reg.Match(tmp).Success == true) || (tmp.IndexOf("_%INCORRECTPASSWORD%_") != -1) || (tmp.IndexOf("_%EXPIRED%_") != -1))
                    {
                        // 跳出对话框 开始
                        msgbox("错误：密码不正确。用户名为“" + sUserName + "”，访问的服务器为：" + host + "\n\n请尝试重新输入密码。", "");
                        return "FAIL";
                        // 跳出对话框 结束
                    }
                    break;
                }
            }
            catch (System.Net.WebException e)
            {
                // e.Response is present for HTTP error statuses, so 404, 408 and 500 get their own
                // texts; without a response, the status separates a lookup or connect failure from
                // other network errors.
                if (e.Response != null)
                {
                    HttpWebResponse response = (HttpWebResponse)e.Response;
                    if (response.StatusCode == HttpStatusCode.NotFound)
                    {
                        msgbox("错误：指定的内容或文件不存在，可能是网址输入有误，请确认。\n\n请求的网址为：" + response.ResponseUri.ToString(), "");
                    }
                    else if (response.StatusCode == HttpStatusCode.RequestTimeout)
                    {
                        msgbox(HttpError_Timeout, "");
                    }
                    else if (response.StatusCode == HttpStatusCode.InternalServerError)
                    {
                        msgbox(HttpTool.HttpError_ServerError, "");
                    }
                    else
                    {
                        msgbox(e.Message + "\n\n" + HttpTool.NetworkError, "");
                    }

                }
                else
                {
                    if (e.Status == WebExceptionStatus.NameResolutionFailure || e.Status == WebExceptionStatus.ConnectFailure)
                    {
                        msgbox(e.Message + HttpError_ConnectFail_Suggestion, "");
                    }
                    else
                    {
                        msgbox(e.Message + "\n\n" + HttpTool.NetworkError, "");

                    }
                }
                tmp = "FAIL";
            }
            catch (Exception exp)
            {
                msgbox(exp.Message, "");
                tmp = "FAIL";
            }

            return tmp;
            //// 发送请求 结束
        }
        #endregion

        #region HttpPost方式上传未附件，用于行政APP的提交,并且返回数据

        /// <summary>
        /// Posts sContent as a form-urlencoded body and returns the reply as GB2312 text, or FAIL
        /// after a message box. sContent is sent as given, so it must already be URL-encoded; it is
        /// turned into bytes with Encoding.Default, while the reply is read as GB2312.
        /// </summary>
        public string HTTPPost(string sUrl, string sContent, string sUserName, string sPassword)
        {
            string tmp;
            tmp = "";

            System.IO.Stream rs = null;
            System.Net.HttpWebRequest re = null;
            System.Net.HttpWebResponse resp = null;

            // 发送请求 开始
            try
            {
                re = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(sUrl);

                // 设置安全凭证
                if ((sUserName != "") && (sPassword != ""))
                {
                    string sAuthorization;
                    sAuthorization = "Basic " + Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(sUserName + ":" + sPassword));
                    re.Headers.Add("Authorization", sAuthorization);
                }
                re.Credentials = System.Net.CredentialCache.DefaultCredentials;
                re.Method = "POST";
                re.AllowWriteStreamBuffering = true;

                // 开始发送数据到服务器
                byte[] bPostData = System.Text.Encoding.Default.GetBytes(sContent);

                re.ContentType = "application/x-www-form-urlencoded";
                // ContentLength is the byte count, not the character count. Under a code page that
                // stores one character in two bytes, a=中 has 3 characters but 4 bytes.
                re.ContentLength = bPostData.Length;		// 告诉服务器总数据长度

                //发送请求
                System.IO.Stream requestStream = re.GetRequestStream();
                requestStream.Write(bPostData, 0, bPostData.Length);	// 写入 POST 数据
                requestStream.Close();
                Application.DoEvents();

                //发送这个请求
                resp = (System.Net.HttpWebResponse)re.GetResponse();

                // 读取服务器响应
                rs = resp.GetResponseStream();
                System.IO.StreamReader sr = new StreamReader(rs, System.Text.Encoding.GetEncoding("gb2312"));
                tmp = sr.ReadToEnd();
                sr.Close();
                resp.Close();

                // 检查错误页面的样式 开始
                if (tmp.IndexOf("_%INCORRECTPASSWORD%_") != -1)
                {
                    msgbox("错误：密码不正确。\n\n请确认您的登录密码最近是否修改过？\n\n如果是，请选择菜单里面的“设置密码”功能重新设置您的密码，然后按刷新按钮重试。", "");
                    tmp = "FAIL";
                }
                else if (tmp.IndexOf("_%NOTAUTHORIZE%_") != -1)
                {
                    msgbox("错误：权限不够。请确认您设置的用户名是否正确并且拥有相应的权限。如果都正确，那就可能是文件的权限已经改变了（例如被收回等等）。", "");
                    tmp = "FAIL";
                }

            }
            catch (WebException e)
            {
                // Same status handling as HTTPGet, except that 500 has no text of its own and
                // falls through to the general network message.
                if (e.Response != null)
                {
                    HttpWebResponse response = (HttpWebResponse)e.Response;
                    if (response.StatusCode == HttpStatusCode.NotFound)
                    {
                        msgbox("错误：指定的内容或文件不存在，可能是网址输入有误，请确认。\n\n程序请求的网址为：\n" + response.ResponseUri.ToString(), "");
                    }
                    else if (response.StatusCode == HttpStatusCode.RequestTimeout)
                    {
                        msgbox(HttpError_Timeout, "");
                    }
                    else
                    {
                        msgbox(e.Message + "\n\n" + HttpTool.NetworkError, "");
                    }

                }
                else
                {
                    if (e.Status == WebExceptionStatus.NameResolutionFailure || e.Status == WebExceptionStatus.ConnectFailure)
                    {
                        msgbox(e.Message + HttpError_ConnectFail_Suggestion, "");
                    }
                    else
                    {
                        msgbox(e.Message + "\n\n" + HttpTool.NetworkError, "");

                    }
                }
                tmp = "FAIL";
            }
            catch (Exception exp)
            {
                System.Windows.Forms.MessageBox.Show(exp.Message + "\n请检查网络是否连通（即能不能上网），或者查看系统设置的服务器地址是否正确。", "小秘书", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                tmp = "FAIL";
            }

            return tmp;
            //// 发送请求 结束
        }
        #endregion

        #region HttpPost方式上传附件解决Content-Disposition bug，该方案优于开发日志2006-7-8方案
        //待解决的问题是如何强制要求Boundary必须为--renvono_fengexian
        public bool WriteTempPostData(string[] aFieldName, string[] aFieldValue, string[] aFileList, string sBodyFieldName)
        {
            int n;
            int nBuffSize = 4096;

            System.IO.FileStream fs1 = null;
            // A fixed file next to the assembly, so each call overwrites the body prepared by the
            // previous one.
            string tempFileName = sMainPath + "\\temppost.dat";
            System.IO.FileStream fs;
            // The file is created before the checks below, so even a call that returns false
            // truncates any earlier temp file.
            fs = new System.IO.FileStream(tempFileName, System.IO.FileMode.Create, System.IO.FileAccess.Write);
            byte[] lineBreak = { 13, 10 };				//换行
            byte[] bPostData;
            byte[] SendBuff = new byte[nBuffSize];
            bool fRet = true;


            // Must match the boundary that HTTPPostAsync puts in its Content-Type, since that
            // method sends this file unchanged.
            string boundary = "renvono_fengexian";
            //
            //--分割线--
            string temp = string.Format("--{0}--\r\n", boundary);
            string boundary3 = "--{0}\r\n";			//每个input都会有分割线                            	
            boundary3 = boundary3 + "Content-Disposition: form-data; name=\"{1}\"\r\n";
            boundary3 = boundary3 + "\r\n";
            boundary3 = boundary3 + "{2}\r\n";
            string sTmp = "";
            //处理文件名中含有的'+'符号问题，使文件名可以出错
            //由WC.UploadFiles方法改为HTTPPOST方法
            System.Text.StringBuilder sbFieldValue = new System.Text.StringBuilder();
            //准备数据		
            if (aFileList != null)
            {
                // Every attachment is checked before anything is written, so a missing file
                // cancels the whole operation. The temp file has already been created empty at
                // this point, and is closed before returning.
                for (int i = 0; i < aFileList.Length; i++)
                {
                    if (File.Exists(aFileList[i]) == false)
                    {
                        msgbox("无法访问要上传的附件： " + aFileList[i] + " ，操作取消。", "");
                        fs.Close();
                        return false;
                    }
                }
            }
            try
            {
                // Fields are written only when both arrays are given; if aFieldValue is shorter
                // than aFieldName, the throw happens inside the try and the method returns false.
                if ((aFieldName != null) && (aFieldValue != null))
                {
                    //FORM中的数据字段
                    for (int i = 0; i < aFieldName.Length; i++)
                    {
                        sbFieldValue.Append(string.Format(boundary3, boundary, aFieldName[i], aFieldValue[i]));
                    }
                    bPostData = System.Text.Encoding.Default.GetBytes(sbFieldValue.ToString());
                    fs.Write(bPostData, 0, bPostData.Length);
                }


                if (aFileList != null)
                {
                    for (int i = 0; i < aFileList.Length; i++)
                    {
                        // 单文件处理开始
                        sTmp = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\" filename=\"{2}\"\r\nContent-Type: text/plain\r\n\r\n",
                        boundary, sBodyFieldName, aFileList[i]);
                        bPostData = System.Text.Encoding.Default.GetBytes(sTmp);
                        fs.Write(bPostData, 0, bPostData.Length);
                        //单文件，分块写入
                        fs1 = new System.IO.FileStream(aFileList[i], System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.None);
                        n = fs1.Read(SendBuff, 0, nBuffSize);
                        while (n > 0)
                        {
                            fs.Write(SendBuff, 0, n);
                            n = fs1.Read(SendBuff, 0, nBuffSize); // 读出一块发送一块		
                        }
                        fs1.Close();
                        fs.Write(lineBreak, 0, lineBreak.Length);
                        // 单文件处理完毕
                    }
                }
                // Nothing follows the closing marker. Together with the per-file CRLF, this gives
                // the same layout that HTTPPost2 sends directly.
                bPostData = System.Text.Encoding.Default.GetBytes(temp);
                fs.Write(bPostData, 0, bPostData.Length);


            }
            catch (UnauthorizedAccessException e2)
            {
                // Raised, for example, when this user can't read one of the attachments.
                msgbox(e2.Message + "\n\n您没有权限去读取这个文件，请检查一下这个文件是否正在由另外一个程序打开，或者它是否系统受限文件。", "");
                fRet = false;
            }
            catch (Exception exp)
            {
                msgbox(exp.Message + "\n\n※提示※\n请检查一下您选择的附件中，是否有文件正在打开，如果是，请先关闭它们再操作。", "");
                fRet = false;
            }
            finally
            {
                // The temp file and the attachment being copied are closed on every path. After a
                // failure the temp file may hold a partial body, and false is returned.
                fs.Close();
                if (fs1 != null)
                    fs1.Close();
            }
            return fRet;

        }
        #endregion
        /// <summary>
        /// Requests sUrl with a fresh CookieContainer, then requests a second, fixed page with the
        /// same container. It returns the first request's Cookie header; if an exception occurs, it
        /// shows a message and returns whatever tmp held at that moment.
        /// </summary>
        private string GetLoginCookie(string sUrl)
        {
            string tmp = "";
            System.Net.HttpWebRequest re = null;
            System.Net.HttpWebResponse resp = null;
            System.IO.Stream rs = null;

            CookieContainer cookies = new CookieContainer();

            try
            {
                re = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(sUrl);
                re.Method = "GET";
                re.CookieContainer = cookies;
                resp = (System.Net.HttpWebResponse)re.GetResponse();
                rs = resp.GetResponseStream();
                StreamReader sr = new System.IO.StreamReader(rs, Encoding.Default);
                tmp = sr.ReadToEnd();
                sr.Close();
                resp.Close();
                // This returns the request's Cookie header, not the response text read above, and
                // it may be null. The cookies themselves stay in that container for the second request.
                tmp = re.Headers["Cookie"];

                // The second request reuses that container, so any cookies set by the first response are
                // sent with it. Its body is read and discarded.
                re = (System.Net.HttpWebRequest)System.Net.WebRequest.Create("http://www.oa-server.example/weboa/webpage.nsf");
                re.CookieContainer = cookies;
                resp = (System.Net.HttpWebResponse)re.GetResponse();
                rs = resp.GetResponseStream();
                sr = new System.IO.StreamReader(rs, Encoding.Default);
                sr.ReadToEnd();
                sr.Close();
                rs.Close();
                resp.Close();

            }
            catch (Exception exp)
            {
                System.Windows.Forms.MessageBox.Show(exp.Message + "\n请检查网络是否连通（即能不能上网），或者查看系统设置的服务器地址是否正确。", "小秘书", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            return tmp;
        }

    }
}
