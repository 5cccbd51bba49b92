/*
 * Defines the message shapes and constants for an admin channel over a named pipe. A request names
 * its operation by a dotted string and carries its payload as raw JSON. A response repeats the
 * request id and reports either data or an error code and message.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace NORRAFEN.Contracts;

public sealed record AdminRequestEnvelope(
    string RequestId,
    string Operation,
    JsonElement Payload);

public sealed record AdminResponseEnvelope(
    string RequestId,
    bool Success,
    JsonElement? Data,
    string? ErrorCode,
    string? ErrorMessage);

public static class AdminPipeProtocol
{
    public const string PipeName = "NORRAFEN.Server.Admin.v1";
    /// <summary>
    /// 1 * 1024 * 1024 is 1,048,576 bytes, the declared per-message size cap.
    /// </summary>
    public const int MaxMessageBytes = 1 * 1024 * 1024;

    /// <summary>
    /// Names are grouped by a servers., host. or devices. prefix, and single and batch device
    /// operations have separate names.
    /// </summary>
    public static class Operations
    {
        public const string ListServers = "servers.list";
        public const string CreateServer = "servers.create";
        public const string UpdateServer = "servers.update";
        public const string InstallServer = "servers.install";
        public const string StartServer = "servers.start";
        public const string StopServer = "servers.stop";
        public const string UninstallServer = "servers.uninstall";
        public const string HostStatus = "host.status";
        public const string ListDevices = "devices.list";
        public const string CreateDevice = "devices.create";
        public const string CreateDevices = "devices.createBatch";
        public const string CreateDeviceEnrollments = "devices.createEnrollments";
        public const string CreateDeviceEnrollment = "devices.createEnrollment";
        public const string DeleteDevice = "devices.delete";
        public const string DeleteDevices = "devices.deleteBatch";
        public const string ExportDevice = "devices.export";
    }
}
