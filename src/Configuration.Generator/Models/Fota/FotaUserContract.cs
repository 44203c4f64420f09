/*
 * JSON contract for a logged-in status and the user's id and company id.
 */
namespace Configuration.Generator.Models.Fota;

public class FotaUserContract
{
    public bool Logged_in { get; set; }
    public FotaUser User { get; set; }
}

public class FotaUser
{
    public int Id { get; set; }
    public int Company_id { get; set; }
}
