using System;
using System.Windows.Forms;

namespace miniAlert
{
    public delegate void UpdateProgressBarDelegate(int p);
    public delegate void MyWinQStateChangeDelegate(string state);
    public delegate void UpdateOnlineUserDisplayDelegate(ListView lv);
    public delegate void GetAllOnlineUserDelegate();
    public delegate void ProcessUploadFileDelagate(string[] files);
}
