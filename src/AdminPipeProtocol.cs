using System.Text.Json;

namespace NORRAFEN.Contracts;

/// <summary>
/// Request sent to the service; the response echoes RequestId so the client can match replies to
/// requests. Payload shape depends on Operation.
/// </summary>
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
