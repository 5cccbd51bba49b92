/*
 * Immutable device record linked to a server through ServerId; ActivatedAtUtc is nullable, so it
 * may be absent.
 */
namespace NORRAFEN.Contracts;

public sealed record DeviceDto(
    string Id,
    string ServerId,
    string DisplayName,
    string Address,
    string PublicKey,
    bool Enabled,
    DateTimeOffset CreatedAtUtc,
    DateTimeOffset? ActivatedAtUtc);
