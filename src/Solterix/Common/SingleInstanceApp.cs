using System; 
using System.Diagnostics;
using System.IO.Pipes;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Xml.Serialization;
 
namespace Solterix.Common { 
    /// <summary>
    /// Carries the arguments that another instance sent over the pipe.
    /// </summary>
    public class SingleInstanceEventArgs : EventArgs { 
        public System.Collections.Generic.List<string> CommandLineArguments { get; private set; }

        public SingleInstanceEventArgs(System.Collections.Generic.List<string> commandLineArguments) {
            CommandLineArguments = commandLineArguments;
        }
    }

    /// <summary>
    /// Class to check if only one instance of the application is running on a session and a client-server communication (NamedPipes)
    /// </summary>
    public static class SingleInstanceApp {
        #region Check for only one instance of the app

        /// <summary>
        /// Base name; the session id is appended to it.
        /// </summary>
        private const string MUTEX_NAME = "MUTEX_FENNEDOR_WINDOWS_SINGLE_INSTANCE";
        private static bool _firstApplicationInstance;

        /// <summary>
        /// using a mutex to check if its the first instance of the app; to support multiple sessons we add the sessionId to the mutex
        /// </summary>
        private static Mutex _mutexApplication;

        /// <summary>
        /// The session id suffix makes the mutex per logon session, so every session gets its own
        /// first instance.
        /// </summary>
        static string GetMutexName() {
            var sessionId = Process.GetCurrentProcess().SessionId;
            return string.Format("{0}_{1}", MUTEX_NAME, sessionId);
        }

        /// <summary>
        /// Only the first call creates the mutex; later calls return the cached result. The first
        /// instance owns the mutex until CloseInstance disposes it.
        /// </summary>
        public static bool IsApplicationFirstInstance() {
            if (_mutexApplication == null) {
                // check if its the first instance
                _mutexApplication = new Mutex(true, GetMutexName(), out _firstApplicationInstance);
                System.GC.KeepAlive(_mutexApplication);
            }

            return _firstApplicationInstance;
        }

        public static void CloseInstance() {
            if (_mutexApplication != null)
                _mutexApplication.Dispose();
        }

        #endregion

        #region Communication between two instances

        /// <summary>
        ///  one server can have multiple clients.
        /// </summary>
        private const string PIPE_NAME = "PIPE_FENNEDOR_WINDOWS_SINGLE_INSTANCE";

        /// <summary>
        /// Replaced after each connection, because every callback disposes the pipe it served.
        /// </summary>
        private static NamedPipeServerStream _namedPipeServerStream;
        private static NamedPipeXmlPayload _namedPipeXmlPayload;

        // Event to be launched to main application
        public static event EventHandler<SingleInstanceEventArgs> CommandlineArgs;

        /// <summary>
        /// The sender is null because the class is static.
        /// </summary>
        private static void OnCommandlineArgs(SingleInstanceEventArgs e) {
            CommandlineArgs?.Invoke(null, e);
        }

        #region Server
        private static readonly object _namedPiperServerThreadLock = new object();

        /// <summary>
        /// Same per-session suffix as the mutex, so a second instance reaches the server in its own
        /// session.
        /// </summary>
        static string GetPipeName() {
            var sessionId = Process.GetCurrentProcess().SessionId;
            return string.Format("{0}_{1}", PIPE_NAME, sessionId);
        }

        /// <summary>
        /// Creates an inbound pipe that accepts one client and waits asynchronously. The callback
        /// handles the connection and then calls this method again for the next one.
        /// </summary>
        public static void NamedPipeServerCreateServer() {
            // https://docs.microsoft.com/en-us/dotnet/framework/network-programming/named-pipe-security
            SecurityIdentifier networkServiceSid = new SecurityIdentifier(WellKnownSidType.NetworkServiceSid, null);
            SecurityIdentifier worldSid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);

            PipeSecurity pipeSecurity = new PipeSecurity();

            // Deny the Network Service account read and write permissions
            // to the pipe.
            PipeAccessRule aceNetworkService = new PipeAccessRule(networkServiceSid,
                PipeAccessRights.ReadWrite, AccessControlType.Deny);
            // A deny entry takes precedence over allow entries, so Network Service stays excluded
            // even though it belongs to Everyone.
            pipeSecurity.AddAccessRule(aceNetworkService);

            // Allow the Everyone group read and write access to the pipe.
            PipeAccessRule aceEveryone = new PipeAccessRule(worldSid,
                PipeAccessRights.ReadWrite, AccessControlType.Allow);
            pipeSecurity.AddAccessRule(aceEveryone);

            // Allow the current user account all rights to the pipe
            // This is just aimed at processes that are running under
            // a different account, e.g. administrator
            SecurityIdentifier currentUser = WindowsIdentity.GetCurrent().Owner;
            // Owner can be null; in that case no extra rule is added.
            if (currentUser != null) {
                PipeAccessRule aceCurrentUser = new PipeAccessRule(currentUser,
                    PipeAccessRights.FullControl, AccessControlType.Allow);
                pipeSecurity.AddAccessRule(aceCurrentUser);
            }

            // maxNumberOfServerInstances of 1 means only one server pipe with this name exists at
            // a time. Buffer sizes of 0 leave sizing to the system.
            _namedPipeServerStream = new NamedPipeServerStream(
                GetPipeName(),
                PipeDirection.In,
                1,
                PipeTransmissionMode.Byte,
                PipeOptions.Asynchronous,
                0,
                0,
                pipeSecurity);

            // Passing the stream as state is not required; the callback uses the static field.
            _namedPipeServerStream.BeginWaitForConnection(NamedPipeServerConnectionCallback, _namedPipeServerStream);
        }

        /// <summary>
        /// Runs on a thread-pool thread, and CommandlineArgs handlers are invoked on that same
        /// thread. A malformed payload is dropped, and a new pipe is still created.
        /// </summary>
        private static void NamedPipeServerConnectionCallback(System.IAsyncResult iAsyncResult) {
            try {
                // End waiting for the connection
                _namedPipeServerStream.EndWaitForConnection(iAsyncResult);

                // Serializes deserialization and event delivery across callbacks.
                lock (_namedPiperServerThreadLock) {

                    var xmlSerializer = new XmlSerializer(typeof(NamedPipeXmlPayload));
                    // The document ends when the client disposes its stream after serializing.
                    _namedPipeXmlPayload = (NamedPipeXmlPayload)xmlSerializer.Deserialize(_namedPipeServerStream);

                    // Return the data to the main application instance by the application event
                    OnCommandlineArgs(new SingleInstanceEventArgs(_namedPipeXmlPayload.CommandLineArguments));
                }
            } catch (ObjectDisposedException) {
                // ObjectDisposedException means the pipe was disposed, for example at shutdown.
                // Returning here stops creating new pipes.
                return;
            } catch (Exception) {
            } finally {
                // Close the original pipe (we will create a new one each time)
                _namedPipeServerStream.Dispose();
            }

            // Create a new pipe for next connection
            NamedPipeServerCreateServer();
        }

        #endregion

        #region Client
        /// <summary>
        /// Waits up to 3000 ms to connect. Any failure, including a timeout, is swallowed, so the
        /// caller can't tell whether the arguments arrived.
        /// </summary>
        public static void NamedPipeClientSendOptions(NamedPipeXmlPayload namedPipePayload) {
            try {
                // Create a client
                using (var namedPipeClientStream = new NamedPipeClientStream(".", GetPipeName(), PipeDirection.Out)) {

                    // Try to connect
                    namedPipeClientStream.Connect(3000);

                    // Send the data
                    var xmlSerializer = new XmlSerializer(typeof(NamedPipeXmlPayload));
                    // Disposing the client after writing closes the pipe, which lets the server
                    // finish reading.
                    xmlSerializer.Serialize(namedPipeClientStream, namedPipePayload);
                }
            } catch (Exception) {
            }
        }

        #endregion

        #endregion
    }
}
