// FenmeNo.BBT.Net.Ftp.TransferProgressEventArgs: the bytes sent in one block of an upload and the time since it began.
using System;

namespace FenmeNo.BBT.Net.Ftp
{
    public class TransferProgressEventArgs : EventArgs
    {
        public TransferProgressEventArgs(long bytesTransferred, TimeSpan elapsedTime)
        {
            BytesTransferred = bytesTransferred;
            ElapsedTime = elapsedTime;
        }

        public long BytesTransferred { get; private set; }

        public TimeSpan ElapsedTime { get; private set; }
    }
}
