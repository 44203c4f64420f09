/*
 * Holds the Message field parsed from FOTA error response bodies.
 */
namespace Configuration.Generator.ServiceClients;

public class FotaResponce
{
    public string Message { get; set; }
}
