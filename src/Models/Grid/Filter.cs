/*
 * Holds the parsed filters JSON, giving the group operator and its rules.
 */
using System.Text.Json.Serialization;
using JsonSerializer = System.Text.Json.JsonSerializer;

namespace Sellerix.JqGrid.Models.Grid;

public class Filter
{
    [JsonPropertyName("groupOp")] public string? groupOp { get; set; }
    [JsonPropertyName("rules")] public Rule[]? rules { get; set; }
}
