using System;
using System.Globalization;
using System.Web;
using System.Windows.Forms;

namespace miniAlert
{
    public class CommonTools
    {
        //上传文件的总大小限制（字节），20MB
        private const long maxUploadFileSize = 20 * 1024 * 1024;

        public CommonTools()
        {
        }

        //提示框：标题为空时用“小秘书”，类型为 info 时显示信息图标，否则显示错误图标
        public void msgbox(string sText, string sTitle, string sType)
        {
            string s = (sTitle == "" ? "小秘书" : sTitle);
            if (sType == "info")
                MessageBox.Show(sText, s, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                MessageBox.Show(sText, s, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public void msgbox(string sText)
        {
            msgbox(sText, "", "");
        }

        //确认框：按“确定”返回 true
        public bool confirm(string sText)
        {
            return MessageBox.Show(sText, "小秘书", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK;
        }

        //分隔符左边的文字，找不到分隔符时返回空
        public string Left(string s, string sep)
        {
            int i = s.IndexOf(sep);
            if (i == -1)
                return "";
            return s.Substring(0, i);
        }

        //分隔符右边的文字，找不到分隔符时返回空
        public string Right(string s, string sep)
        {
            int i = s.IndexOf(sep);
            if (i == -1)
                return "";
            return s.Substring(i + sep.Length);
        }

        //查找 Text 完全相同的项目，找不到时返回 null
        public ListViewItem ListViewFindItemExact(ListView lv, string sText)
        {
            foreach (ListViewItem item in lv.Items)
            {
                if (item.Text == sText)
                    return item;
            }
            return null;
        }

        public void ListViewSelectAllItems(ListView lv)
        {
            lv.BeginUpdate();
            foreach (ListViewItem item in lv.Items)
            {
                item.Selected = true;
            }
            lv.EndUpdate();
        }

        //检查上传文件的总大小，超过限制时提示并返回 false
        public bool CheckUploadFileSize(long nTotalBytes)
        {
            if (nTotalBytes > maxUploadFileSize)
            {
                msgbox("文件总大小为 " + (nTotalBytes / 1024.0 / 1024.0).ToString("0.00") + " MB，超过了 "
                    + (maxUploadFileSize / 1024 / 1024).ToString() + " MB 的上传限制，不能上传。\n\n请减少文件数量，或者压缩之后再上传。", "", "");
                return false;
            }
            return true;
        }

        //网址路径的最后一段，例如 /a/b/miniAlert.exe?OpenElement 得到 miniAlert.exe
        public string GetFileName(string sUrlPath)
        {
            string s = sUrlPath.Trim();
            int i = s.IndexOf('?');
            if (i != -1)
                s = s.Substring(0, i);
            i = s.LastIndexOfAny(new char[] { '/', '\\' });
            if (i != -1)
                s = s.Substring(i + 1);
            return HttpUtility.UrlDecode(s);
        }

        //取网址中参数的值，例如 getParamValue("ParentUNID", "...&ParentUNID=xxx") 得到 xxx，没有时返回空
        public string getParamValue(string sName, string sUrl)
        {
            string[] arr = sUrl.Split(new char[] { '?', '&' });
            for (int i = 0; i < arr.Length; i++)
            {
                int j = arr[i].IndexOf('=');
                if (j != -1 && string.Compare(arr[i].Substring(0, j), sName, true) == 0)
                    return arr[i].Substring(j + 1);
            }
            return "";
        }

        //取网址中的数据库路径（到 .nsf 为止，以 / 开头，不含服务器），没有时返回空
        public string getDominoDBPath(string sUrl)
        {
            string s = sUrl.Trim();
            int i = s.ToLower().IndexOf(".nsf");
            if (i == -1)
                return "";
            s = s.Substring(0, i + 4);

            i = s.IndexOf("://");
            if (i != -1)
            {
                s = s.Substring(i + 3);
                i = s.IndexOf('/');
                if (i == -1)
                    return "";
                s = s.Substring(i);
            }
            if (s[0] != '/')
                s = "/" + s;
            return s;
        }

        //把 yyyy-MM-dd 等格式的文字转成日期，失败时返回 DateTime.MinValue
        public DateTime TextToDate(string s)
        {
            string[] formats = new string[] { "yyyy-MM-dd", "yyyy-M-d", "yyyy/MM/dd", "yyyy/M/d", "yyyy-MM-dd HH:mm", "yyyy-MM-dd HH:mm:ss" };
            DateTime dt;
            if (DateTime.TryParseExact(s.Trim(), formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                return dt;
            return DateTime.MinValue;
        }
    }
}
