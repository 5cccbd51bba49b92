/*
 * Frames JSON messages over a stream, each preceded by a four-byte little-endian length.
 * WriteAsync serializes with the shared web-style options and rejects payloads above
 * AdminPipeProtocol.MaxMessageBytes; ReadAsync reads the prefix, applies the same limit, then
 * reads exactly that many bytes and deserializes them, so both ends must use this pair.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;

namespace NORRAFEN.Contracts;

public sealed record EncryptedEnrollmentPackageDto(
    int Version,
    string Salt,
    string Nonce,
    string Ciphertext,
    string Tag,
    int Iterations,
    DateTimeOffset ExpiresAtUtc);

public static class PipeJsonTransport
{
    public static readonly JsonSerializerOptions JsonOptions = new(JsonSerializerDefaults.Web)
    {
        WriteIndented = false
    };

    public static async Task WriteAsync<T>(Stream stream, T message, CancellationToken cancellationToken = default)
    {
        var payload = JsonSerializer.SerializeToUtf8Bytes(message, JsonOptions);
        // The size check runs before the header is written, so an oversized message sends no
        // bytes.
        if (payload.Length > AdminPipeProtocol.MaxMessageBytes)
        {
            throw new InvalidDataException("Le message NORRAFEN dépasse la taille maximale autorisée.");
        }

        var header = new byte[4];
        BinaryPrimitives.WriteInt32LittleEndian(header, payload.Length);
        await stream.WriteAsync(header, cancellationToken);
        await stream.WriteAsync(payload, cancellationToken);
        await stream.FlushAsync(cancellationToken);
    }

    public static async Task<T> ReadAsync<T>(Stream stream, CancellationToken cancellationToken = default)
    {
        var header = new byte[4];
        await stream.ReadExactlyAsync(header, cancellationToken);
        var length = BinaryPrimitives.ReadInt32LittleEndian(header);
        // A zero length, or a prefix that reads as negative (bytes 00 00 00 80 give int.MinValue),
        // is rejected before any buffer is allocated.
        if (length <= 0 || length > AdminPipeProtocol.MaxMessageBytes)
        {
            throw new InvalidDataException("La taille du message NORRAFEN est invalide.");
        }

        var payload = new byte[length];
        await stream.ReadExactlyAsync(payload, cancellationToken);
        var message = JsonSerializer.Deserialize<T>(payload, JsonOptions);
        // A payload of the JSON literal null deserializes to null and is rejected here.
        return message ?? throw new InvalidDataException("Le message NORRAFEN est vide ou invalide.");
    }
}
