/*
 * Holds constant strings: one host address and two API path prefixes, only the first ending in a
 * slash.
 */
namespace AgreeApp.Logics.Infrastructure.Network;

public class ApiHost
{
    public const string DefaultServicePrefix = "/agree-api/v0/api/";

    public const string MainHost = "https://sp.contract-portal.example";
    public const string SubServicePrefix = "/agree-api/v1/api";
}
