/*
 * Checks PipeJsonTransport's framing on memory streams, where each message is a four-byte
 * little-endian length followed by that many bytes of UTF-8 JSON. The tests cover a
 * write-then-read round trip, the refusals on writing and reading, and property names sent in
 * another case. Header and Frame build raw frames by hand so the reader can be fed bytes the
 * writer never produces.
 */
using System.Buffers.Binary;
using System.Text;
using Xunit;

namespace NORRAFEN.Contracts.Tests;

public class PipeJsonTransportTests
{
    [Fact]
    public async Task WriteThenReadGivesBackTheRecordInALittleEndianLengthFrame()
    {
        var device = new DeviceDto("d-1", "s-1", "Laptop", "10.8.0.2/32", "cHVibGlj", true, new DateTimeOffset(2026, 12, 1, 8, 30, 0, TimeSpan.FromHours(1)), null);
        var sent = new DeviceEnrollmentDto(device, "ABCD-1234", new DateTimeOffset(2026, 12, 2, 8, 30, 0, TimeSpan.Zero));
        var stream = new MemoryStream();

        await PipeJsonTransport.WriteAsync(stream, sent);

        var bytes = stream.ToArray();
        Assert.Equal(bytes.Length - 4, BinaryPrimitives.ReadInt32LittleEndian(bytes));
        // The JSON after the header carries camelCase property names.
        Assert.Contains("\"activationCode\":\"ABCD-1234\"", Encoding.UTF8.GetString(bytes, 4, bytes.Length - 4));
        stream.Position = 0;
        Assert.Equal(sent, await PipeJsonTransport.ReadAsync<DeviceEnrollmentDto>(stream));
    }

    [Fact]
    public async Task OversizedMessagesBadHeadersShortStreamsAndNullAreRefused()
    {
        var written = new MemoryStream();
        // With its quotes, a string of MaxMessageBytes characters serializes to two bytes more
        // than the limit. The still-empty stream shows that the size is checked before any byte is
        // written.
        await Assert.ThrowsAsync<InvalidDataException>(() => PipeJsonTransport.WriteAsync(written, new string('a', AdminPipeProtocol.MaxMessageBytes)));
        Assert.Equal(0, written.Length);

        // Lengths outside 1 to MaxMessageBytes are refused from the header alone, before any body
        // is read.
        foreach (var length in new[] { 0, -1, AdminPipeProtocol.MaxMessageBytes + 1 })
        {
            await Assert.ThrowsAsync<InvalidDataException>(() => Read(Header(length)));
        }

        // A stream that ends inside the header, or before the announced body length, gives
        // EndOfStreamException instead.
        await Assert.ThrowsAsync<EndOfStreamException>(() => Read([2, 0]));
        await Assert.ThrowsAsync<EndOfStreamException>(() => Read([.. Header(20), (byte)'{']));
        // A well-framed body holding JSON null is refused rather than returned as null.
        await Assert.ThrowsAsync<InvalidDataException>(() => Read(Frame("null")));
    }

    [Fact]
    public async Task PairingAndEnrollmentPackageSentInAnotherCaseReadBackWhole()
    {
        // Property names in upper, lower or mixed case all bind to the same fields.
        var pairing = await PipeJsonTransport.ReadAsync<StartPairingResponseDto>(new MemoryStream(Frame(
            """{"SessionId":"s-1","ACTIVATIONTOKEN":"a-2","polltoken":"p-3","ExpiresAtUtc":"2026-12-13T10:00:15+00:00"}""")));
        Assert.Equal(new StartPairingResponseDto("s-1", "a-2", "p-3", new DateTimeOffset(2026, 12, 13, 10, 0, 15, TimeSpan.Zero)), pairing);

        var package = await PipeJsonTransport.ReadAsync<EncryptedEnrollmentPackageDto>(new MemoryStream(Frame(
            """{"Version":1,"Salt":"c2FsdA==","Nonce":"bm9uY2U=","Ciphertext":"Y2lwaGVy","Tag":"dGFn","Iterations":600000,"ExpiresAtUtc":"2026-12-13T10:05:00+00:00"}""")));
        Assert.Equal(new EncryptedEnrollmentPackageDto(1, "c2FsdA==", "bm9uY2U=", "Y2lwaGVy", "dGFn", 600000, new DateTimeOffset(2026, 12, 13, 10, 5, 0, TimeSpan.Zero)), package);
    }

    private static Task<ServerActionRequestDto> Read(byte[] bytes) =>
        PipeJsonTransport.ReadAsync<ServerActionRequestDto>(new MemoryStream(bytes));

    private static byte[] Header(int length)
    {
        var header = new byte[4];
        BinaryPrimitives.WriteInt32LittleEndian(header, length);
        return header;
    }

    private static byte[] Frame(string json)
    {
        var payload = Encoding.UTF8.GetBytes(json);
        return [.. Header(payload.Length), .. payload];
    }
}
