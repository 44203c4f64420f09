/*
 * JSON models for a vehicle list; each vehicle has make, model and optional start and end years.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Configuration.Generator.Models.Fota;

public class VehicleList
{
    public List<Vehicle> Vehicles { get; set; }
}

public class Vehicle
{
    public int Vehicle_id { get; set; }
    public string Make { get; set; }
    public string Model { get; set; }
    public int? Year_start { get; set; }
    public int? Year_end { get; set; }

    /// <summary>
    /// Not serialized; a missing year prints as empty, so Model "X" with 2015 and no end gives "X
    /// (2015 - )".
    /// </summary>
    [JsonIgnore]
    public string VehicleCaption => $"{Model} ({Year_start} - {Year_end})";
}
