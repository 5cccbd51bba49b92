/*
 * Immutable record that carries a file name together with its text content.
 */
namespace NORRAFEN.Contracts;

public sealed record ClientConfigurationDto(
    string FileName,
    string Content);
