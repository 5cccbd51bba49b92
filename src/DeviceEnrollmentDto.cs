/*
 * Bundles a device with an activation code and its expiry time, plus a single-lookup request
 * record.
 */
namespace NORRAFEN.Contracts;

public sealed record DeviceEnrollmentDto(
    DeviceDto Device,
    string ActivationCode,
    DateTimeOffset ExpiresAtUtc);

public sealed record RedeemEnrollmentRequestDto(
    string Lookup);
