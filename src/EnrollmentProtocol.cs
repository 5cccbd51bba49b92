namespace NORRAFEN.Contracts;

/// <summary>
/// Protocole HTTPS d'enrôlement des terminaux NORRAFEN.
/// </summary>
public static class EnrollmentProtocol
{
    /// <summary>Port HTTPS dédié à l'enrôlement.</summary>
    public const int Port = 51880;

    /// <summary>Chemin logique utilisé par le terminal en enrôlement initial.</summary>
    public const string Path = "/norrafen/enroll/";

    /// <summary>Racine logique de l'installation NORRAFEN.</summary>
    public const string RootPath = "/norrafen/";

    /// <summary>Démarrage d'une association.</summary>
    public const string PairStartPath = "/norrafen/pair/start/";

    /// <summary>État de l'association.</summary>
    public const string PairStatusPath = "/norrafen/pair/status/";

    /// <summary>Réclamation du conteneur de l'association.</summary>
    public const string PairClaimPath = "/norrafen/pair/claim/";

    /// <summary>Activation de l'association.</summary>
    public const string PairActivatePath = "/norrafen/a/";

    /// <summary>Durée de vie d'une demande d'association, en secondes.</summary>
    public const int PairingLifetimeSeconds = 15;
}
