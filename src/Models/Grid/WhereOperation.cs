/*
 * Lists the comparison operations a grid filter can use, each tied through an EnumMember attribute
 * to a short code that stands for it when serialized.
 */
using System.Runtime.Serialization;

namespace Sellerix.JqGrid.Models.Grid;

public enum WhereOperation
{
	/// <summary>
	/// Serializers that honor EnumMember write and read these codes instead of member names, so
	/// members can be renamed freely, but changing a Value breaks matching with existing codes.
	/// </summary>
	[EnumMember(Value = "eq")]
    Equal,

	[EnumMember(Value = "ne")]
    NotEqual,

	[EnumMember(Value = "cn")]
    Contains,

	[EnumMember(Value = "nc")]
    NotContains,

	[EnumMember(Value = "le")]
    LessOrEquals,

	[EnumMember(Value = "lt")]
    Less,

	[EnumMember(Value = "gt")]
	Greater,

	[EnumMember(Value = "ge")]
	GreaterOrEquals,

	[EnumMember(Value = "bw")]
	BeginWith,

	[EnumMember(Value = "bn")]
	DoesNotBeginWith,

	[EnumMember(Value = "ew")]
	EndWith,

	[EnumMember(Value = "en")]
	DoesNotEndWith,

	[EnumMember(Value = "nu")]
	IsNull,

	[EnumMember(Value = "nn")]
	IsNotNull,

	[EnumMember(Value = "in")]
	In,

	[EnumMember(Value = "ni")]
	NotIn
}
