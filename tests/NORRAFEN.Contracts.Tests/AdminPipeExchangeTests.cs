/*
 * Runs a full admin exchange over a real named pipe inside one test. The tool end sends a
 * create-devices request, and the service end reads it. The service then answers first with host
 * status data and then with a failure. Every message passes through PipeJsonTransport, so the
 * envelopes, their JSON payloads and the operation's wire name are checked across the framing in
 * both directions.
 */
using System.IO.Pipes;
using System.Text.Json;
using Xunit;

namespace NORRAFEN.Contracts.Tests;

public class AdminPipeExchangeTests
{
    [Fact]
    public async Task RequestAndAnswersCrossTheNamedPipe()
    {
        await using var service = new NamedPipeServerStream(AdminPipeProtocol.PipeName, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
        await using var tool = new NamedPipeClientStream(".", AdminPipeProtocol.PipeName, PipeDirection.InOut, PipeOptions.Asynchronous);
        // Both waits start together because each completes only when the other end arrives, so
        // awaiting either one alone first would hang.
        await Task.WhenAll(service.WaitForConnectionAsync(), tool.ConnectAsync());

        var asked = new CreateDevicesRequestDto("server-1", "laptop", 3);
        var request = new AdminRequestEnvelope("req-1", AdminPipeProtocol.Operations.CreateDevices, ToJson(asked));
        await PipeJsonTransport.WriteAsync(tool, request);
        var received = await PipeJsonTransport.ReadAsync<AdminRequestEnvelope>(service);
        // Pins the operation constant to its wire string, so a renamed constant fails here.
        Assert.Equal("devices.createBatch", received.Operation);
        Assert.Equal(asked, received.Payload.Deserialize<CreateDevicesRequestDto>(PipeJsonTransport.JsonOptions));

        var status = new HostStatusDto(true, "1.0.20210914", "/usr/bin/wg", 2, new DateTimeOffset(2026, 12, 13, 9, 0, 0, TimeSpan.Zero));
        await PipeJsonTransport.WriteAsync(service, new AdminResponseEnvelope(received.RequestId, true, ToJson(status), null, null));
        var answer = await PipeJsonTransport.ReadAsync<AdminResponseEnvelope>(tool);
        Assert.Equal("req-1", answer.RequestId);
        Assert.True(answer.Success);
        Assert.Equal(status, answer.Data!.Value.Deserialize<HostStatusDto>(PipeJsonTransport.JsonOptions));

        await PipeJsonTransport.WriteAsync(service, new AdminResponseEnvelope(received.RequestId, false, null, "server.notFound", "No such server."));
        var failure = await PipeJsonTransport.ReadAsync<AdminResponseEnvelope>(tool);
        Assert.Equal(new AdminResponseEnvelope("req-1", false, null, "server.notFound", "No such server."), failure);
    }

    private static JsonElement ToJson<T>(T value) => JsonSerializer.SerializeToElement(value, PipeJsonTransport.JsonOptions);
}
