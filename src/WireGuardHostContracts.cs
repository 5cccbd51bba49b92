/*
 * Immutable record types carrying host status and device requests; each request record names its
 * target by ServerId, and all of them compare by value rather than by reference.
 */
using System;

namespace NORRAFEN.Contracts;

/// <summary>
/// Version and executable path are nullable strings, so any consumer must handle null for either.
/// </summary>
public sealed record HostStatusDto(
    bool WireGuardInstalled,
    string? WireGuardVersion,
    string? WireGuardExecutablePath,
    int TunnelServiceCount,
    DateTimeOffset CheckedAtUtc);

public sealed record DeviceListRequestDto(string ServerId);

public sealed record CreateDeviceRequestDto(
    string ServerId,
    string DisplayName);

/// <summary>
/// Callers may leave SharedPassword out, in which case it is null.
/// </summary>
public sealed record CreateDevicesRequestDto(
    string ServerId,
    string NamePrefix,
    int Count,
    string? SharedPassword = null);

public sealed record CreateDeviceEnrollmentRequestDto(
    string ServerId,
    string DeviceId,
    string? Password);

public sealed record DeviceActionRequestDto(
    string ServerId,
    string DeviceId);

public sealed record DeviceBatchActionRequestDto(
    string ServerId,
    string[] DeviceIds);
