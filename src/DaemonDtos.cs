/*
 * Records for a server as reported, for the fields sent to save one, and for naming a server by
 * id.
 */
using System;

namespace NORRAFEN.Contracts;

public sealed record ServerDto(
    string Id,
    string DisplayName,
    string TunnelName,
    string PublicEndpoint,
    int ListenPort,
    string ServerAddressCidr,
    string ClientPoolCidr,
    bool Enabled,
    DateTimeOffset CreatedAtUtc,
    string State,
    string StatusMessage,
    DateTimeOffset CheckedAtUtc);

/// <summary>
/// Id is nullable here but required in ServerDto.
/// </summary>
public sealed record SaveServerRequestDto(
    string? Id,
    string DisplayName,
    string PublicEndpoint,
    int ListenPort,
    string ClientPoolCidr);

public sealed record ServerActionRequestDto(string Id);
