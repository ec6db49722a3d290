/*
 * Lists one computer's shares by calling NetShareEnum at level 1, copying each returned record
 * into a NetworkShare and then freeing the API's buffer. Failures are kept in ErrorCode rather
 * than thrown, so an empty collection alone does not tell a failure from a computer with no
 * shares.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DS.Console
{
    /// <summary>
    /// The shares of one computer, read through the Windows API NetShareEnum.
    /// </summary>
    public class ShareCollection : List<NetworkShare>
    {
        /// <summary>
        /// The NetShareEnum return code: 0 on success, 53 when the computer was not found.
        /// </summary>
        public int ErrorCode { get; private set; }

        public static ShareCollection GetShares(string computer)
        {
            ShareCollection shares = new ShareCollection();
            IntPtr buffer = IntPtr.Zero;
            int read, total, resume = 0;
            // A preferred length of -1 asks the API to return every entry in one buffer, so one
            // call is enough and the resume handle is not used again.
            shares.ErrorCode = NetShareEnum(computer, 1, out buffer, -1, out read, out total, ref resume);
            if (buffer == IntPtr.Zero)
            {
                return shares;
            }
            try
            {
                int size = Marshal.SizeOf(typeof(ShareInfo1));
                for (int i = 0; i < read; i++)
                {
                    // Records lie back to back; with 64-bit pointers ShareInfo1 takes 24 bytes, so
                    // record 2 starts 48 bytes past the buffer.
                    ShareInfo1 info = (ShareInfo1)Marshal.PtrToStructure(new IntPtr(buffer.ToInt64() + i * size), typeof(ShareInfo1));
                    shares.Add(new NetworkShare { NetName = info.NetName, ShareType = (ShareType)info.Type });
                }
            }
            finally
            {
                // Runs even if marshalling throws, so the memory that NetShareEnum allocated is
                // always handed back.
                NetApiBufferFree(buffer);
            }
            return shares;
        }

        [DllImport("netapi32", CharSet = CharSet.Unicode)]
        private static extern int NetShareEnum(string serverName, int level, out IntPtr buffer, int preferredMaxLength, out int entriesRead, out int totalEntries, ref int resumeHandle);

        [DllImport("netapi32")]
        private static extern int NetApiBufferFree(IntPtr buffer);

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct ShareInfo1
        {
            public string NetName;
            public int Type;
            public string Remark;
        }
    }

    public class NetworkShare
    {
        public string NetName { get; set; }
        public ShareType ShareType { get; set; }
    }
}
