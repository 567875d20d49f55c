/*
 * Progress data for one transferred block: the byte count of that block and the time since the
 * transfer began. Both values are fixed at construction.
 */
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
