using System.IO.Pipes;
using System.Text.Json;

namespace NORRAFEN.Contracts.Examples;

/// <summary>
/// Plays both ends of one admin pipe exchange in one process: the tool asks the service to create
/// devices, and the service answers. Nothing is created; it only shows the exchange.
/// </summary>
public static class Program
{
    public static async Task<int> Main(string[] args)
    {
        if (args.Length != 3 || !int.TryParse(args[2], out var count))
        {
            Console.Error.WriteLine("Usage: AdminPipeExample <server-id> <name-prefix> <count>");
            return 1;
        }

        await using var service = new NamedPipeServerStream(AdminPipeProtocol.PipeName, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
        await using var tool = new NamedPipeClientStream(".", AdminPipeProtocol.PipeName, PipeDirection.InOut, PipeOptions.Asynchronous);
        await Task.WhenAll(service.WaitForConnectionAsync(), tool.ConnectAsync());

        // Tool side: the request names the operation and carries its payload as JSON.
        var payload = JsonSerializer.SerializeToElement(new CreateDevicesRequestDto(args[0], args[1], count), PipeJsonTransport.JsonOptions);
        await PipeJsonTransport.WriteAsync(tool, new AdminRequestEnvelope(Guid.NewGuid().ToString(), AdminPipeProtocol.Operations.CreateDevices, payload));

        // Service side: read the request, read its payload by the operation, answer.
        var request = await PipeJsonTransport.ReadAsync<AdminRequestEnvelope>(service);
        var asked = request.Payload.Deserialize<CreateDevicesRequestDto>(PipeJsonTransport.JsonOptions)!;
        Console.WriteLine($"service: {request.Operation} asks for {asked.Count} devices named {asked.NamePrefix} on server {asked.ServerId}");
        await PipeJsonTransport.WriteAsync(service, new AdminResponseEnvelope(request.RequestId, true, null, null, null));

        // Tool side: the answer echoes the request's RequestId.
        var response = await PipeJsonTransport.ReadAsync<AdminResponseEnvelope>(tool);
        Console.WriteLine($"tool: answer to request {response.RequestId}, success {response.Success}");
        return 0;
    }
}
