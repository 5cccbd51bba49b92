/*
 * Immutable records for a pairing exchange: a start request holds a lookup string, and its
 * response returns session, activation and poll tokens with an expiry.
 */
namespace NORRAFEN.Contracts;

public sealed record StartPairingRequestDto(
    string Lookup);

public sealed record StartPairingResponseDto(
    string SessionId,
    string ActivationToken,
    string PollToken,
    DateTimeOffset ExpiresAtUtc);

/// <summary>
/// Both fields share names with fields of StartPairingResponseDto.
/// </summary>
public sealed record PairingSessionRequestDto(
    string SessionId,
    string PollToken);

/// <summary>
/// Status is a plain string, not an enum.
/// </summary>
public sealed record PairingStatusResponseDto(
    string Status,
    DateTimeOffset ExpiresAtUtc);
