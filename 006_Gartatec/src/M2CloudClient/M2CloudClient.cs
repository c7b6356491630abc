/*
 * Event argument types raised by M2CloudHttp: one carries upload progress counts, and the other
 * carries the text of a server reply or an exception.
 */
using System;
using Gartatec.Xmlable;
using Gartatec.M2CloudData;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Gartatec.Util;

namespace Gartatec.M2CloudClient
{
    public class M2DataTransferedEventArgs : EventArgs
    {
        public M2DataTransferedEventArgs(int transferedCnt, int totalCnt)
        {
            TransferedCount = transferedCnt;
            TotalCount = totalCnt;
        }

        public int TransferedCount { get; set; }
        public int TotalCount { get; set; }
        /// <summary>
        /// M2CloudHttp reads this after delivering the event; true makes the upload stop and the
        /// request come back null.
        /// </summary>
        public bool IsCanceled { get; set; }
    }

    public class M2MessageSentEventArgs : EventArgs
    {
        public M2MessageSentEventArgs(string msg)
        {
            Message = msg;
        }

        public string Message { get; set; }

        public object MessageToken { get; set; }
    }

}
