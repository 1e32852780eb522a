/*
 * Connects to a remote disk share with the given credentials for the object's lifetime and
 * disconnects on Dispose or finalisation. The constructor fills a native resource description,
 * calls WNetAddConnection2 and throws on failure.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;

namespace ElneTro.UI.Service
{
    public class NetworkConnection : IDisposable
    {
        readonly string _networkName;
        bool _disposed;

        enum ResourceScope : int
        {
            Connected = 1,
            GlobalNetwork = 2,
            Remembered = 3,
            Recent = 4,
            Context = 5
        };

        enum ResourceType : int
        {
            Any = 0,
            Disk = 1,
            Print = 2
        };

        enum ResourceDisplayType : int
        {
            Generic = 0x0,
            Domain = 0x01,
            Server = 0x02,
            Share = 0x3,
            File = 0x4,
            Group = 0x5
        };

        /// <summary>
        /// Sequential layout makes marshalling follow declaration order, which must match the
        /// native structure, so fields must not be reordered.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        class NetResource
        {
            public ResourceScope Scope;
            public ResourceType Type;
            public ResourceDisplayType DisplayType;
            public int Usage;
            public string LocalName;
            public string RemoteName;
            public string Comment;
            public string Provider;
        }

        [DllImport("mpr.dll")]
        static extern int WNetAddConnection2(NetResource netResource, string password, string username, uint flags);

        [DllImport("mpr.dll")]
        static extern int WNetCancelConnection2(string name, int flags, bool force);

        public NetworkConnection(string networkName, NetworkCredential credentials)
        {
            _networkName = networkName;

            var netResource = new NetResource()
            {
                Scope = ResourceScope.GlobalNetwork,
                Type = ResourceType.Disk,
                DisplayType = ResourceDisplayType.Share,
                RemoteName = networkName,
                Usage = 1
            };

            var result = WNetAddConnection2(
                netResource,
                credentials.Password,
                credentials.UserName,
                0x1
            );

            // Nonzero means a Win32 error code; Win32Exception turns it into a message and no
            // object reaches the caller.
            if (result != 0)
            {
                throw new Win32Exception(result);
            }
        }

        /// <summary>
        /// Finalizer calls Dispose so the connection is dropped even when nobody disposes the
        /// object.
        /// </summary>
        ~NetworkConnection() => Dispose();

        public void Dispose()
        {
            if (!_disposed)
            {
                // true forces the cancel even while files on the share are open; _disposed stops a
                // second cancel after an explicit Dispose.
                WNetCancelConnection2(_networkName, 0, true);
                _disposed = true;
            }
        }
    }
}
