using System.Reflection;
using System.Runtime.Serialization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Sellerix.JqGrid.Models.Grid;

/// <summary>
/// Reads and writes an enum as its EnumMember value, e.g. "cn" for WhereOperation.Contains; a member
/// without EnumMember goes by its name. An unknown string throws JsonException.
/// </summary>
public class JsonStringEnumConverterEx<TEnum> : JsonConverter<TEnum> where TEnum : struct, Enum
{
    private readonly Dictionary<string, TEnum> _byValue = new();
    private readonly Dictionary<TEnum, string> _byEnum = new();

    public JsonStringEnumConverterEx()
    {
        foreach (var field in typeof(TEnum).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            var value = (TEnum)field.GetValue(null)!;
            var text = field.GetCustomAttribute<EnumMemberAttribute>()?.Value ?? field.Name;
            _byValue[text] = value;
            _byEnum[value] = text;
        }
    }

    public override TEnum Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        var text = reader.GetString();
        if (text == null || !_byValue.TryGetValue(text, out var value))
            throw new JsonException($"Unknown {typeof(TEnum).Name} value '{text}'.");
        return value;
    }

    public override void Write(Utf8JsonWriter writer, TEnum value, JsonSerializerOptions options)
    {
        writer.WriteStringValue(_byEnum[value]);
    }
}
