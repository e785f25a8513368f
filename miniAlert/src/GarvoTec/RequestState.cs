/*
 * Holds one HTTP request's working objects, a read buffer, a file target, a timeout flag and a
 * result text as public fields, with no logic of its own.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace GarvoTec
{
    //异步上传、下载时在回调之间传递的状态
    public class RequestState
    {
        public const int BufferSize = 4096;

        public HttpWebRequest request;
        public HttpWebResponse response;
        public Stream dataStream;
        public byte[] buffer;
        public FileStream fs;
        public string FilePath;
        public bool IsTimeout;
        public RegisteredWaitHandle waitHandle;
        public string sResult;

        public RequestState()
        {
            request = null;
            response = null;
            dataStream = null;
            // Only the buffer is allocated up front (4096 bytes); the other references start null.
            buffer = new byte[BufferSize];
            fs = null;
            FilePath = "";
            IsTimeout = false;
            waitHandle = null;
            sResult = "";
        }
    }
}
